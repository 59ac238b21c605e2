/*
 * Handles the login form for a company user: the entered company code, login ID and MD5-hashed
 * password are matched against ZALVITRO_USER_MASTER, and an active, unlocked match fills the
 * session and redirects. A failed match is sorted into wrong company code, wrong login ID or wrong
 * password by two follow-up counts. Wrong passwords are counted per company code and login ID in
 * the static wrongICount table. The third in a row calls chkStatus to lock the account and
 * GetAdminIds, which mails every admin through SendMailToAdmin and GetUserInfo. Each method
 * decodes its own connection string from configuration and opens its own connection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Configuration;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Web.Mail;
using logUtility;
using CryptoSysAPI;
using Message;
using GeneratingSaltlb;
using Filterlb;

namespace EvroTra.LoginZalvitroUser
{
	/// <summary>
	/// Summary description for LoginZalvitroUser.
	/// </summary>
	public class LoginZalvitroUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.Button cmdsubmit;
		protected System.Web.UI.WebControls.Label lblmsg;
		/// <summary>
		/// Every method that reads the database overwrites this with the decoded configuration
		/// value, so none of them depends on another having run first.
		/// </summary>
		public string ConnectionString ;
		protected System.Web.UI.WebControls.Button cmdReset;
		/// <summary>
		/// The UInfo fields are filled by GetUserInfo and read by SendMailToAdmin within the same
		/// request; when no row matches they keep the defaults of the new page instance.
		/// </summary>
		private string UInfoLogin;
		private string UInfoName;
		private int UInfoUType;
		private string strcompanycode;
		private string UInfoDate;
		protected System.Web.UI.WebControls.TextBox txtcompanycode;
		protected System.Web.UI.WebControls.Label lblmsg1;
		private string UInfoEmail;
		protected System.Web.HttpCookie cookie ;
		private int UInfoURole;

		/// <summary>
		/// Runs on every request, postbacks included, so the message label starts empty on each
		/// response.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			SBUtils.__Global.SetLicenseKey("YOUR_SECUREBLACKBOX_LICENSE_KEY");
			
			lblmsg.Text="";

			// The onclick attributes run client script first; when Validation or ResetLoginPass
			// returns false the browser does not post back, so the server handlers run only after
			// that script allows it.
			cmdsubmit.Attributes.Add("onclick","return Validation();");
			cmdReset.Attributes.Add("onclick","return ResetLoginPass();");
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the click and Load handlers are attached
		/// before the page goes on through its lifecycle.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
			this.cmdsubmit.Click += new System.EventHandler(this.cmdsubmit_Click);
			this.cmdReset.Click += new System.EventHandler(this.cmdReset_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion
		
		// Wrong passwords in a row, by company code and login id, shared by every request.
		public static System.Collections.Hashtable wrongICount = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
		
		private void cmdsubmit_Click(object sender, System.EventArgs e)
		{
			
			GeneratingSaltlb.generatingsalt objgsalt=new GeneratingSaltlb.generatingsalt();
						
			string strpwdsalt,strsaltvalue,strMD5Password;

			Filterlb.filter fobj=new Filterlb.filter();
					
			string strLoginID = fobj.getfilter(txtUserName.Text.Trim());
			// The password is trimmed, filtered and has each single quote doubled before hashing,
			// so a password a'b is hashed as a''b and the stored hash must have been made from
			// that same doubled text.
			string password=fobj.getfilter(txtPassword.Text.Trim()).Replace("'","''");
			// Kept in a field because the success path stores it in the session and passes it to
			// getCompanyName.
			strcompanycode  = fobj.getfilter(txtcompanycode.Text);
			Md5 md5 = Md5.Instance();

			md5.Init();
			md5.AddData(password);
			
			// The upper-case hex digest is compared as text with PASSWORD_1, so stored hashes must
			// use the same case.
			strMD5Password=md5.HexDigest().ToUpper();

			SqlDataReader dr;
			string sql = "";
			
			// checking whether the user name and password exists or not in database
			sql="SELECT IS_ACTIVE,ISLOCKED_1,LOGIN_ID,SCRIP_ID,USER_ID,ROLE_ID, EMAIL_ID,WRONG_PASSWORD_ATTEMPTS_1 , USERTYPE , NAME   FROM ZALVITRO_USER_MASTER WHERE LOGIN_ID=@LOGIN_ID and PASSWORD_1= @PASSWORD_1 and scrip_id in (select SCRIP_ID from ZALVITRO_COMPANY_MASTER where ZALVITRO_SCRIP_CODE = @COMP_NAME or NSE_SYMBOL = @COMP_NAME)"; 

			// The setting holds the connection string Base64-encoded; it is decoded as ASCII text
			// before use.
			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);

			SqlConnection cnn = new SqlConnection(ConnectionString);

			cnn.Open();
			SqlCommand cmd = new SqlCommand(sql,cnn);
			
			cmd.Parameters.Add("@LOGIN_ID", strLoginID);
			cmd.Parameters.Add("@PASSWORD_1", strMD5Password);

			SqlParameter companyname;
			companyname = null;
			companyname = cmd.Parameters.Add("@COMP_NAME", strcompanycode);
   
			// The query filters on all three inputs at once, so no row means any of them may be
			// wrong; the else branch works out which.
			dr=cmd.ExecuteReader();

			// if such an entry exists then displaying the same on the next window.
			if(dr.Read())
			{
				// Columns are read by position: 0 is IS_ACTIVE and 1 is ISLOCKED_1, following the
				// SELECT list, so reordering that list changes these values.
				int isActive=Convert.ToInt32 (dr[0]);
				int Locked= Convert.ToInt32(dr[1]);
				// An inactive account is refused before the lock flag is looked at, and a locked
				// but active account gets the locked message; neither path touches wrongICount.
				if(isActive==1)
				{
					if(Locked==1)
					{
						// if the user account is locked but the login and password are correct
						MessageBox.Show("Your LOGIN ID is locked. Please contact to admin. ");
					}
					else
					{
						// before setting session values checking file is upload or not for login 
						string strchk="select count(*) from add_certifile where user_id="+Convert.ToInt32 (dr["USER_ID"])+"";
						// This command shares cnn but is executed only after dr.Close, because the
						// connection cannot run a second command while the reader is open.
						SqlCommand chk=new SqlCommand(strchk,cnn);

						Session["USRLOGINID"] = dr["LOGIN_ID"].ToString(); //session["USERNAME"]
						Session["USERID"] =Convert.ToInt32 (dr["USER_ID"]);//sessionuser_id
						Session["evroTraID"] = Session["USERID"]; // the user IcerslogUtility.Activity records
						// Holds the company code as typed, not the numeric SCRIP_ID column.
						Session["SCRIPID"]   =strcompanycode ;// sessionscript_id
						Session["USERTYPE"] = Convert.ToInt32 (dr["USERTYPE"]); //usertype  SETTING TO CHECK TYPE OF ROLE UPLOAD CERTIFICATE OR NOT
						Session["USERNAME"] = dr["NAME"].ToString();
						// getCompanyName uses its own connection, so it can run while dr is still
						// open; an unknown code gives an empty string.
						Session["COMPANYNAME"] = getCompanyName(strcompanycode);
						Session["EMAILID"] = dr["EMAIL_ID"].ToString();
						Session["ROLE_ID"] = Convert.ToInt32 (dr["ROLE_ID"]); // set to check integrate role to check others
						// Same email column value as EMAILID, stored under a second key.
						Session["CorpEmail"]=dr["email_id"].ToString();
						dr.Close();

						// end of session values
						
						int fileexist=Convert.ToInt32(chk.ExecuteScalar());//checking file declared or not
						cnn.Close(); // Response.Redirect below ends the request before the dispose at the end
						// A successful login clears the wrong-password run for this company and
						// login, so the next miss counts from 1 again.
						wrongICount.Remove(strcompanycode + "/" + strLoginID);
						int  recid= Convert.ToInt32(Session["USERTYPE"]);
	                              	
						// A new random string per login is kept in the session, and its upper-case
						// MD5 hex is sent as the testvalue cookie, so the two stay paired for this
						// session.
						strpwdsalt=objgsalt.returnrandomstring();
						Session["saltvalue"]=strpwdsalt;

						Md5 md5obj = Md5.Instance();

						md5obj.Init();
						md5obj.AddData(strpwdsalt);
			
						strsaltvalue=md5obj.HexDigest().ToUpper();

						cookie = new HttpCookie("testvalue");
						cookie.Value = strsaltvalue;
						Response.Cookies.Add(cookie);
						
						// clls to activitylog - in this call, the first parameter should be report id
						// from REPORT_MASTER (ACTIVITYID of ACTIVITY_MASTER)
						IcerslogUtility obj = new IcerslogUtility();
						obj.Activity(58);
						// end of clls to activitylog
						
						if(fileexist>0 )
							Response.Redirect ("../home/index.aspx?keyvalue=loginbseuser");
					    else
						{
							// With no certificate rows, USERTYPE 1 goes to adminRegisterDC and any
							// other type goes home; with one or more rows every type goes home.
							if(recid==1)
								Response.Redirect ("../registerDC/adminRegisterDC.aspx" );
							else
								Response.Redirect ("../home/index.aspx?keyvalue=loginbseuser");
						}

					} // end of else
				}
				else
				{
					MessageBox.Show("You can not login because your LOGIN ID has been deactivated. Please contact to admin to activate it. ");
				}
			}
			else
			{
				// Both counts run before either is tested; a zero from checkcompanycode is
				// reported as a wrong company code before the login ID is considered.
				int companyUserCount=checkcompanycode();
				
				int chkloginid=checkloginid();

				if(companyUserCount==0)
					{
						MessageBox.Show("You have entered wrong Company Code");
					}
				else if(chkloginid > 0)
				{
					// A positive login count within that company means the login exists there, so
					// the mismatch is put down to the password.
					MessageBox.Show("You have entered wrong PASSWORD");
							
					string wrongKey = strcompanycode + "/" + strLoginID;
					// Convert.ToInt32 of a missing entry gives 0, so the first miss stores 1;
					// successive misses store 1, 2 and 3, and the third reaches the limit below.
					wrongICount[wrongKey] = Convert.ToInt32(wrongICount[wrongKey]) + 1;
							
					if(Convert.ToInt32(wrongICount[wrongKey]) >= 3)
					{
						// The entry is dropped before locking, so a later run of misses starts
						// again from 1; the lock is recorded through chkStatus and reported to the
						// admins by GetAdminIds.
						wrongICount.Remove(wrongKey);
						chkStatus();
						GetAdminIds();
					}
				}
				else
				{
					MessageBox.Show("You have entered wrong LOGIN ID ");
				}
			}
			// Reached on every path that did not redirect.
			cmd.Dispose();
			cnn.Dispose();
			
		}

		/// <summary>
		/// Sends one mail per ROLE_ID 1 row in the admin table, and none when there are no such
		/// rows; each send queries the user again through GetUserInfo on a separate connection
		/// while this reader stays open.
		/// </summary>
		public void GetAdminIds()
		{
			string sql = "SELECT EMAIL_ID FROM zalvitro_admin_login_master WHERE ROLE_ID=1 ";
			
			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);

			SqlConnection cnn = new SqlConnection(ConnectionString);

			SqlCommand cmd = new SqlCommand(sql,cnn);
			cnn.Open();
			SqlDataReader dr = cmd.ExecuteReader();
			while (dr.Read())
				SendMailToAdmin(dr[0].ToString());
			dr.Close();
			cnn.Close();
			cnn.Dispose();
		}

		/// <summary>
		/// The body is HTML with break tags between lines; the tab characters do not change how it
		/// renders.
		/// </summary>
		public void SendMailToAdmin(string mailid)
		{
			string TO = mailid;
			string SUBJECT = "Company Admin-Account Locked.";
			string BODY= "";

			GetUserInfo();
			BODY= BODY + " Dear Admin,  " + "<br>" ;
			BODY= BODY + " The account of the following user has been locked and the user" + "<br>" ;
			BODY= BODY + " has been informed of the same by E-Mail." + "<br>" ;
			BODY= BODY + " The details are as follows :" + "<br>" ;
			BODY= BODY + "User Name\t\t\t:"+ UInfoName + "<br>" ;
			BODY= BODY + "Login ID\t\t\t:"+ UInfoLogin + "<br>" ;
			// UInfoUType 1 is labelled Admin, otherwise ROLE_ID 1 is Maker and anything else
			// Checker; for example USERTYPE 2 with ROLE_ID 2 gives Checker, and if GetUserInfo
			// found no row both are 0, which also gives Checker.
			if(UInfoUType==1)
				BODY= BODY + "User Type\t\t\t: Admin " + "<br>" ;
			else if(UInfoURole==1)
				BODY= BODY + "User Type\t\t\t: Maker " + "<br>" ;
			else
				BODY= BODY + "User Type\t\t\t: Checker " + "<br>" ;
			BODY= BODY + "Date\t\t\t\t:"+ DateTime.Now +"<br>" ;
			
			BODY= BODY + " Regards," + "<br>" ;
			BODY= BODY + " Admin" + "<br>" ;

			// SmtpMail.SmtpServer is static, so this sets the server for every send in the
			// process.
			SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
  
			MailMessage objMessage = new MailMessage();
			objMessage.From="filingadmin@mail.example";
			objMessage.To = TO;
			objMessage.Subject = SUBJECT;         
			objMessage.Body = BODY; 
			objMessage.Priority=MailPriority.High;
			objMessage.BodyFormat =MailFormat.Html;
			
			SmtpMail.Send (objMessage);
			
		}

		/// <summary>
		/// Matches by login ID only, without the company code, and takes the first row read; the
		/// login text is trimmed but not passed through the filter.
		/// </summary>
		public void GetUserInfo()
		{
			
			string sql = "select * from ZALVITRO_USER_MASTER where login_id= @LOGIN_ID";
			
			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);

			SqlConnection cnn = new SqlConnection(ConnectionString);

			SqlCommand cmd = new SqlCommand(sql,cnn);
			cmd.Parameters.Add("@LOGIN_ID", txtUserName.Text.Trim());
			cnn.Open();

			SqlDataReader dr = cmd.ExecuteReader();
			if (dr.Read())
			{
				
				UInfoLogin = dr["LOGIN_ID"].ToString();
				UInfoName = dr["NAME"].ToString();
				UInfoUType = Convert.ToInt32(dr["USERTYPE"]);
				UInfoURole = Convert.ToInt32(dr["ROLE_ID"]);
				UInfoDate = DateTime.Now.ToShortDateString();
				UInfoEmail = dr["EMAIL_ID"].ToString();
			}
			dr.Close();
			cnn.Close();
			cnn.Dispose();
		}

		/// <summary>
		/// Returns how many users with this login ID belong to the company named by the code; the
		/// subquery is compared with =, so the code must match at most one company row.
		/// </summary>
		public int checkloginid()
		{
			Filterlb.filter fobj=new Filterlb.filter();
			string strfind = "";
			// query to obtain login id only belongs to selected company
			strfind ="SELECT count(*) from  ZALVITRO_USER_MASTER WHERE LOGIN_ID=@LOGIN_ID and scrip_id=(select scrip_id from zalvitro_company_master where ZALVITRO_SCRIP_CODE=@COMP_CODE or NSE_SYMBOL=@COMP_CODE)";

			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);

			SqlConnection cnn = new SqlConnection(ConnectionString);

			SqlCommand cmd = new SqlCommand(strfind, cnn);
			cmd.Parameters.Add("@LOGIN_ID", fobj.getfilter(txtUserName.Text.Trim()));
			cmd.Parameters.Add("@COMP_CODE", txtcompanycode.Text);
			cnn.Open();

			// count(*) comes back as int, so the direct cast holds; zero means the login is not in
			// that company.
			int count = (int)cmd.ExecuteScalar();

			cmd.Dispose();
			cnn.Dispose();
			return count;
		}

		/// <summary>
		/// Calls the stored procedure with the filtered login ID, an attempt count of 3, the
		/// company's SCRIP_ID and ISLOCKED_1 set to 1; the names match the ISLOCKED_1 and
		/// WRONG_PASSWORD_ATTEMPTS_1 columns that cmdsubmit_Click reads.
		/// </summary>
		public void chkStatus()
		{
			Filterlb.filter fobj=new Filterlb.filter();
			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);

			SqlConnection cnn = new SqlConnection(ConnectionString);
			
			SqlCommand cmd = new SqlCommand("updateSp_attstatu_BSEUSERLOGMST",cnn);
			// command type to following as procedure 
			cmd.CommandType = CommandType.StoredProcedure;  // this step is important.

			SqlParameter loginIdParam = new SqlParameter("@LOGIN_ID",SqlDbType.VarChar,100);
			loginIdParam.Value = fobj.getfilter(txtUserName.Text.Trim());
			cmd.Parameters.Add(loginIdParam);

			SqlParameter wcount = new SqlParameter("@WRONG_PASSWORD_ATTEMPTS_1",SqlDbType.Int);
			wcount.Value = Convert.ToInt32("3");
			cmd.Parameters.Add(wcount);

			// retrieving scripid based on company code entered.
			decimal sci =0;
			// The SCRIP_ID is fetched on a separate connection that is closed before the procedure
			// runs; if no company matches, 0 is sent, and with several matches the first row read
			// is used.
			SqlConnection cnn4 = new SqlConnection(ConnectionString);
			string sql = "select SCRIP_ID from ZALVITRO_COMPANY_MASTER where ZALVITRO_SCRIP_CODE = @COMP_CODE or NSE_SYMBOL = @COMP_CODE " ;
			cnn4.Open();
			SqlCommand cmd4 = new SqlCommand(sql, cnn4);
			cmd4.Parameters.Add("@COMP_CODE", fobj.getfilter(txtcompanycode.Text.Trim()));
			SqlDataReader r = cmd4.ExecuteReader();
			if(r.Read())
				sci = Convert.ToDecimal(r["Scrip_ID"]);
			r.Close();
			cnn4.Close();
			// end of code for scripid

			SqlParameter scripid = new SqlParameter("@SCRIPID",SqlDbType.Decimal);
			scripid.Value = sci;
			cmd.Parameters.Add(scripid);

			SqlParameter Lcntr;
			Lcntr = new SqlParameter("@ISLOCKED_1",SqlDbType.Bit);
			Lcntr.Value = Convert.ToByte("1");
			cmd.Parameters.Add(Lcntr);

			cnn.Open();
			cmd.ExecuteNonQuery();

			cnn.Close();
			cmd.Dispose();
			cnn.Dispose();
		}

		/// <summary>
		/// Receives the company code as entered and matches it against either ZALVITRO_SCRIP_CODE
		/// or NSE_SYMBOL, returning the first SCRIP_NAME read or an empty string.
		/// </summary>
		private string getCompanyName(string strScripID)
		{
			string strfindCompanyName = "";
			string strCompanyName = "";
			strfindCompanyName = "SELECT SCRIP_NAME from ZALVITRO_COMPANY_MASTER WHERE ZALVITRO_SCRIP_CODE = @SCRIP_CODE or NSE_SYMBOL = @SCRIP_CODE ";
			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);
			
			SqlConnection cnn = new SqlConnection(ConnectionString);

			SqlCommand cmd = new SqlCommand(strfindCompanyName, cnn);
			cmd.Parameters.Add("@SCRIP_CODE", strScripID);
			cnn.Open();

			SqlDataReader dr;
			dr = cmd.ExecuteReader();
			if(dr.Read())
				strCompanyName = dr["SCRIP_NAME"].ToString();

			cmd.Dispose();
			cnn.Dispose();
			return strCompanyName;
		}

		/// <summary>
		/// Counts users in every company whose code or NSE symbol equals the raw text box value; 0
		/// covers both an unknown code and a company with no users.
		/// </summary>
		public int checkcompanycode()
		{
			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);

			Filterlb.filter fobj=new Filterlb.filter();
			string strfind = "";
			strfind ="SELECT count(*) from  ZALVITRO_USER_MASTER WHERE SCRIP_ID in (select SCRIP_ID from ZALVITRO_COMPANY_MASTER where ZALVITRO_SCRIP_CODE = @COMP_CODE or NSE_SYMBOL = @COMP_CODE)";
			SqlConnection cnn = new SqlConnection(ConnectionString);
			cnn.Open();
			SqlCommand cmd = new SqlCommand(strfind,cnn);
			cmd.Parameters.Add("@COMP_CODE", txtcompanycode.Text);
			int companyUserCount=(int)cmd.ExecuteScalar();
			cmd.Dispose();
			cnn.Dispose();
			return companyUserCount;
		}

		private void txtUserName_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Does no server work; the button's behaviour comes from the client script attached in
		/// Page_Load.
		/// </summary>
		private void cmdReset_Click(object sender, System.EventArgs e)
		{
		}

	}
}
