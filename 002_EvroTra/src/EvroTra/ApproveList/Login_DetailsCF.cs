/*
 * Carries a login ID, password, scrip ID and error message, which start empty or 0.
 */
namespace EvroTra.approveList
{
	public class Login_DetailsCF 
	{
		public string loginID;
		public string password;
		public long scripID;
		public string errorMsg;
		public Login_DetailsCF()
		{
			loginID="";
			password="";
			scripID=0;
			errorMsg="";
		}
	}
}
