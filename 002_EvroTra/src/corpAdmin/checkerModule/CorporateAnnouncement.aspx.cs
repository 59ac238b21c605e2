/*
 * Checker page for one pending corporate announcement. On first load it shows the company, the
 * announcement type and dates, and the agenda items; the Approve and Reject buttons record the
 * decision. Every request first checks that the "testvalue" cookie holds the upper-case MD5 hex of
 * the session salt, then replaces the salt and reissues the cookie. Approve sets Is_Verified, then
 * CreateXML reads the now-verified row, writes an announcement XML file, moves it into
 * ApprovedFiles, and stores the file name on the row. Both Approve and Reject mail every active
 * user of the company.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using logUtility;
using System.Configuration;
using Message;
using System.Text;

namespace corpAdmin.checkerModule
{
	public class CorporateAnnouncement : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Button cmdApprove;
		protected System.Web.UI.WebControls.Button cmdReject;
		protected System.Web.UI.WebControls.TextBox txtComment;
		protected System.Web.UI.WebControls.Label lblcompname;
		protected System.Web.UI.WebControls.Label lblannouncemettype;
		protected System.Web.UI.WebControls.Label lbldateofannouncement;
		protected System.Web.UI.WebControls.Label lblmeetingtype;
		protected System.Web.UI.WebControls.Label lbldateofmeeting;
		protected System.Web.UI.WebControls.DataGrid dgriddetailsdis;
		protected System.Web.UI.WebControls.Label Label5;
		/// <summary>
		/// One connection shared by the page's methods. Page_Load creates it, the loaders and
		/// button handlers open and close it around their commands, and CreateXML replaces it with
		/// a new one.
		/// </summary>
		private SqlConnection Conn;
		/// <summary>
		/// These two are filled from the query string only on first load; on postbacks they are
		/// back to zero, so the button handlers read idForAppRej and icompcode instead.
		/// </summary>
		private int iAnnouncementID;
		private int iCompanyCode;
		// The announcement and company shown are kept in this page's view state for its postbacks.
		public int idForAppRej { get { return Convert.ToInt32(ViewState["idForAppRej"]); } set { ViewState["idForAppRej"] = value; } }
		protected System.Web.UI.WebControls.Label lblmsg;
		public int icompcode { get { return Convert.ToInt32(ViewState["icompcode"]); } set { ViewState["icompcode"] = value; } }
		/// <summary>
		/// CreateXML sets dtFileDate before calling createXMLFile. createXMLFile sets strFileName,
		/// which CreateXML then uses for the move and cmdApprove_Click saves to XML_FILE_NAME.
		/// </summary>
		public string dtFileDate;
		public string strFileName;
		/// <summary>
		/// Appears in the body built by SendMailAdmin.
		/// </summary>
		public string strType="";
		public SqlDataReader sdr1;
		protected string ConnectionString = "";
		protected HttpCookie cookie ;
		private string strCompanyName = "";
		/// <summary>
		/// createXMLFile sets this from the company code range: false below 500000, true otherwise.
		/// </summary>
		private bool boolIsLiveServer = false;
   
		private void Page_Load(object sender, System.EventArgs e)
		{
            // A request with no logged-in user is sent back to the login page.
            if (System.Web.HttpContext.Current.Session["USERID"] == null)
            {
                System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
            }
            else
            {

                // The cookie must equal the upper-case MD5 hex digest of the salt held in session.
                // A missing cookie gives null, which never equals the digest.
                string sessionSalt = Session["saltvalue"].ToString();
                CryptoSysAPI.Md5 MD5hash = CryptoSysAPI.Md5.Instance();
                MD5hash.Init();
                MD5hash.AddData(sessionSalt);
                string result = MD5hash.HexDigest().ToUpper();
                cookie = Request.Cookies["testvalue"];
                string cookieV = cookie == null ? null : cookie.Value;
                if (!(result.Equals(cookieV)))
                {
                    // On a mismatch the session is dropped before the redirect, so the old salt
                    // cannot be matched again.
                    Session.Abandon();
                    System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
                }
                else
                {
                    // On a match a new random salt replaces the old one and its digest becomes the
                    // new cookie value, so the next request must carry this value rather than the
                    // one just checked.
                    GeneratingSaltlb.generatingsalt objgeneratingsalt = new GeneratingSaltlb.generatingsalt();
                    string saltvalue = objgeneratingsalt.returnrandomstring();
                    Session["saltvalue"] = saltvalue;
                    CryptoSysAPI.Md5 MD5hash1 = CryptoSysAPI.Md5.Instance();
                    MD5hash1.Init();
                    MD5hash1.AddData(saltvalue);
                    string result1 = MD5hash1.HexDigest().ToUpper();
                    cookie = new HttpCookie("testvalue");
                    cookie.Value = result1;
                    Response.Cookies.Add(cookie);
                }
            }

            // The configured connection string is stored Base64-encoded and is decoded as ASCII
            // before use; CreateXML repeats the same decoding.
            byte[] b = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.ASCIIEncoding.ASCII.GetString(b);

			Conn= new SqlConnection(ConnectionString);

			// Only the first request reads the query string and fills the labels and grid;
			// postbacks keep them through view state.
			if(!IsPostBack)
			{	

				if(Request.QueryString["aid"]!=null)
				{
					iAnnouncementID =Convert.ToInt32(Request.QueryString["aid"]);
					idForAppRej =iAnnouncementID;
				}

				if(Request.QueryString["cName"]!=null)
				{
					strCompanyName = Request.QueryString["cName"].ToString();
					lblcompname.Text = HttpUtility.HtmlEncode(strCompanyName);
				}

				if(Request.QueryString["cCode"]!=null)
				{
					iCompanyCode = Convert.ToInt32(Request.QueryString["cCode"]);
					icompcode =iCompanyCode;
				}


				// If aid or cCode is missing, both loaders run with an id of zero.
				showDataDeatails(iAnnouncementID,iCompanyCode);
				showMeetingDis(iAnnouncementID);
			}

			// Clears any message shown by the previous request.
			lblmsg.Text="";
		}

		/// <summary>
		/// Fills the announcement type and date labels from the row, which must still have
		/// Is_Verified=0. Dates come formatted by SQL Server CONVERT style 107, which gives a month
		/// abbreviation, day and four-digit year. For types 2 and 3, a second query joins
		/// ZALVITRO_BOARDMEETING_MASTER to fill the meeting type and meeting date labels.
		/// </summary>
		public void showMeetingDis(int iAnnouncementID)
		{
			string strQuery3 ="SELECT a.Announcement_ID , a.Announcement_Type_ID , CONVERT(varchar , a.Date_Of_Announcements   , 107)  As  Date_Of_Announcements , "+
							 " a.Date_Of_Meeting , a.Board_Meeting_Type_ID , b.Description  FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , "+
							 " ZALVITRO_ANNOUNCEMENT_TYPE_MASTER As b   WHERE Is_Verified=0 AND a.Announcement_Type_ID=b.Announcement_Type_ID  AND Announcement_ID=" + iAnnouncementID;

			Conn.Open();
			SqlDataReader sdr3,sdr4;
			SqlCommand scmd = new SqlCommand(strQuery3,Conn);
			sdr3=scmd.ExecuteReader();
			
			if(sdr3.Read())
			{
				if(sdr3["Description"].ToString()!=null)
				{lblannouncemettype.Text=sdr3["Description"].ToString();}
				else {lblannouncemettype.Text="";}

				if(sdr3["Date_Of_Announcements"].ToString()!=null)
				{lbldateofannouncement.Text=sdr3["Date_Of_Announcements"].ToString();}
				else {lbldateofannouncement.Text="";}
			}

			try
			{
			// The first reader must be closed before the second command runs, because the same
			// connection allows only one open reader at a time.
			if( sdr3["Announcement_Type_ID"].ToString()=="2" || sdr3["Announcement_Type_ID"].ToString()=="3" )
			{
				sdr3.Close();
				scmd.Dispose();

				string strQuery2 = " SELECT a.Announcement_ID , a.Announcement_Type_ID , CONVERT( varchar , a.Date_Of_Announcements   , 107)  As  Date_Of_Announcements ,  "+
					               " CONVERT( varchar , a.Date_Of_Meeting   , 107) As Date_Of_Meeting , a.Board_Meeting_Type_ID , b.Description  FROM "+
								   " ZALVITRO_CORP_ANNOUNCEMENTS As a , ZALVITRO_BOARDMEETING_MASTER As b  WHERE Is_Verified=0 AND "+
								   " a.Board_Meeting_Type_ID=b.Board_Meeting_Type_ID  AND Announcement_ID=" + iAnnouncementID;

				SqlCommand scmd2 = new SqlCommand(strQuery2,Conn);
				sdr4=scmd2.ExecuteReader();
				if(sdr4.Read())
				{
					if(sdr4["Description"].ToString()!=null)
					{lblmeetingtype.Text=sdr4["Description"].ToString();}
					else {lblmeetingtype.Text="";}

					if(sdr4["Date_Of_Meeting"].ToString()!=null)
					{lbldateofmeeting.Text=sdr4["Date_Of_Meeting"].ToString();}
					else {lbldateofmeeting.Text="";}
				}
				sdr4.Close();
				scmd2.Dispose();
			}
			else
			{
				sdr3.Close();
				scmd.Dispose();
			}
			Conn.Dispose();
			}
			catch (Exception ee)  
			{
				Response.Write(ee.StackTrace);  
			}
			finally
			{
				// The finally block closes the connection on every path through the method.
				Conn.Close();
			}
		}

		/// <summary>
		/// Binds one announcement's agenda items to the grid, ordered by Agenda_Rank. The agenda
		/// table is chosen per company, so company code 12345 reads ZALVITRO_12345_CA.
		/// SqlDataAdapter.Fill opens and closes the closed connection by itself.
		/// </summary>
		public void showDataDeatails(int iAnnouncementID,int iCompanyCode)
		{

			string strQuery ="select A.Agenda_ID,A.Description,B.Agenda_Rank," +
				"B.Agenda_Description,B.Agenda_Headline from ZALVITRO_AGENDA_MASTER " +
				" A,ZALVITRO_" + iCompanyCode + "_CA  B where A.Agenda_ID=B.Agenda_ID and" +
				" B.Announcement_ID='" +iAnnouncementID + "' order by B.Agenda_Rank";
			
			SqlDataAdapter mycommand = new SqlDataAdapter(strQuery, Conn);
			DataSet ds = new DataSet();
			mycommand.Fill(ds);

			dgriddetailsdis.DataSource=ds;
			dgriddetailsdis.DataBind();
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
			this.cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
			this.cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgriddetailsdis_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid needs its new page index set before it is rebound.
			dgriddetailsdis.CurrentPageIndex = e.NewPageIndex;
			this.showDataDeatails(iAnnouncementID,iCompanyCode);
		}

		/// <summary>
		/// Order matters here. The Is_Verified update must run first, because CreateXML only
		/// selects rows where Is_Verified=1. The XML_FILE_NAME update must run last, because
		/// strFileName is only set inside CreateXML through createXMLFile. Any exception in the
		/// sequence stops the remaining steps and writes a stack trace to the response.
		/// </summary>
		private void cmdApprove_Click(object sender, System.EventArgs e)
		{
			IcerslogUtility objIcersLog = new IcerslogUtility();
			objIcersLog.Activity(68);

			strType = "approved"; // important for sending mails to both maker and checker

			string strQuery = "update ZALVITRO_CORP_ANNOUNCEMENTS set Is_Verified = 1 where Announcement_ID=" + idForAppRej;

			try
			{
				Conn.Open();
				SqlCommand scmd = new SqlCommand(strQuery,Conn);
				scmd.ExecuteNonQuery();
				scmd.Dispose();
				Conn.Close();

				MessageBox.Show("Corporate announcement has been approved successfully");

				cmdApprove.Enabled =false;  // To Prevent Multiple Clicks on Approve Button.
				cmdReject.Enabled  =false;

				this.CreateXML(idForAppRej , icompcode); // idForAppRej holds the announcement id that Page_Load kept in view state

				// Whenever approving or rejecting , inform BOTH maker and checker
				this.sendMailToMakerAndChecker(1); // parameter has to be 1 since its approving

				Conn.Open();
				string sqlString2 = "update ZALVITRO_CORP_ANNOUNCEMENTS set XML_FILE_NAME = @XmlFileName  where Announcement_ID="+idForAppRej;
				SqlCommand scmd2 = new SqlCommand(sqlString2,Conn);
				// The file name is passed as a parameter, not joined into the SQL text.
				scmd2.Parameters.AddWithValue("@XmlFileName", strFileName);
				scmd2.ExecuteNonQuery();
				scmd2.Dispose();
				Conn.Close();
			}
			catch(Exception ee)
			{
				Response.Write(ee.StackTrace);
			}	
		}

		/// <summary>
		/// Marks the announcement rejected and stores the checker's comment through a parameter.
		/// Unlike approval, no XML file is built or moved. The buttons are disabled only after the
		/// mails have been sent.
		/// </summary>
		private void cmdReject_Click(object sender, System.EventArgs e)
		{
			IcerslogUtility objIcersLog = new IcerslogUtility();
			objIcersLog.Activity(69);
			
			strType= "rejected";

			string strQuery = "update ZALVITRO_CORP_ANNOUNCEMENTS set Is_Rejected = 1 ,ZALVITRO_COMMENTS=@Comments  where Announcement_ID=" + idForAppRej ;
			
			Conn.Open();
			SqlCommand scmd = new SqlCommand(strQuery,Conn);
			scmd.Parameters.AddWithValue("@Comments", this.txtComment.Text);
			scmd.ExecuteNonQuery();
			scmd.Dispose();
			Conn.Close();

			MessageBox.Show("Corporate announcement has been rejected");

			// Whenever approving or rejecting , inform BOTH maker and checker
			this.sendMailToMakerAndChecker(0); // parameter has to be 0 since its rejecting

			cmdApprove.Enabled =false;	// To Prevent Multiple Clicks on Reject Button
			cmdReject.Enabled  =false;
		}

		/// <summary>
		/// Mails every active user whose SCRIP_ID equals the cCode query value, one sendMail call
		/// per row. intResultStatus 1 picks the approval text; any other value picks the rejection
		/// text. It opens its own connection, so it does not depend on whether Conn is open.
		/// sendMail catches its own send errors, so one failed address does not stop the loop.
		/// </summary>
		public void sendMailToMakerAndChecker(int intResultStatus)
		{
            string strQueryChecker = "SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE IS_ACTIVE=1 AND SCRIP_ID=@ScripID";

            SqlConnection Conn1=new SqlConnection(ConnectionString);
			SqlCommand scmd1=new SqlCommand(strQueryChecker , Conn1 );
			scmd1.Parameters.AddWithValue("@ScripID", Request.QueryString["cCode"]);
			Conn1.Open();

			SqlDataReader sdr1=scmd1.ExecuteReader();

			while(sdr1.Read())
			{
				string strUserName = sdr1["NAME"].ToString();
				string strEmailID = sdr1["EMAIL_ID"].ToString();
				this.sendMail(strUserName , strEmailID , intResultStatus); // whether user has been selected or rejected
			}
			sdr1.Close();
			Conn1.Close();
		}

		/// <summary>
		/// Mails the address held in Session["EMAILID"], with strType and the company name in an
		/// HTML body stamped with the current server time.
		/// </summary>
		public void SendMailAdmin()
		{      
			string to = Session["EMAILID"].ToString();
			string subject = "CorpFiling Admin - Approve Filing.";
			string body ="";
			body +="Dear Admin ,<br>";
			body +="Following corporate announcement has been " +strType.ToString()+"  for display on Exchange site.<br>";
			body +="The details are as follows.<br><br>";
			body +="Company Name : " + strCompanyName.ToString()+ "<br>";
			body +="Date : " + DateTime.Now + "<br><br>";
			body +=" Regards<br>";
			body +=" Admin<br>";

			int ret;

			ret = this.SendMail(to,subject,body);
		}

		/// <summary>
		/// Sends one high-priority HTML message through the SMTP server named by the SMTPSERVER
		/// setting. Returns 1 once the send call completes, or 0 after writing the exception's
		/// stack trace to the response.
		/// </summary>
		public int SendMail(string to,string subject,string body)
		{
			try
			{
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
				System.Web.Mail.MailMessage mail = new System.Web.Mail.MailMessage();
				mail.From="feedback@mailhost.example";
				mail.To=to;
				mail.Subject=subject; 
				mail.Body=body; //body param contains the alert msg.
				mail.Priority=System.Web.Mail.MailPriority.High;
				mail.BodyFormat=System.Web.Mail.MailFormat.Html;
						
				System.Web.Mail.SmtpMail.Send(mail);
				return 1;

			}
			catch(Exception ex)
			{
				Response.Write("Exception Occured while sending mails : " + ex.StackTrace );
				return 0;
			}

		}


		/// <summary>
		/// Builds either the approval or the rejection text for one user, then sends it with the
		/// same SMTP settings as SendMail.
		/// </summary>
		public void sendMail(string strUserName , string strEmailID , int intResultStatus)
		{
			string strName = strUserName;
			string to = strEmailID;
			string body;
			string subject;

			if (intResultStatus==1)
			{
				// announcement has been accepted
				body  = "Dear " + strName + ",<br><br>";
				body +="The announcement filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange Site <br>";
				body +="Regards<br>";
				body +="Admin<br><br>";
				subject = "CorpFiling Admin - Verification of announcement";
			}
			else
			{
				// announcement has been rejected
				body = "Dear " + strName + ",<br><br>";
				body +="The announcement filed by you has been rejected by Exchange Administrator. <br>Please refile the same. <br>";
				// The rejection reason is the txtComment text with every single quote doubled.
				body +="Reason for rejection :" + this.txtComment.Text.Replace("'","''") + "<br>";
				body +="Regards<br>";
				body +="Admin<br><br>";
				subject = "CorpFiling Admin - Rejection of announcement";
			}

			try
			{
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
				System.Web.Mail.MailMessage mail = new System.Web.Mail.MailMessage();
				mail.From="feedback@mailhost.example";
				mail.To=to;
				mail.Subject=subject; 
				mail.Body=body; //body param contains the alert msg.
				mail.Priority=System.Web.Mail.MailPriority.High;
				mail.BodyFormat=System.Web.Mail.MailFormat.Html;
						
				System.Web.Mail.SmtpMail.Send(mail);
			}
			catch(Exception e)
			{
				Response.Write(e.Message);
			}
		}

		/// <summary>
		/// Builds the announcement XML for an approved announcement, saves it through
		/// createXMLFile, and moves it into ApprovedFiles. The heading depends on
		/// Announcement_Type_ID. Type 1 gives "company announces" followed by the first agenda
		/// description. Type 2 gives "company announces meeting type on meeting date". Type 3 gives
		/// "company declares outcome of meeting type". Any other id leaves the heading empty. The
		/// parameterised lookups take the announcement id from the aid query value.
		/// </summary>
		public void CreateXML(int announcementid,int scripid)
		{
			// Build the dtFileDate to be the filename ie extract values from Day,Month,Year
			DateTime dt;
			
			dt = System.DateTime.Now;
			int day = dt.Day;
			int month = dt.Month;
			int year = dt.Year;
			int hour = dt.Hour;
			int min = dt.Minute;
			int sec = dt.Second;

			// Each part below 10 gets a leading zero so every part is two digits; for example, day
			// 5 becomes "05".
			string day1 = Convert.ToString(dt.Day);
			if(day <= 9)
				day1 = "0" + day1;

			string month1  = Convert.ToString(dt.Month);
			if(month <= 9)
				month1 = "0" + month1;

			string year1 = Convert.ToString(dt.Year);

			string hour1 = Convert.ToString(dt.Hour);
			if(hour <= 9)
				hour1 = "0" + hour1;

			string min1 = Convert.ToString(dt.Minute);
			if(min <= 9)
				min1 = "0" + min1;

			string sec1 = Convert.ToString(dt.Second);
			if(sec <= 9)
				sec1 = "0" + sec1;

			// sysTime reads dd-MM-yyyy HH:mm:ss and is written into the SystemDatetime element.
			string sysTime = day1 + "-" + month1 + "-" + year1 + " " + hour1 + ":" + min1 + ":" + sec1;
			
			// dtFileDate is ddMMyyHHmm, with the year cut to its last two digits, so it changes
			// only once per minute.
			this.dtFileDate = day1 + month1 + year1.Substring (2,2) + hour1 + min1;
			
			byte [] b = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.ASCIIEncoding.ASCII.GetString(b);
			
			Conn=new SqlConnection(ConnectionString);
			string getAnnoucementType ;
			
			getAnnoucementType = "SELECT a.Announcement_ID , a.Announcement_Type_ID , CONVERT(varchar , a.Date_Of_Announcements   , 107)  As  Date_Of_Announcements   , a.Date_Of_Meeting , a.Board_Meeting_Type_ID , b.Description  FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , ZALVITRO_ANNOUNCEMENT_TYPE_MASTER As b   WHERE Is_Verified=1 AND a.Announcement_Type_ID=b.Announcement_Type_ID  AND Announcement_ID=@AnnouncementID" ;
            Conn.Open();

			SqlCommand scmd = new SqlCommand (getAnnoucementType , Conn);
			scmd.Parameters.AddWithValue("@AnnouncementID", Request.QueryString["aid"]);
			sdr1 = scmd.ExecuteReader();

            // These defaults stay when a lookup finds no row, so the XML is still written, with
            // those elements empty.
            int announcementTypeId=0;
            string stDescription = "";
            string dateOfAnnouncements = "";
            string stCompany = "";
            string dateOfMeeting = "";
            string boardMeetingType = "";

            
			try
			{
				if(sdr1.Read())
				{
					  announcementTypeId = Convert.ToInt32(sdr1["Announcement_Type_ID"].ToString());
						
                    stDescription = sdr1["Description"].ToString();
                    dateOfAnnouncements = sdr1["Date_Of_Announcements"].ToString();
				}
			}
			catch (Exception ee) 
			{
				Response.Write(ee.StackTrace);
			}
			
			sdr1.Close();
			scmd.Dispose();
			
			// Type 1 has no board meeting, so only the company name is looked up, found through
			// the filing user's SCRIP_ID.
			if( announcementTypeId == 1)
			{
				string getCompanyName =  "SELECT a.USER_ID , b.SCRIP_NAME FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , ZALVITRO_COMPANY_MASTER b , ZALVITRO_USER_MASTER c   WHERE a.USER_ID=c.USER_ID AND  b.SCRIP_ID=c.SCRIP_ID AND a.Announcement_ID=@AnnouncementID" ;
				SqlCommand scmd2 = new SqlCommand(getCompanyName,Conn);
				scmd2.Parameters.AddWithValue("@AnnouncementID", Request.QueryString["aid"]);

				SqlDataReader sdr3 = scmd2.ExecuteReader();

				if(sdr3.Read()) 
				{
                    stCompany = sdr3["SCRIP_NAME"].ToString(); 
				}

				sdr3.Close();
				scmd2.Dispose();
			}
			// Types 2 and 3 get the meeting type, the meeting date (style 107) and the company
			// name from one joined query.
			if(announcementTypeId == 2 || announcementTypeId == 3)
			{
				string getTypeAndDate = "SELECT a.Announcement_ID , a.Announcement_Type_ID , CONVERT(varchar , a.Date_Of_Announcements   , 107)  As  Date_Of_Announcements , CONVERT(varchar , Date_Of_Meeting   , 107)  As Date_Of_Meeting ,  "+
                    "a.Board_Meeting_Type_ID , a.User_ID , b.Description  , c.SCRIP_ID , d.SCRIP_NAME FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , ZALVITRO_BOARDMEETING_MASTER As b , ZALVITRO_USER_MASTER As c , ZALVITRO_COMPANY_MASTER As d "+
                    "WHERE Is_Verified=1 AND a.Board_Meeting_Type_ID=b.Board_Meeting_Type_ID  AND a.USER_ID=c.USER_ID  AND c.SCRIP_ID=d.SCRIP_ID AND Announcement_ID=@AnnouncementID" ;
				SqlCommand scmd3 = new SqlCommand(getTypeAndDate,Conn);
				scmd3.Parameters.AddWithValue("@AnnouncementID", Request.QueryString["aid"]);

				SqlDataReader sdr2 = scmd3.ExecuteReader();
				
				if(sdr2.Read())
				{
                    boardMeetingType = sdr2["Description"].ToString();
                    dateOfMeeting = sdr2["Date_Of_Meeting"].ToString();
                    stCompany = sdr2["SCRIP_NAME"].ToString();

				}

				sdr2.Close();
				scmd3.Dispose();
			}

			string spnewid = "";
				
			int countRow=0;

			string strFirstCountQuery="";
			
				switch(announcementTypeId)
				{
					case 1:
						
						strFirstCountQuery = "select count(*) from ZALVITRO_CORP_ANNOUNCEMENTS where announcement_type_id=1" ;

						SqlCommand scmd2 = new SqlCommand(strFirstCountQuery , Conn );
						countRow = scmd2.ExecuteNonQuery();
						
						spnewid = stCompany + " announces " ;
						
						// In either branch, the lowest-ranked agenda item's description, if there
						// is one, is appended to the heading.
						if(countRow>1)
						{
							string addDescriptor = "select A.Description from ZALVITRO_AGENDA_MASTER " +
								" A, ZALVITRO_" + icompcode + "_CA  B where A.Agenda_ID=B.Agenda_ID and " +
								" B.Announcement_ID=@AnnouncementID" +
								" order by B.Agenda_Rank";

							SqlCommand firstSQLCommand = new SqlCommand(addDescriptor , Conn );
							firstSQLCommand.Parameters.AddWithValue("@AnnouncementID", Request.QueryString["aid"]);

							sdr1 = firstSQLCommand.ExecuteReader();
							if(sdr1.Read())
								spnewid += sdr1[0].ToString();

							sdr1.Close();
							firstSQLCommand.Dispose();

						}
						else
						{
							string headline = "select A.Description from ZALVITRO_AGENDA_MASTER " +
											  " A, ZALVITRO_" + icompcode + "_CA  B where A.Agenda_ID=B.Agenda_ID and " +
											  " B.Announcement_ID=@AnnouncementID" +
											  " order by B.Agenda_Rank";

							SqlCommand secondSQLCommand = new SqlCommand(headline , Conn );
							secondSQLCommand.Parameters.AddWithValue("@AnnouncementID", Request.QueryString["aid"]);

							sdr1 = secondSQLCommand.ExecuteReader();

							if(sdr1.Read()) 
								spnewid += sdr1[0].ToString();

							sdr1.Close();
							secondSQLCommand.Dispose();
						}
						
						scmd2.Dispose();
						
						break;

					case 2:

					spnewid = stCompany + " announces " + boardMeetingType + " on " + dateOfMeeting;

						break;

					case 3:
						spnewid = stCompany + " declares outcome of " + boardMeetingType;

						break;
				}

				string strXML="";
				strXML +="<?xml version='1.0' encoding='utf-8' ?> ";
				strXML +="<Announcements>";
				strXML +="<Identifiers>";
				
				// Codes below 500000 are written with 400000 added, the same rule createXMLFile
				// uses for the file name. For example, code 12345 is written as ScripCode 412345.
				// Codes of 500000 and above are written unchanged.
				if (scripid < 500000)
				{
					strXML += " <ScripCode>"+(scripid+400000)+"</ScripCode> ";
				}
				else
				{strXML += " <ScripCode>"+scripid+"</ScripCode> ";}

				strXML +=" <CompanyName> ";
                // CDATA lets company names, headings and agenda text carry characters such as & or
                // < without escaping.
                strXML = strXML + "<![CDATA[" + stCompany + "]]>";
				strXML +="</CompanyName> ";
				strXML = strXML + "<SystemDatetime>"+sysTime+"</SystemDatetime> ";
				strXML +=" </Identifiers>";
				strXML +=" <Headers>";
				strXML +="<Heading>";
				strXML = strXML + "<![CDATA[ " + spnewid + "]]> ";
				strXML +=" </Heading>";
				strXML = strXML + "<TypeOfAnnouncement> " + stDescription + "  </TypeOfAnnouncement> "; //to indicate type of annoucenment ie. board meetingetc etc
				strXML +=" <TypeOfMeeting> "+boardMeetingType+" </TypeOfMeeting>"; //to give AGM/EGM/Dividend/etc
				strXML +=" <DateOfMeeting> "+dateOfMeeting+" </DateOfMeeting>  </Headers>";

				// One Announcement element per agenda row, in Agenda_Rank order, each holding its
				// descriptor, headline and details.
				string secondSQL= "select A.Agenda_ID,A.Description,B.Agenda_Rank," +
					"B.Agenda_Description,B.Agenda_Headline from ZALVITRO_AGENDA_MASTER " +
					" A,ZALVITRO_" + icompcode + "_CA  B where A.Agenda_ID=B.Agenda_ID and" +
					" B.Announcement_ID='" +idForAppRej + "' order by B.Agenda_Rank";

				SqlCommand loopSQLCommand= new SqlCommand (secondSQL , Conn);

				SqlDataReader sdr4 = loopSQLCommand.ExecuteReader();

				while(sdr4.Read())
				{
					strXML +="<Announcement><Descriptor>";
					strXML = strXML + "<![CDATA[ "  + sdr4["Description"] + " ]]> ";
					strXML +="  </Descriptor><Headline>";
					strXML = strXML + "<![CDATA[ " + sdr4["Agenda_Headline"] + "]]> ";
					strXML +=" </Headline><Details>";
					strXML = strXML + "<![CDATA[ " + sdr4["Agenda_Description"] + " ]]> ";
					strXML +="</Details></Announcement>";
				}
				strXML +="</Announcements>";

				sdr4.Close();
				loopSQLCommand.Dispose();
				// The connection is closed before the file work, which does not use the database.
				Conn.Close();
				
				this.createXMLFile(strXML);

				// The file is moved from the XMLFiles folder into its ApprovedFiles subfolder
				// under the same name.
				string path = "c:\\\\XMLFiles\\" + strFileName;
				string path2 = "c:\\\\XMLFiles\\ApprovedFiles\\" + strFileName;
				
				moveXML(path,path2);
		}

		/// <summary>
		/// Moves the file at path to path2. An empty source file is created first if none exists.
		/// Any file already at path2 is deleted first, because File.Move will not overwrite. Any
		/// error is written to the page.
		/// </summary>
		public void moveXML(string path, string path2)
		{
			try
			{
				if(!File.Exists (path))
				{
					using(File.Create(path))
					{

					}
				}
				if (File.Exists(path2))
					File.Delete(path2);
				
				File.Move(path , path2);
			}
			catch(Exception ee)
			{
				Response.Write(ee.Message);
			}
		}

		
		/// <summary>
		/// Builds the file name from icompcode and dtFileDate, so CreateXML must set dtFileDate
		/// first. Codes below 500000 give "TAnn_" plus the code plus 400000; for example, 12345
		/// gives TAnn_412345_ followed by dtFileDate and ".xml". Other codes give "Ann_" plus the
		/// code unchanged. It then writes xmlString as a single line to c:\XMLFiles, where moveXML
		/// later picks it up.
		/// </summary>
		public void createXMLFile(string xmlString)
		{
			StreamWriter w;
			if (icompcode < 500000)
			{
				this.strFileName = "TAnn_"+ (icompcode+400000) +"_"+ dtFileDate +".xml";
				boolIsLiveServer = false;
			}
			else
			{
				this.strFileName = "Ann_"+icompcode+"_"+dtFileDate +".xml";
				boolIsLiveServer = true;
			}
			try
			{
				w = new StreamWriter("c:\\XMLFiles\\" + strFileName);
				w.WriteLine(xmlString); 
				w.Close();
				MessageBox.Show("Announcement Approved. File Created Successfully");
			}
			catch(Exception ee)
			{
				MessageBox.Show(ee.ToString());
			}
		}
	}
}
