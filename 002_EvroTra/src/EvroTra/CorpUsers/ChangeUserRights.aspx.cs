/*
 * Lets a company administrator pick an active user of the same company from a drop-down list, see
 * that user's name, email and Maker or Checker type, and set which of seven domain roles the user
 * holds through a fixed seven-item checkbox list. On every request, Page_Load checks an MD5 digest
 * cookie against a salt kept in session and then replaces both. Choosing a user loads the user's
 * details, then the roles for that user's functional role. The checkbox state at that moment is
 * saved in view state as a baseline. Saving writes one active or inactive row per role when the
 * boxes differ from the baseline, then reloads the baseline and emails the user.
 */
namespace EvroTra.CorpUsers
{
	using System;
	using System.Configuration;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using System.Web.UI;

	/// <summary>
	/// Summary description for ChangeUserroles.
	/// </summary>
	public class corpChangeUserRights : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Label lblSelectuser;
		protected System.Web.UI.WebControls.Label lblSelectedUser;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Label lblEmailId;
		protected System.Web.UI.WebControls.Label lblUserRole;
		protected System.Web.UI.WebControls.Label lblUserType;
		protected System.Web.UI.WebControls.Button btnChangeRole;
		protected System.Web.UI.WebControls.Label lblUsertyp;
		protected System.Web.UI.WebControls.Button btnCancel1;
		protected System.Web.UI.WebControls.Label lblDisp;
		protected System.Web.UI.WebControls.TextBox txtUser;
		protected System.Web.UI.WebControls.TextBox txtUserEmail;
		protected System.Web.UI.WebControls.DropDownList dlSelect;	
		private SqlDataReader dr;	
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList1;
		// The selected user's role, name and granted roles are kept in this page's view state, so
		// each admin's postbacks see their own selection.
		public int intRoleID { get { return Convert.ToInt32(ViewState["intRoleID"]); } set { ViewState["intRoleID"] = value; } }
		public int intUserID;
		public string strRoles;
		private SqlCommand Comm;
		protected System.Web.UI.WebControls.Label lblMsg;
		public string strUserID { get { return Convert.ToString(ViewState["strUserID"]); } set { ViewState["strUserID"] = value; } }
		public string strRole = "";
		private SqlCommand Comm1;
		/// <summary>
		/// These seven flags hold the checkbox state as last loaded from the database, one per item
		/// from Items[0] to Items[6], so btnChangeRole_Click can tell whether the admin changed
		/// anything across postbacks.
		/// </summary>
		public bool checkrefiling { get { return Convert.ToBoolean(ViewState["checkrefiling"]); } set { ViewState["checkrefiling"] = value; } }
		public bool checkannouncement { get { return Convert.ToBoolean(ViewState["checkannouncement"]); } set { ViewState["checkannouncement"] = value; } }
		public bool checkcompfact { get { return Convert.ToBoolean(ViewState["checkcompfact"]); } set { ViewState["checkcompfact"] = value; } }
		public bool checkreport { get { return Convert.ToBoolean(ViewState["checkreport"]); } set { ViewState["checkreport"] = value; } }
		public bool checkshareholding { get { return Convert.ToBoolean(ViewState["checkshareholding"]); } set { ViewState["checkshareholding"] = value; } }
		public bool checksast { get { return Convert.ToBoolean(ViewState["checksast"]); } set { ViewState["checksast"] = value; } }
		public bool checkinsider { get { return Convert.ToBoolean(ViewState["checkinsider"]); } set { ViewState["checkinsider"] = value; } }
		private string  ConnectionString;
		private SqlConnection  Conn;
		protected System.Web.HttpCookie cookie;

