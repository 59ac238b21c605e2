/*
 * Inserts admin activity rows into ZALVITRO_ADMIN_AUDIT_LOGS. The constructor Base64-decodes the
 * ConnectionString app setting as ASCII but does not open the connection. Activity opens it,
 * inserts the session's evroTraID, the activity id, the database's getdate() time and this host's
 * IP, then closes it in finally. Database errors are caught into errMsg and not rethrown.
 * GetIPAddr runs before the try, so DNS failures do reach the caller.
 */
namespace logUtility
{
    using System;
    using System.Data.SqlClient;
    using System.Text;
    using System.Net;

    public class IcerslogUtility
    {
        private SqlConnection cnService;
        private SqlCommand cmdService;
        private string ConnectionString;
        private string errMsg;
        public IcerslogUtility()
        {
            byte[] connectionBytes = System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.ASCIIEncoding.ASCII.GetString(connectionBytes);
            cnService = new SqlConnection(ConnectionString);
        }
        /// <summary>
        /// Returns the last address DNS lists for this server's own host name, not the client's
        /// address, or "" if there is none.
        /// </summary>
        public string GetIPAddr()
        {
            string strHostName = System.Net.Dns.GetHostName();
            IPHostEntry ipEntry = System.Net.Dns.GetHostByName(strHostName);
            string IPAddr = "";
            foreach (IPAddress ipadr in ipEntry.AddressList)
            {
                IPAddr = ipadr.ToString();


            }
            return IPAddr;
        }
        public void Activity(long Activity_ID)
        {
            string IP = GetIPAddr();
            try
            {
                cnService.Open();
                string strExecute = "insert into ZALVITRO_ADMIN_AUDIT_LOGS values (@AdminID,@ActivityID,getdate(),@IP)";
                cmdService = new SqlCommand(strExecute, cnService);
                // Convert.ToString turns a missing session value into "".
                cmdService.Parameters.AddWithValue("@AdminID", System.Convert.ToString(System.Web.HttpContext.Current.Session["evroTraID"]));
                cmdService.Parameters.AddWithValue("@ActivityID", Activity_ID);
                cmdService.Parameters.AddWithValue("@IP", IP);
                cmdService.ExecuteNonQuery();

            }
            catch (System.Exception ex)
            {
                errMsg = ex.Message + ex.StackTrace;// catch any errors that happen 
            }
            finally
            {
                cnService.Close();
            }
        }
    }
}
