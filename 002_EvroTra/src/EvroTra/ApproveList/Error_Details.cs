/*
 * Pairs an error code with its description, which start at 0 and empty.
 */
namespace EvroTra.approveList
{
	public class Error_Details
	{
		//Error Details
		public long errorCode;
		public string errorDescription;

		public Error_Details()
		{
			errorCode=0;
			errorDescription="";		
		}
	}
}