		private void Page_Load(object sender, System.EventArgs e)
		{

			//  Check session

			if (HttpContext.Current.Session["USERID"] == null)
				HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
			else   //Create New Cookies
			{
				// Throws if the session has USERID but no saltvalue, so whatever sets USERID must
				// also set the salt.
				string sessionsalt = Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 md;
				md = CryptoSysAPI.Md5.Instance();
				md.Init();	
				md.AddData( sessionsalt );
				// The expected cookie value is the upper-case hex MD5 of the salt that this
				// session issued on its previous request.
				string compDigest = md.HexDigest().ToUpper();				
									

					cookie =Request.Cookies["testvalue"];
				
					// A missing cookie leaves digest null, which never equals compDigest and so
					// ends the session.
					string digest=cookie == null ? null : cookie.Value;
				
					
					if (!(compDigest.Equals(digest)))
					{
						Session.Abandon();
						HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
					}
					else //Create New cookies
					{

						// A fresh salt is stored in session and its digest is sent as the new
						// cookie, so each digest is accepted for one request only and the next
						// request must bring this new value.
						GeneratingSaltlb.generatingsalt saltGenerator = new GeneratingSaltlb.generatingsalt();
						string getsaltvalue = saltGenerator.returnrandomstring();	
						Session["saltvalue"] =  getsaltvalue; 
						CryptoSysAPI.Md5 mdNew;
						mdNew = CryptoSysAPI.Md5.Instance();
						mdNew.Init();	
						mdNew.AddData( getsaltvalue);
						string strDigest = mdNew.HexDigest().ToUpper();

			
						cookie= new HttpCookie("testvalue");
						//Add the key and its value to the cookie.
						cookie.Value=strDigest;
						Response.Cookies.Add(cookie);
					}
			}

			///// end of session
			if(!this.Page.IsPostBack)
				DisplayUsers();

			// The connection string is stored Base64-encoded in app settings and is decoded as
			// ASCII. Conn is built on every request, including postbacks, because Load runs before
			// the button click handlers that use it in UpdateUserRight.
			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);
			Conn = new SqlConnection(ConnectionString);
			// The browser runs validuser() first, and a false result stops the form from posting
			// back.
			btnChangeRole.Attributes.Add("OnClick","return validuser();");
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
			// place when the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dlSelect.SelectedIndexChanged += new System.EventHandler(this.dlSelect_SelectedIndexChanged);
			this.btnChangeRole.Click += new System.EventHandler(this.btnChangeRole_Click);
			this.btnCancel1.Click += new System.EventHandler(this.btnCancel1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dlSelect_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// DisplayData must run first because it sets intRoleID, which DisplayRoles uses to
			// filter the role rows.
			DisplayData();
			DisplayRoles ();
			lblDisp.Text="";
			// The placeholder item has value "0", so selecting it loads no user row, and the
			// fields and boxes are cleared here by hand.
			if (dlSelect.SelectedItem.Text == "SelectUser")
			{
				lblSelectedUser.Text = "";
				txtUser.Text = "";
				txtUserEmail.Text = "";
				lblUsertyp.Text ="";
				CheckBoxList1.Items[0].Selected = false;
				CheckBoxList1.Items[1].Selected = false;
				CheckBoxList1.Items[2].Selected = false;
				CheckBoxList1.Items[3].Selected = false;
				CheckBoxList1.Items[4].Selected = false;
				CheckBoxList1.Items[5].Selected = false;
				CheckBoxList1.Items[6].Selected = false;
			}
			
		}



