/*
 * Lets a signed-in company user deactivate another active user of the same company, or deactivate
 * that user's roles, and sends email notices when a user is deactivated. Every request first
 * checks that the cookie "testvalue" holds the upper-case MD5 hex of the salt kept in session. It
 * then replaces the salt and rewrites the cookie, so each request must carry the cookie from the
 * previous response. On first load DisplayData fills the user drop-down, and every load rebinds
 * the role list. Choosing a user runs DisplayItem and DisplayRole, which fill the name and email
 * boxes, preselect the user's active roles and set Checkval for the role button.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Web;
using System.Resources;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace EvroTra.CorpUsers
{
	/// <summary>
	/// Used to deactivate a user or the user's roles.
	/// </summary>
	public class corpDeactiveUser : System.Web.UI.Page
	{
		#region Variable Declaration
		public static string strcompName = "";
		public static string strloginid = "";
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Label lblSelectuser;
		protected System.Web.UI.WebControls.Label lblSelectedUser;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.Label lblEmailId;
		protected System.Web.UI.WebControls.TextBox txtUserEmailId;
		protected System.Web.UI.WebControls.Label lblUserRole;
		protected System.Web.UI.WebControls.ListBox lstUserRole;
		protected System.Web.UI.WebControls.Button btnDeActiveUser;
		protected System.Web.UI.WebControls.Button btnDeactiveRole;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.DropDownList dlSelectUser;
		protected System.Web.UI.WebControls.Label lbldisplayMsg;
		/// <summary>
		/// Checkval is kept in this page's view state; DisplayRole sets it and
		/// btnDeactiveRole_Click reads it on a later postback.
		/// </summary>
		public bool Checkval { get { return Convert.ToBoolean(ViewState["Checkval"]); } set { ViewState["Checkval"] = value; } }
		/// <summary>
		/// Holds the raw posted value of lstUserRole, a comma-separated list of selected role ids,
		/// for btnDeactiveRole_Click.
		/// </summary>
		private string strUserRole;
		private string[] arInfo=new string[4];
		public static double strcompCode;
		// connection settings
		private string ConnectionString;
		
		/// <summary>
		/// Collects the HTML body of the mail to the deactivated user; a new page instance is built
		/// per request, so it starts empty each time.
		/// </summary>
		private string body="";
		protected System.Web.HttpCookie cookie;
		#endregion
		#region Event Handler
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without USERID in session the user goes to the login page; Response.Redirect(url)
			// ends the response, so the code below does not run.
			if(System.Web.HttpContext.Current.Session["USERID"]==null)
			{
				System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
			}
			else
			{
				// Assumes login stored a salt; if saltvalue is missing, ToString throws.
				string val1=Session["saltvalue"].ToString();

				CryptoSysAPI.Md5 objNative=CryptoSysAPI.Md5.Instance();
				objNative.Init();

				objNative.AddData(val1);
				string uservalue=objNative.HexDigest().ToUpper();

				cookie=Request.Cookies["testvalue"];
				// A missing cookie gives null, which never equals the computed hash, so the
				// session is abandoned.
				string testval=cookie == null ? null : cookie.Value;

				if(!uservalue.Equals(testval))
				{
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
				}
				else
				{
					// After a successful check a fresh salt goes into session and its hash into
					// the cookie, so the old cookie value no longer matches on the next request.
					GeneratingSaltlb.generatingsalt strtest = new GeneratingSaltlb.generatingsalt();
					string randomgen=strtest.returnrandomstring();
					Session["saltvalue"]=randomgen;

					CryptoSysAPI.Md5 objhex1=CryptoSysAPI.Md5.Instance();
					objhex1.Init();
					objhex1.AddData(randomgen);  
					string hexvalue=objhex1.HexDigest().ToUpper();

					// Store the hash of the new salt in a cookie
					cookie = new HttpCookie("testvalue");
					cookie.Value=hexvalue;

					Response.Cookies.Add(cookie);
				}
			}

			// The drop-down is bound only on first load; rebinding on postback would reset the
			// selection that the event handlers read.
			if (!this.Page.IsPostBack)
				DisplayData();

			// Runs on every load, postbacks included, before the event handlers; rebinding
			// replaces the list items, so the role handlers read the posted values from
			// Request.Form.
			FillUserRoles();
			// The button posts back only when the client script validuser() returns true.
			btnDeactiveRole.Attributes.Add("OnClick","return validuser();");
			this.btnDeActiveUser.Attributes.Add("OnClick","return validuser();");
			
		}
		#endregion
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load handler is attached before
		/// the Load event fires.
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
			this.dlSelectUser.SelectedIndexChanged += new System.EventHandler(this.dlSelectUser_SelectedIndexChanged);
			this.lstUserRole.SelectedIndexChanged += new System.EventHandler(this.lstUserRole_SelectedIndexChanged);
			this.btnDeActiveUser.Click += new System.EventHandler(this.btnDeActiveUser_Click);
			this.btnDeactiveRole.Click += new System.EventHandler(this.btnDeactiveRole_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region Private Methods

		/// <summary>
		/// Binds the drop-down to active users whose company matches Session SCRIPID by scrip code
		/// or NSE symbol; unlike DisplayData, it does not filter on UserType.
		/// </summary>
		private void btnLook_Click(object sender, System.EventArgs e)
		{
			lbldisplayMsg.Text="";
			if(dlSelectUser.SelectedIndex <= 0)
			{
				lblSelectedUser.Text = "";
				txtUserName.Text = "";
				txtUserEmailId.Text = "";
			}
			
			try
			{
				string selquery = "";
				selquery = "select USER_ID,LOGIN_ID,EMAIL_ID from ZALVITRO_USER_MASTER where IS_ACTIVE=1 and SCRIP_ID in (Select Scrip_id from zalvitro_Company_master where Zalvitro_Scrip_code = @scripid or Nse_Symbol = @scripid)";

				byte[] connectionBytes=Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
				ConnectionString=System.Text.Encoding.ASCII.GetString(connectionBytes);
				SqlConnection myConnection=new SqlConnection(ConnectionString);
				SqlDataAdapter myCommand = new SqlDataAdapter(selquery, myConnection);
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@scripid", Convert.ToString(Session["SCRIPID"])));
				myConnection.Open();
				DataSet ds=new DataSet();
				myCommand.Fill(ds);
				dlSelectUser.DataSource = ds;
				dlSelectUser.DataTextField= "LOGIN_ID";
				dlSelectUser.DataValueField = "USER_ID";
				this.dlSelectUser.DataBind();
				myConnection.Close();

				// The placeholder "SelectUser" with value "0" is added only when users exist, so
				// index 0 means no real user is chosen.
				if(dlSelectUser.Items.Count != 0)
					dlSelectUser.Items.Insert(0,new ListItem("SelectUser","0"));
			}
			catch(Exception Ex)
			{
				Message.MessageBox.Show(Ex.Message);
			}
		}
		

		/// <summary>
		/// The lookups run even for the placeholder, using value "0"; the fields are cleared
		/// afterwards when the placeholder is the selection.
		/// </summary>
		private void dlSelectUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			DisplayItem();
			lblSelectedUser.Text = dlSelectUser.SelectedItem.Text;
			DisplayRole();
			lbldisplayMsg.Text="";
			if(dlSelectUser.SelectedItem.Text == "SelectUser")
			{
				lblSelectedUser.Text = "";
				txtUserName.Text = "";
				txtUserEmailId.Text = "";
			}
		}
		private void btnDeActiveUser_Click(object sender, System.EventArgs e)

		{	
			logUtility.IcerslogUtility objIcerslogUtility=new logUtility.IcerslogUtility(); 
			objIcerslogUtility.Activity(61);
			try		
			{
				// The index is compared as text; -1 means no item is selected, as happens when the
				// list is empty.
				if(dlSelectUser.SelectedIndex.ToString() == "-1")
					Message.MessageBox.Show("Please select user name.");
				else
				{
					string updquery = "";
					// A row is updated only when both the login id shown in lblSelectedUser and
					// the user id from the drop-down match it.
					updquery = "update ZALVITRO_USER_MASTER set IS_ACTIVE=0 where LOGIN_ID =@loginid AND USER_ID=@userid";

					byte[] connectionBytes=Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
					ConnectionString=System.Text.Encoding.ASCII.GetString(connectionBytes);
					SqlConnection myConnection=new SqlConnection(ConnectionString);
					SqlCommand myCommand = new SqlCommand(updquery,myConnection);
					myCommand.Parameters.Add(new SqlParameter("@loginid", lblSelectedUser.Text));
					myCommand.Parameters.Add(new SqlParameter("@userid", dlSelectUser.SelectedItem.Value));
					
					// The notice to the user is sent before the update; if Send throws, the catch
					// shows the error and the update never runs.
					System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
					System.Web.Mail.MailMessage otrmsg = new System.Web.Mail.MailMessage();
					otrmsg.From = "corpfilingadmin@mailhost.example";
					otrmsg.To = txtUserEmailId.Text;
					otrmsg.Subject = "CorpFiling Admin - Your account has been deactivated.";
					// The name comes from the posted txtUserName and is HTML-encoded because the
					// body is sent as HTML.
					body = body + "Dear " + HttpUtility.HtmlEncode(Request.Form["txtUserName"]).ToString() + ",<br>";
					body = body + "The following user has been deactivated by Company Administrator.<br>";
					body = body + "The user : " + HttpUtility.HtmlEncode(Request.Form["txtUserName"]).ToString() + "<br><br>";
					body = body + "This is for information and necessary action.<br><br>";
					body = body + "Regards,<br>";
					body = body + "CorpFiling Admin<br>";
					otrmsg.Body = body;
					otrmsg.BodyFormat = System.Web.Mail.MailFormat.Html;
					otrmsg.Priority = System.Web.Mail.MailPriority.High;
					System.Web.Mail.SmtpMail.Send(otrmsg);

					myConnection.Open();
					myCommand.ExecuteNonQuery();
					myConnection.Close();
					Message.MessageBox.Show("Selected User has been deactivated. ");
					// After the update, the administrator is notified, Checkval is cleared and the
					// drop-down is rebound; the IS_ACTIVE=1 filter drops the user just
					// deactivated.
					SendMailCorp();
					lbldisplayMsg.Visible=true;
					Checkval=false;
					DisplayData();
				}
			}
			catch(Exception Ex)
			{
				Message.MessageBox.Show(Ex.Message);
			}
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../home/index.aspx");
		}

		private void btnDeactiveRole_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility objIcerslogUtility=new logUtility.IcerslogUtility(); 
			objIcerslogUtility.Activity(57);
			Filterlb.filter objFilter =new Filterlb.filter();
			// Checkval is false when DisplayRole found no active role rows for the selected user,
			// or after a user deactivation; then only the message is shown and nothing is updated.
			if(Checkval==false)
			{
				lbldisplayMsg.Text="User role de-activated successfully.";
				lbldisplayMsg.Visible=true;
			}
			else
			{
				// A multi-select post joins the selected values with commas, so "1,3" splits into
				// "1" and "3", and one update runs per role id.
				strUserRole = Convert.ToString(Request.Form["lstUserRole"]);
				char[] arSplitter=new  char[]{','};
				string[] str = new string[4];
				str=strUserRole.Split(arSplitter);

				for(int i=0;i<str.Length;i++)
				{
					// Each role has its own try, so a value that fails double.Parse, such as
					// "SelectAll", shows its error while the remaining roles are still processed.
					try
					{
						string updquery = "";
						updquery = "update ZALVITRO_USER_ROLE_DESCRIPTION set IsActive=0 where Domain_Role_ID="
							+double.Parse(str[i])+" and  USER_ID =@userid";
						byte[] connectionBytes=Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
						ConnectionString=System.Text.Encoding.ASCII.GetString(connectionBytes);
						SqlConnection myConnection=new SqlConnection(ConnectionString);
						SqlCommand myCommand = new SqlCommand(updquery,myConnection);
						myCommand.Parameters.Add(new SqlParameter("@userid", objFilter.getfilter(dlSelectUser.SelectedItem.Value).ToString()));
						myConnection.Open();
						myCommand.ExecuteNonQuery();
						myConnection.Close();
						Message.MessageBox.Show("User Role Deactivated successfully.");
					}
					catch(Exception Ex)
					{
						Message.MessageBox.Show(Ex.Message);
					}
				}
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Binds every role from the role master, showing ROLE and using ROLE_ID as the value, then
		/// adds the "SelectAll" entry through SelectUser.
		/// </summary>
		public void FillUserRoles()
		{
			try
			{
				string selquery = "";
				selquery = "select ROLE_ID,ROLE from zalvitro_admin_role_master";

				byte[] connectionBytes=Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
				ConnectionString=System.Text.Encoding.ASCII.GetString(connectionBytes);
				SqlConnection myConnection=new SqlConnection(ConnectionString);
				SqlDataAdapter myCommand = new SqlDataAdapter(selquery, myConnection);
				myConnection.Open();
				DataSet ds=new DataSet();
				myCommand.Fill(ds);
				lstUserRole.DataSource = ds;
				lstUserRole.DataTextField= "ROLE";
				lstUserRole.DataValueField = "ROLE_ID";
				this.lstUserRole.DataBind();
				myConnection.Close();
				SelectUser();
			}
			catch(Exception Ex)
			{
				Message.MessageBox.Show(Ex.Message);
			}
		}

		public void SelectUser()
		{
			// The "SelectAll" entry is inserted at index 0 only when at least one role was bound.
			if(lstUserRole.Items.Count!=0)
				lstUserRole.Items.Insert(0,new ListItem("SelectAll","SelectAll"));
		}
		/// <summary>
		/// Fills the name and email boxes from the first row for the selected user id; if no active
		/// row is found, the boxes keep their current text.
		/// </summary>
		public void DisplayItem()
		{
			
			Filterlb.filter objFilter =new Filterlb.filter();
			string selcmd="";
			selcmd = "select Name,EMAIL_ID from ZALVITRO_USER_MASTER where IS_ACTIVE=1 and USER_ID=@userid" ;

			byte[] connectionBytes=Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString=System.Text.Encoding.ASCII.GetString(connectionBytes);
			SqlConnection myConnection = new SqlConnection(ConnectionString);
			SqlCommand myCommand = new SqlCommand(selcmd, myConnection);
			myCommand.Parameters.Add(new SqlParameter("@userid", objFilter.getfilter(dlSelectUser.SelectedItem.Value).ToString()));
			myConnection.Open();
			SqlDataReader myReader = myCommand.ExecuteReader(); 
			if(myReader.Read()==true)
			{
				txtUserName.Text=myReader[0].ToString();
				txtUserEmailId.Text = myReader[1].ToString();
			}
			myConnection.Close();
		}
		
		/// <summary>
		/// Marks every list item whose value equals an active Domain_Role_ID of the selected user;
		/// for example, a row holding 3 selects the item with value "3".
		/// </summary>
		public void DisplayRole()
		{
			Filterlb.filter objFilter =new Filterlb.filter();
	
			// Reset first, so a user with no active role rows leaves Checkval false.
			Checkval=false;
			decimal i;
			string selcmd="";
		   selcmd = "select Domain_Role_ID from ZALVITRO_USER_ROLE_DESCRIPTION where IsActive=1 and  User_ID=@userid";


			byte[] connectionBytes=Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString=System.Text.Encoding.ASCII.GetString(connectionBytes);
			SqlConnection myConnection = new SqlConnection(ConnectionString);
			SqlCommand myCommand = new SqlCommand(selcmd, myConnection);
			myCommand.Parameters.Add(new SqlParameter("@userid", objFilter.getfilter(dlSelectUser.SelectedItem.Value).ToString()));
			myConnection.Open();
			SqlDataReader myReader = myCommand.ExecuteReader(); 
			while(myReader.Read()==true)
			{
				// The column is read through a decimal cast, which throws if the database returns
				// another type.
				i=(decimal)myReader["Domain_Role_ID"];
				foreach(ListItem li in lstUserRole.Items)
				{
					if(li.Value==i.ToString())
						li.Selected = true;
					// Checkval becomes true once any active role row is read, whether or not an
					// item matched it.
					Checkval=true;
				}
			}
			myConnection.Close();

		}
		
		/// <summary>
		/// Clears the selected-user fields, then binds active users of the session's company whose
		/// UserType is not 1, with the "SelectUser" placeholder first.
		/// </summary>
		public void DisplayData()
		{
			if(dlSelectUser.SelectedIndex <= 0)
			{
				lblSelectedUser.Text = "";
				txtUserName.Text = "";
				txtUserEmailId.Text = "";
			}
			lblSelectedUser.Text = "";
			txtUserName.Text = "";
			txtUserEmailId.Text = "";
			
			
			try
			{
				string selquery = "";
				selquery = "select USER_ID,LOGIN_ID,EMAIL_ID from ZALVITRO_USER_MASTER where IS_ACTIVE=1 and UserType <>1 and SCRIP_ID in (Select Scrip_id from Zalvitro_Company_Master where Zalvitro_Scrip_Code = @scripid or Nse_Symbol = @scripid)";

				byte[] connectionBytes=Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
				ConnectionString=System.Text.Encoding.ASCII.GetString(connectionBytes);
				SqlConnection myConnection=new SqlConnection(ConnectionString);
				SqlDataAdapter myCommand = new SqlDataAdapter(selquery, myConnection);
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@scripid", Convert.ToString(Session["SCRIPID"])));
				myConnection.Open();
				DataSet ds=new DataSet();
				myCommand.Fill(ds);
				dlSelectUser.DataSource = ds;
				dlSelectUser.DataTextField= "LOGIN_ID";
				dlSelectUser.DataValueField = "USER_ID";
				this.dlSelectUser.DataBind();
				myConnection.Close();

				if(dlSelectUser.Items.Count != 0)
					dlSelectUser.Items.Insert(0,new ListItem("SelectUser","0"));
			}
			catch(Exception Ex)
			{
				Message.MessageBox.Show(Ex.Message);
			}
		}
		// Sends the deactivation notice to the company administrator
		public void SendMailCorp()
		{
			// The type and login id in this notice come from the signed-in user's session values,
			// and the user name from the posted text box; USERTYPE "1" maps to Maker and any other
			// value to Checker.
			string strUserType = "";
			if(Session["USERTYPE"].ToString()=="1")
				strUserType="Maker";
			else
				strUserType="Checker";

			string emailto = Session["CorpEmail"].ToString();
			string emailsubject = "CorpFiling Admin - User has been deactivated";
			string emailbody = "";
			emailbody = emailbody + "Dear " + Session["USERNAME"].ToString() + " ,<br>";
			emailbody = emailbody + "The following user has been deactivated and the user has been intimated regarding the same by EMail.<br>";
			emailbody = emailbody + "The details are as follows: <br><br>";
			emailbody = emailbody + "User Name : " + HttpUtility.HtmlEncode(Request.Form["txtUserName"]).ToString() + "<br>";
			emailbody = emailbody + "Login ID : " + Session["USRLOGINID"].ToString()  + "<br>";
			emailbody = emailbody + "User Type : " + strUserType.ToString()  + "<br>";
			emailbody = emailbody + "Date : " + DateTime.Now + "<br><br>";
			emailbody = emailbody + " Regards,<br>";
			emailbody = emailbody + "CorpFiling Admin<br>";
			int result;
			// SendMail reports failure only through its return value, so a failed send here raises
			// no error.
			result = SendMail(emailto, emailsubject, emailbody);
		}

		// Used for sending mails
		public int SendMail(string to, string subject, string body)
		{
			// Returns 1 when Send completes and 0 on any exception, including a missing SMTP
			// server setting.
			try
			{
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
				System.Web.Mail.MailMessage msg = new System.Web.Mail.MailMessage();
				msg.From = "corpfilingadmin@mailhost.example";
				msg.To =to;
				msg.Subject = subject;
				msg.Body = body;
				msg.Priority = System.Web.Mail.MailPriority.High;
				msg.BodyFormat = System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(msg);
				return 1;
			}
			catch
			{
				return 0;
			}		
		}


		#endregion

		private void lstUserRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string str="";
			// With a multi-select post, the value equals "SelectAll" only when that entry alone is
			// selected; then every item in the list is selected.
			str = Convert.ToString(Request.Form["lstUserRole"]);
			if(str=="SelectAll")
			{
				foreach(ListItem li in lstUserRole.Items)
				{
					if(str=="SelectAll")
						li.Selected=true;
					else
						li.Selected=false;
				}
			}
			// A single posted value of "1" or "2" selects the item at that index; setting
			// SelectedIndex clears all other selections.
			if(str=="1")
				lstUserRole.SelectedIndex=1;

			if(str=="2")
				lstUserRole.SelectedIndex=2;
			
			

		}
	}
}
