/*
 * Carries a filing ID, a verified flag and comments, which start at 0, false and empty.
 */
namespace EvroTra.approveList
{
	public class Company_Factsheet_Verify_Details
	{
		public long fillingID;
		public bool isVerified;
		public string comments;

		public Company_Factsheet_Verify_Details()
		{
            fillingID =0;
			isVerified =false;
			comments="";		
		}
	}
}