	    /// <summary>
		/// To  display users in DropDown list.
		/// </summary>
		public void DisplayUsers()
		{
			try
			{
				string query="";
				// Lists only active users with UserType 2 whose company matches the session's
				// SCRIPID, either by scrip code or by NSE symbol.
				query = "select USER_ID,LOGIN_ID,EMAIL_ID from ZALVITRO_USER_MASTER where IS_ACTIVE=1 and UserType=2 and SCRIP_ID in (Select Scrip_ID from Zalvitro_Company_master where Zalvitro_Scrip_Code = @ScripID  or Nse_Symbol = @ScripID)";
				byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
				ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);
				System.Data.SqlClient.SqlConnection conDocuments = new System.Data.SqlClient.SqlConnection(ConnectionString);
				SqlDataAdapter myCommand = new SqlDataAdapter(query,conDocuments);
				myCommand.SelectCommand.Parameters.AddWithValue("@ScripID", Convert.ToString(Session["SCRIPID"]));
				conDocuments.Open();
				DataSet dsDocuments = new DataSet();
				myCommand.Fill(dsDocuments);
				dlSelect.DataSource = dsDocuments;
				dlSelect.DataTextField = "LOGIN_ID"; 
				dlSelect.DataValueField = "USER_ID";
				dlSelect.DataBind();
				conDocuments.Close();
				// The "SelectUser" placeholder is added at index 0 only when at least one user was
				// found, so an empty result leaves the list empty.
				if(dlSelect.Items.Count != 0)
					dlSelect.Items.Insert (0, new ListItem ("SelectUser", "0"));
			
			}
			catch (Exception se)
			{
				Message.MessageBox.Show(se.Message);
			}
		}							

		/// <summary>
		/// Reads the chosen user's row into the text boxes and view state. Column 0 is Name, and it
		/// goes into strUserID, which MailBody later uses as the greeting and user name.
		/// </summary>
		public void DisplayData()
		{   
			intUserID=Convert.ToInt32(dlSelect.SelectedItem.Value);
			string strQry = "select Name,EMAIL_ID,ROLE_ID from ZALVITRO_USER_MASTER where IS_ACTIVE=1  and  USER_ID=@UserID";
			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			this.ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);
			System.Data.SqlClient.SqlConnection conIpo = new System.Data.SqlClient.SqlConnection(this.ConnectionString);
			System.Data.SqlClient.SqlCommand cmdIPo = new System.Data.SqlClient.SqlCommand(strQry,conIpo);
			cmdIPo.Parameters.AddWithValue("@UserID", dlSelect.SelectedItem.Value);

			conIpo.Open();
			SqlDataReader dr = cmdIPo.ExecuteReader();
			// If no row is read, as with the placeholder value "0", the text boxes and intRoleID
			// keep their earlier values.
			if(dr.Read())
			{
				if (!Convert.IsDBNull(dr[0]))
				{
					txtUser.Text = dr[0].ToString();
					strUserID=dr[0].ToString();
					txtUser.Enabled = false;
				}
				if (!Convert.IsDBNull(dr[1]))
					txtUserEmail.Text=dr[1].ToString();
				if (!Convert.IsDBNull(dr[2]))
					intRoleID=Convert.ToInt32(dr[2]);
                   
			}
			// ROLE_ID 1 shows "Maker" and 2 shows "Checker". Any other value leaves the label as
			// it was.
			if(intRoleID==1)
				lblUsertyp.Text="Maker";
			if(intRoleID==2)
				lblUsertyp.Text="Checker";
			conIpo.Close();
		}

		private void btnCancel1_Click(object sender, System.EventArgs e)
		{
			// Logs activity code 50 before leaving for the home page.
			logUtility.IcerslogUtility objLog = new logUtility.IcerslogUtility();
			objLog.Activity(50);
			Response.Redirect("../home/index.aspx");
		}



		/// <summary>
		/// Clears all seven boxes and then ticks one box for each active Domain_Role_ID that the
		/// user holds under the current functional role. The result becomes the view-state
		/// baseline.
		/// </summary>
		public void DisplayRoles()
		{
			CheckBoxList1.Items[0].Selected = false;
			CheckBoxList1.Items[1].Selected = false;
			CheckBoxList1.Items[2].Selected = false;
			CheckBoxList1.Items[3].Selected = false;
			CheckBoxList1.Items[4].Selected = false;
			CheckBoxList1.Items[5].Selected = false;
			CheckBoxList1.Items[6].Selected = false;
			int intDomainRoleID;
			bool Flag = false;
			// intRoleID comes from view state as an int, so only role rows for the user's current
			// functional role (Maker or Checker) are read.
			string strRolesQry = "select distinct Domain_Role_ID from ZALVITRO_USER_ROLE_DESCRIPTION where Functional_Role_ID=" +intRoleID+ " and IsActive=1 and User_ID=@UserID";
			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			this.ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);
			System.Data.SqlClient.SqlConnection conRoles = new System.Data.SqlClient.SqlConnection(this.ConnectionString);
			System.Data.SqlClient.SqlCommand cmdRoles = new System.Data.SqlClient.SqlCommand(strRolesQry,conRoles);
			cmdRoles.Parameters.AddWithValue("@UserID", dlSelect.SelectedItem.Value);
			conRoles.Open();
			SqlDataReader dr = cmdRoles.ExecuteReader();
			while(dr.Read())
			{
				Flag = true;
				if (!Convert.IsDBNull(dr.GetValue(0)))
				{
					// Each Domain_Role_ID n from 1 to 7 ticks box n-1. For example, rows with
					// values 3 and 6 tick Items[2] and Items[5], and values outside 1 to 7 tick
					// nothing.
					intDomainRoleID = Convert.ToInt32(dr[0]);
					if (intDomainRoleID == 1 && intDomainRoleID == 2  && intDomainRoleID == 3 && intDomainRoleID == 4 && intDomainRoleID == 5 && intDomainRoleID == 6 && intDomainRoleID == 7)
					{
						CheckBoxList1.Items[0].Selected = true;
						CheckBoxList1.Items[1].Selected = true;
						CheckBoxList1.Items[2].Selected = true;
						CheckBoxList1.Items[3].Selected = true;
						CheckBoxList1.Items[4].Selected = true;
						CheckBoxList1.Items[5].Selected = true;
						CheckBoxList1.Items[6].Selected = true;
					}
					else if (intDomainRoleID == 1 && intDomainRoleID == 2)
					{
						CheckBoxList1.Items[0].Selected = true;
						CheckBoxList1.Items[1].Selected = true;

					}
					else if (intDomainRoleID == 1)
						CheckBoxList1.Items[0].Selected = true;
					else if (intDomainRoleID == 2)
						CheckBoxList1.Items[1].Selected = true;

					else if (intDomainRoleID == 3)
						CheckBoxList1.Items[2].Selected = true;
					else if (intDomainRoleID == 4)
						CheckBoxList1.Items[3].Selected = true;

					else if (intDomainRoleID == 5)
						CheckBoxList1.Items[4].Selected = true;
					else if (intDomainRoleID == 6)
						CheckBoxList1.Items[5].Selected = true;
					else if (intDomainRoleID == 7)
						CheckBoxList1.Items[6].Selected = true;
				}
			}
			if (!Flag)
			{
				CheckBoxList1.Items[0].Selected = false;
				CheckBoxList1.Items[1].Selected = false;
				CheckBoxList1.Items[2].Selected = false;
				CheckBoxList1.Items[3].Selected = false;
				CheckBoxList1.Items[4].Selected = false;
				CheckBoxList1.Items[5].Selected = false;
				CheckBoxList1.Items[6].Selected = false;
			}
			// Saving the loaded state here means a later save compares against what the database
			// held when this user was shown.
			checkrefiling = CheckBoxList1.Items[0].Selected;
			checkannouncement =CheckBoxList1.Items[1].Selected;
			checkcompfact = CheckBoxList1.Items[2].Selected;
			checkreport = CheckBoxList1.Items[3].Selected;
			checkshareholding = CheckBoxList1.Items[4].Selected;
			checksast = CheckBoxList1.Items[5].Selected;
			checkinsider = CheckBoxList1.Items[6].Selected;
			conRoles.Close();
			dr.Close();
		}
        
		/// <summary>
		/// Builds an HTML notice for the address in Session["CorpEmail"]. Session USERTYPE "1" is
		/// shown as Maker and anything else as Checker, and the text is sent through SendMail.
		/// </summary>
		public void SendMailCorpChangeRoles()
		{	
			string Usertype="";
			if(Session["USERTYPE"].ToString() == "1")			
				Usertype = "Maker";
			else
				Usertype = "Checker";

			string sendto=Session["CorpEmail"].ToString();
			string title="Corpfiling Admin - User Deactivation Information";
			string strBody = "";
			strBody += "Dear Company Admin,<br>";
			strBody += "The roles for the following user has been updated<br>";
			strBody += "The details are as follows: <br><br>";			

			strBody += "Login ID : "+Session["USRLOGINID"].ToString()+"<br>";
			strBody += "User Type : "+Usertype+ "<br>";
			strBody += "Roles eligible for :"+"<br>";

			strBody += "Date : "+ System.DateTime.Now + "<br><br>";
			strBody += " Regards,<br>";
			strBody += "Company Admin<br>";
			int i = SendMail(sendto,title,strBody);
		
		}
		/// <summary>
		/// Sets the static SMTP server from the CorpSMTPServer setting and sends a high-priority
		/// HTML message. Returns 1 on success and 0 on any exception, so callers decide whether a
		/// failure matters.
		/// </summary>
		public int SendMail( string to, string subject , string body )
		{
			try
			{
                System.Web.Mail.SmtpMail.SmtpServer = ConfigurationSettings.AppSettings["CorpSMTPServer"];
				System.Web.Mail.MailMessage message = new System.Web.Mail.MailMessage();
				message.From="corpfilingadmin@mail.example";
				message.To=to;
				message.Subject=subject;
				message.Body=body;
				message.Priority=System.Web.Mail.MailPriority.High;
				message.BodyFormat=System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(message);
				return 1;
            
			}
			catch
			{
				return 0;
			}
		}

		private void btnChangeRole_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility objLog = new logUtility.IcerslogUtility();
			// The activity is logged before the change check, so it is recorded even when nothing
			// is saved.
			objLog.Activity(50);
			
			try
			{


                bool selectedRefiling = CheckBoxList1.Items[0].Selected;
                bool selectedAnnouncement = CheckBoxList1.Items[1].Selected;
                bool selectedCompfact = CheckBoxList1.Items[2].Selected;
                bool selectedReport = CheckBoxList1.Items[3].Selected;
                bool selectedShareholding = CheckBoxList1.Items[4].Selected;
                bool selectedSast = CheckBoxList1.Items[5].Selected;
                bool selectedInsider = CheckBoxList1.Items[6].Selected;


                // When all seven boxes match the baseline, no database write or mail happens and
                // only the "not updated" message is shown.
                if (selectedRefiling == checkrefiling && selectedAnnouncement == checkannouncement && selectedCompfact == checkcompfact && selectedReport == checkreport && selectedShareholding == checkshareholding && selectedSast == checksast && selectedInsider == checkinsider)
                {
                    lblMsg.Text = "Roles are not updated.";
                    lblMsg.Visible = true;
                    lblDisp.Visible = false;
                }
                else
                {
                    
                    UpdateUserRight();
                    DisplayRoles(); // the saved roles become the baseline for the next change
                    // The mail goes to the address shown in txtUserEmail, with MailBody reading
                    // the boxes as just saved. Its return value is not checked, so a mail failure
                    // still leads to the success message.
                    SendMail(txtUserEmail.Text, "Corpfiling Admin - User Roles Changed", MailBody("user"));
                    Message.MessageBox.Show("Roles Updated Successfully.");
                    lblMsg.Visible = false;
                }
            }
			catch (Exception se)
			{
				Message.MessageBox.Show(se.Message);
			}
		}

		/// <summary>
		/// Writes one row per checkbox for the selected user on the shared Conn, which Page_Load
		/// created. Each box's Value is used as its Domain_Role_Id, and IsActive is set to 1 or 0
		/// to match the tick.
		/// </summary>
		private void UpdateUserRight()
		{			
			string strQry ="";							
			string strRoleSelected = "0";
			try
			{				
				Conn.Open();				

				// Always walks exactly seven items, indices 0 to 6, so the checkbox list must hold
				// at least seven items.
				for(int i=0; i <=6;i++)
				{
					if(CheckBoxList1.Items[i].Selected)
						strRoleSelected = "1";
					else
						strRoleSelected = "0";					

					strQry =" Select User_ID from ZALVITRO_USER_ROLE_DESCRIPTION  where Domain_Role_Id=@DomainRoleID and USER_ID =@UserID";
					SqlCommand cmdRoles1 = new SqlCommand(strQry,this.Conn);					
					cmdRoles1.Parameters.AddWithValue("@DomainRoleID", CheckBoxList1.Items[i].Value);
					cmdRoles1.Parameters.AddWithValue("@UserID", dlSelect.SelectedItem.Value);

					// ExecuteScalar returns the first matching User_ID or null. Null converts to
					// false and a nonzero ID converts to true, which picks between updating the
					// existing row and inserting a new one.
					if(Convert.ToBoolean(cmdRoles1.ExecuteScalar()))
					{						
						// strRoleSelected is only ever "0" or "1", so it goes into the SQL text as
						// a numeric literal.
						strQry = "update ZALVITRO_USER_ROLE_DESCRIPTION  set IsActive= "+strRoleSelected +" where Domain_Role_Id=@DomainRoleID and USER_ID =@UserID";
						SqlCommand cmdRoles = new SqlCommand(strQry,this.Conn);
						cmdRoles.Parameters.AddWithValue("@DomainRoleID", CheckBoxList1.Items[i].Value);
						cmdRoles.Parameters.AddWithValue("@UserID", dlSelect.SelectedItem.Value);
						cmdRoles.ExecuteNonQuery();

					}	
					else
					{
						// A new row takes the user's current ROLE_ID from the master table as its
						// Functional_Role_Id, so DisplayRoles will find it under that role.
						strQry = "Insert into ZALVITRO_USER_ROLE_DESCRIPTION (User_Id, Functional_Role_Id, Domain_Role_Id, IsActive)  select USER_ID, ROLE_ID, @DomainRoleID, "+strRoleSelected+" from ZALVITRO_USER_MASTER where USER_ID=@UserID";	
						SqlCommand cmdRoles = new SqlCommand(strQry,this.Conn);
						cmdRoles.Parameters.AddWithValue("@DomainRoleID", CheckBoxList1.Items[i].Value);
						cmdRoles.Parameters.AddWithValue("@UserID", Convert.ToInt32(dlSelect.SelectedItem.Value));
						cmdRoles.ExecuteNonQuery();
					}				
				}				
			}
			catch (Exception)
			{
				throw; // btnChangeRole_Click shows the message instead of reporting success
			}
			finally
			{
				// Closing in finally frees the shared connection even after a failed statement, so
				// it can be opened again on the next save.
				Conn.Close();
			}
		}

		/// <summary>
		/// Builds the HTML change notice. The argument "admin" selects the admin greeting, and any
		/// other value greets the user by the Name held in strUserID. The user type comes from
		/// intRoleID: 1 is Maker and 2 is Checker.
		/// </summary>
		private string MailBody(string UserType)
		{
			string strBody="";
			string Usertype="";

			bool selectedRefiling = CheckBoxList1.Items[0].Selected;
			bool selectedAnnouncement = CheckBoxList1.Items[1].Selected;
			bool selectedCompfact = CheckBoxList1.Items[2].Selected;
			bool selectedReport = CheckBoxList1.Items[3].Selected;
			bool selectedShareholding = CheckBoxList1.Items[4].Selected;
			bool selectedSast = CheckBoxList1.Items[5].Selected;
			bool selectedInsider = CheckBoxList1.Items[6].Selected;


			if(intRoleID==1)
				Usertype="Maker";
			if(intRoleID==2)
				Usertype="Checker";
			
			// When all seven boxes are ticked, every role name is listed. Otherwise only the first
			// ticked box in list order is named. For example, boxes 2 and 5 ticked gives
			// "Corporate Announcement". With none ticked, strRole keeps its initial empty string.
			if(selectedRefiling == true && selectedAnnouncement != false && selectedCompfact != false && selectedReport != false && selectedShareholding != false && selectedSast != false && selectedInsider != false)
					strRole = "Result Filing,Corporate,Company Fact Sheet,Quartely Compliance Report,Shareholding Pattern,SAST,Insider Trading";
                else if (selectedRefiling == true)
					strRole = "Resultfiling";
				else if (selectedAnnouncement == true)
					strRole = "Corporate Announcement";
				else if (selectedCompfact == true)
					strRole = "Company Fact sheet";
				else if (selectedReport == true)
					strRole = "Quartely Compliance Report";
				else if (selectedShareholding == true)
					strRole = "Shareholding Pattern";
				else if (selectedSast == true)
					strRole = "SAST";
				else if (selectedInsider == true)
					strRole = "Insider Trading";
																					

				if(UserType == "admin")
					strBody += "Dear Corporate Admin,<br>";
            else
					strBody +="Dear "+ strUserID +",<br>";
				strBody +="The following user roles has been changed by Corporate Administrator<br><br>";
				strBody +="User Name: "+ strUserID+"<br>";
				strBody +="Login ID= "+Session["USRLOGINID"].ToString()+ "<br>";
				strBody +="User Type= "+Usertype+ "<br>";
				strBody +="Roles eligible for= "+strRole+"<br>";
				strBody +="Date= "+System.DateTime.Now+"<br><br>";
				strBody +="Regards,"+"<br>";			
				strBody +="CorpFiling Admin"+"<br>";

			return strBody;
		}
        
		public void SendMailAdmin()
		{
		}
	}
}
