/*
 * Lets a company administrator unlock locked user accounts that belong to the scrip held in
 * Session["SCRIPID"]. Every request first checks that the session exists and that the "testvalue"
 * cookie matches an Md5 hash of the session salt, then rotates both. It then resolves the numeric
 * SCRIP_ID and fills the dropdown with that scrip's locked users. Choosing a user and pressing
 * submitid loads the user's name, email and role; UnlockAccountBtn then clears the lock flags in a
 * transaction, emails the user through SendMail and rebinds the list. Both click handlers rely on
 * Page_Load having set ConnectionString and SCRIP_ID earlier in the same request.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Mail;          // for sendmail
using System.Data.SqlClient;
using CryptoSysAPI;
using Message;

namespace EvroTra.corpUnlockAccount 
{
	public class UnlockUserAccount : System.Web.UI.Page
	{
        /// <summary>
        /// Decoded in Page_Load on every request and reused by the click handlers, which run after
        /// it.
        /// </summary>
        public string ConnectionString;
        private SqlDataAdapter damp;
        private SqlDataReader dr;
        private SqlConnection con;
        protected System.Web.UI.WebControls.Label lblDisplay;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Button submitid;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox UsernameTbox;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox EmailIdTBox;
        protected System.Web.UI.WebControls.Button UnlockAccountBtn;
        protected System.Web.UI.WebControls.Button CancelBtn;
        protected System.Web.UI.WebControls.Label LblMail;

        protected System.Web.UI.WebControls.DropDownList dbluserid;
        protected System.Web.UI.WebControls.Label lblMaker;
        /// <summary>
        /// Built up by UnlockAccountBtn_Click and read by SendMail. It starts null on each request,
        /// and appending to null gives an empty string, so the body begins with the greeting.
        /// </summary>
        private string strMailBody;
        /// <summary>
        /// Numeric scrip id resolved in Page_Load. It stays 0 when no company row matches, and
        /// every later query then filters on scrip 0.
        /// </summary>
        private decimal SCRIP_ID;
        protected System.Web.HttpCookie cookie;
      
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Without a logged-in user the request is redirected to the login page; Redirect ends
            // the response, so nothing below runs.
            if(System.Web.HttpContext.Current.Session["USERID"] == null)
                System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
            else
            {
                //cookie management
                String strSaltValue = Session["saltvalue"].ToString();
                // Session["saltvalue"] must have been set by an earlier request, otherwise
                // ToString throws. The expected cookie value is the uppercase hex Md5 digest of
                // that salt.
                Md5 Md5;
                Md5 = Md5.Instance(); //create instance of MD5 algorithm
                Md5.Init();
                Md5.AddData(strSaltValue);
                String strTemp = Md5.HexDigest().ToUpper();
                cookie = Request.Cookies["testvalue"];
                // A missing cookie becomes null, which never equals the digest and so fails the
                // check below.
                String cookievalue = cookie == null ? null : cookie.Value;
                if (!strTemp.Equals(cookievalue))
                {
                    // On a mismatch the whole session is dropped before redirecting to login.
                    Session.Abandon();
                    System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
                }
                else
                {
                    // The salt is replaced on every successful request and the cookie is reset to
                    // its new digest, so a cookie from an earlier response no longer passes. The
                    // comparison above must run before this rotation.
                    GeneratingSaltlb.generatingsalt obj = new GeneratingSaltlb.generatingsalt();
                    strSaltValue = obj.returnrandomstring();
                    Session["saltvalue"] = strSaltValue;
                    Md5 = Md5.Instance(); //create instance of MD5 algorithm
                    Md5.Init();
                    Md5.AddData(strSaltValue);
                    String strCookievalue = Md5.HexDigest().ToUpper();            // get hash value
                    cookie = new HttpCookie("testvalue");
                    cookie.Value = strCookievalue;
                    Response.Cookies.Add(cookie);
                }
            }
           

            // Client-side checkNum() and check() run before the postback; a false return from
            // onclick cancels it.
            UnlockAccountBtn.Attributes.Add("OnClick", "return checkNum();");
			submitid.Attributes.Add("onclick","return check();");
			string sqlstr="";
			// The connection string is kept Base64-encoded in appSettings and is turned back into
			// text as ASCII.
			byte[] byteConnectString = Convert.FromBase64String (System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(byteConnectString);

            // Session["SCRIPID"] may hold either the scrip code or the NSE symbol; only the first
            // matching row's scrip_id is used.
            string strSql = "select scrip_id from zalvitro_company_master where zalvitro_scrip_Code = @ScripCode or nse_symbol = @ScripCode ";
            SqlConnection thisConnection1 = new SqlConnection(ConnectionString);
            thisConnection1.Open();
            SqlCommand thisCommand1 = new SqlCommand(strSql, thisConnection1);
            thisCommand1.Parameters.AddWithValue("@ScripCode", Convert.ToString(Session["SCRIPID"]));
            SqlDataReader thisreader1 = thisCommand1.ExecuteReader();
            if (thisreader1.Read())
                SCRIP_ID = thisreader1.GetDecimal(0);
            thisreader1.Close();
            thisCommand1.Dispose();
            thisConnection1.Close();
            // Lists users of this scrip with either lock flag set; DISTINCT applies to all three
            // selected columns, not only USER_ID.
            sqlstr = "select Distinct(USER_ID),LOGIN_ID,Functional_Role_ID from ZALVITRO_User_Master_FunctionalRoleId_View where SCRIP_ID=" + SCRIP_ID + " AND (ISLOCKED_1=1 OR ISLOCKED_2 = 1)";
			con=new SqlConnection(ConnectionString);
			damp=new SqlDataAdapter(sqlstr,con);
			con.Open();
			DataSet ds =new DataSet();
			damp.Fill(ds);
			// Binding only on first load keeps the posted selection; rebinding on a postback would
			// reset SelectedItem before the click handlers read it.
			if(!IsPostBack)
			{
				dbluserid.DataTextField="LOGIN_ID";
				dbluserid.DataValueField="USER_ID";
				dbluserid.DataSource=ds;
				dbluserid.DataBind();
			}
			con.Dispose();
		}

		#region Web Form Designer generated code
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
            this.dbluserid.SelectedIndexChanged += new System.EventHandler(this.dbluserid_SelectedIndexChanged);
            this.submitid.Click += new System.EventHandler(this.submitid_Click);
            this.UnlockAccountBtn.Click += new System.EventHandler(this.UnlockAccountBtn_Click);
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        
            
        }
		#endregion

		private void submitid_Click(object sender, System.EventArgs e)
		{
			
			// Function id 63 is passed to Activity before the lookup; the unlock handler passes
			// the same id.
			logUtility.IcerslogUtility Iceatm1=new logUtility.IcerslogUtility();
			int IceFunid=63;
			Iceatm1.Activity(IceFunid);
			Filterlb.filter Iceftr1=new Filterlb.filter(); 
			try
			{
				string sqlstr="";		

                sqlstr = "select NAME,EMAIL_ID,Functional_Role_ID from ZALVITRO_User_Master_FunctionalRoleId_View where USER_ID= @UserId AND SCRIP_ID= @ScripId ";

                con=new SqlConnection(ConnectionString);
                SqlCommand thisCommand = new SqlCommand(sqlstr,con); 
                // The selected USER_ID passes through getfilter, and SCRIP_ID limits the match to
                // this scrip's users.
                thisCommand.Parameters.AddWithValue("@UserId", Iceftr1.getfilter(dbluserid.SelectedItem.Value));
                thisCommand.Parameters.AddWithValue("@ScripId", SCRIP_ID);
                con.Open();
                dr=thisCommand.ExecuteReader();
                if(dr.Read())
                {
                    UsernameTbox.Text=dr["NAME"].ToString();
                    EmailIdTBox.Text=dr["EMAIL_ID"].ToString();
                    // The role is kept in Session["RoleId"]. Role "1" shows Maker, "2" shows
                    // Checker, and any other value leaves lblMaker as it was.
                    Session["RoleId"] = dr["Functional_Role_ID"].ToString();

                    if (dr["Functional_Role_ID"].ToString() == "1")
                        lblMaker.Text = "Maker";
                    else if (dr["Functional_Role_ID"].ToString() == "2")
                        lblMaker.Text = "Checker";
                }
                else 
                {
                    // When no row matches, the fields are cleared, so a stale name or address is
                    // not left for the unlock step to mail.
                    UsernameTbox.Text="";
                    EmailIdTBox.Text="";
                }
					
			}
			catch(Exception ex){Response.Write(ex.Message);}
			finally
			{
				// Closes the connection whether the lookup succeeded or its exception was written
				// to the response.
				con.Close();
			}
		}
		private void UnlockAccountBtn_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility Iceatm1=new logUtility.IcerslogUtility();
			int IceFunid=63;
			Iceatm1.Activity(IceFunid);
			
			
			Filterlb.filter Iceftr1=new Filterlb.filter(); 

			con=new SqlConnection(ConnectionString);

            string updatestr = "";
            // Resets the wrong-password count and both lock flags. The subquery restricts the
            // update to users of the current scrip, so an id from another scrip changes no rows.
            updatestr = "update ZALVITRO_USER_MASTER set WRONG_PASSWORD_ATTEMPTS_1=0,ISLOCKED_1=0,ISLOCKED_2=0 where USER_ID= @UserId AND USER_ID in (select USER_ID from ZALVITRO_User_Master_FunctionalRoleId_View where SCRIP_ID= @ScripId) ";
            
			
			SqlCommand updcomm=new SqlCommand (updatestr,con);
			updcomm.Parameters.AddWithValue("@UserId", Iceftr1.getfilter(dbluserid.SelectedItem.Value));
			updcomm.Parameters.AddWithValue("@ScripId", SCRIP_ID);
			con.Open();
			updcomm.Connection=con;
			// The update runs inside a transaction that is committed before the mail is sent, so a
			// mail failure never undoes the unlock.
			SqlTransaction trans=con.BeginTransaction();
			updcomm.Transaction=trans;
			// Only a SqlException is caught here. After Commit the transaction's Connection is
			// null, so a SqlException from the refresh query skips Rollback and the unlock stays
			// committed.
			try
			{
				updcomm.ExecuteNonQuery();
				trans.Commit();
		
				MessageBox.Show("The account has been unlocked successfully");
			
                /******Send mail START   ****/
				
                String toid=EmailIdTBox.Text;
                string subject = "CorpFiling Admin  - Account Information";
				// Greets the user by the name that submitid_Click loaded into UsernameTbox; the
				// recipient is likewise the address in EmailIdTBox.
				this.strMailBody =this.strMailBody + "Dear " + UsernameTbox.Text + " ," + "<br>" ;
				this.strMailBody =this.strMailBody +"The account administrator has unlocked your account." + "<br>" +"<br>" ;
				this.strMailBody =this.strMailBody +"Regards," + "<br>" ; 
				this.strMailBody =this.strMailBody +"CorpFiling Admin";
                // SendMail returns 1 on success and 0 on any failure; only a failure shows a
                // message.
                int result = this.SendMail(toid, subject, this.strMailBody);
				if (result==1)
				{
              
				}
				else
					LblMail.Text= "Unable to send message" ; 
				
                /******Send mail END   ******/
                
                
                string sqlstr = "";
                // Refreshes the dropdown with the users still locked, so the user just unlocked
                // drops out of the list.
                sqlstr = "select USER_ID,LOGIN_ID,Functional_Role_ID from ZALVITRO_User_Master_FunctionalRoleId_View where SCRIP_ID="+SCRIP_ID+"  AND (ISLOCKED_1=1 OR ISLOCKED_2 = 1)";

                byte[] byteConnectString = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
                ConnectionString = System.Text.Encoding.ASCII.GetString(byteConnectString);

                // The update connection is closed before a new one is opened for the refresh.
                con.Close();
                con = new SqlConnection(ConnectionString);
                damp = new SqlDataAdapter(sqlstr, con);
                con.Open();
                DataSet ds = new DataSet();
                damp.Fill(ds);

                dbluserid.DataTextField = "LOGIN_ID";
                dbluserid.DataValueField = "USER_ID";
                dbluserid.DataSource = ds;
                dbluserid.DataBind();

                UsernameTbox.Text = "";
                EmailIdTBox.Text = "";

                con.Dispose();

            }
			catch(SqlException ex){if(trans.Connection != null) trans.Rollback();MessageBox.Show(ex.Message);}
			finally
			{
				con.Close();
			}
		
 
		}

        /// <summary>
        /// Sends an HTML, high-priority message through the SMTP server named in
        /// appSettings["SMTPSERVER"]. The message body is taken from strMailBody, so callers build
        /// it there before calling. Any exception is swallowed and reported as 0; 1 means Send
        /// returned normally.
        /// </summary>
        public int SendMail(string to, string subject, string body)
        {
            try
            {

                // SmtpServer is a static setting, so it applies to every send in the process.
                SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
                MailMessage email = new MailMessage();
                email.From = "admin@mailhost.example";
                email.To = to;
                email.Subject = subject;
                email.Body = this.strMailBody;
                email.BodyFormat = MailFormat.Html;
                email.Priority = MailPriority.High;
                SmtpMail.Send(email);

                return 1;
            }
            catch
            {
                return 0;
            }
        }

        private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			// Passing true ends the current response after redirecting to the home page.
			Response.Redirect("../home/index.aspx",true);
		}

		private void dbluserid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
		
    }
}
