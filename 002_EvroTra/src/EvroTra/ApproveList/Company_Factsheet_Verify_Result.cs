/*
 * Carries only an error code and description, which start at 0 and empty.
 */
namespace EvroTra.approveList
{
	public class Company_Factsheet_Verify_result
	{
		public long errorCode;
		public string errorDescription;

		public Company_Factsheet_Verify_result()
		{
			errorCode=0;
			errorDescription="";		
		}
	}
}
