/*
 * Shows one insider trading filing to an administrator and lets them approve or reject it.
 * Page_Load checks a rotating session token and reads the form headings. It then calls
 * verifyINsiderTrading to load the form's records and filed values, and lays them out as a grid.
 * Approving marks the filing verified, mails the company's active users, writes the filing as an
 * XML file, moves it to an approved folder and records its name. Rejecting marks the filing
 * rejected and mails the same users with the comment. Page fields carry the connection, counts,
 * names and loaded details from Page_Load into the click handlers, so Page_Load must run first on
 * each request.
 */
using System;
using System.ComponentModel;
using System.Data;
using logUtility;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Configuration;
using System.IO;
using Message;
using CryptoSysAPI;
using GeneratingSaltlb;
using System.Text;
namespace EvroTra.approveFilings
{
	/// <summary>
	/// Summary description for InsiderTrading.
	/// </summary>
	public class InsiderTrading : System.Web.UI.Page
	{
		#region variables
		protected System.Web.UI.WebControls.Button cmdApprove;
		protected System.Web.UI.WebControls.Button cmdReject;
		protected System.Web.UI.WebControls.TextBox txtComment;
		protected System.Web.UI.WebControls.Label lbl_formName;
		protected System.Web.UI.WebControls.Label lbl_formHeadline;
		protected System.Web.UI.WebControls.Label lbl_formRegulations;
		protected System.Web.UI.WebControls.Label lbl_SEBIAct;
		/// <summary>
		/// Shared by every method here. Each step opens it and most close it in a finally block, so
		/// it is closed between steps.
		/// </summary>
		SqlConnection Conn;
		System.Data.DataSet dsIT = new DataSet();
		string strQuery="";
		string Connection="";
		string strType="";
		/// <summary>
		/// Filing ID from the FILING_ID query string. Convert.ToInt32 gives 0 when the parameter is
		/// absent.
		/// </summary>
		int intITID = 0;
		long scripID = 0;
		/// <summary>
		/// Set by cmdApprove_Click and read by createXMLFile to build the file name.
		/// </summary>
		long scrip_ID =0;
		SqlCommand scmdIT;
		SqlDataReader drIT;
		long formID = 0;
		/// <summary>
		/// Number of data rows, meaning filed values divided by records per form. Page_Load sets it
		/// and CreateXML reuses it.
		/// </summary>
		long noOfRows = 0;
		HttpCookie cookie;
		SqlTransaction trans;
		string scripName="";
		string formName="";
		/// <summary>
		/// Set by createXMLFile and then used by cmdApprove_Click to move the file and store its
		/// name.
		/// </summary>
		public String strFileName;
		public String dtDate,dtFileDate;
		bool boolIsLiveServer=false; 
		/// <summary>
		/// RecordIDcount holds the number of filed values and RecordIDcount1 the number of records,
		/// or columns, in the form. verifyINsiderTrading sets both.
		/// </summary>
		long RecordIDcount = 0;
		long RecordIDcount1 = 0;
		/// <summary>
		/// Loaded details of the current filing. CreateXML reads its records, values and upload
		/// date.
		/// </summary>
		FormDetailsITF formDetITF = new FormDetailsITF();
		protected System.Web.UI.WebControls.Label lblmessage;
		protected System.Web.UI.WebControls.DataGrid dgIT;
		#endregion
		/// <summary>
		/// Runs on every request, postbacks included, before the button handlers, so the fields
		/// those handlers need are filled here each time.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a USERID in the session, the user is sent to the login page.
			if(HttpContext.Current.Session["USERID"] == null)
			{			
				HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
				
			}
			else
			{
                // The testvalue cookie must equal the upper-case hex MD5 of the session's current
                // salt. A mismatch ends the session and redirects to login.
                string checkvalue = Session["saltvalue"].ToString();
                CryptoSysAPI.Md5 md5 = CryptoSysAPI.Md5.Instance();
                md5.Init();                           // initialise the MD5 operation    
                md5.AddData(checkvalue);    // add data to be hashed
                string md5hashvalue = md5.HexDigest().ToUpper();
                cookie = Request.Cookies["testvalue"];
                String testvalue = cookie == null ? null : cookie.Value;
                if (!md5hashvalue.Equals(testvalue))
                {
                    Session.Abandon();
                    HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
                }
                else
                {
                    // On a match, a fresh random salt replaces the old one and its hash is sent as
                    // the new cookie value. The previous cookie value therefore no longer matches
                    // on the next request.
                    generatingsalt v = new generatingsalt();
                    string newsaltvalue = v.returnrandomstring();
                    Session["saltvalue"] = newsaltvalue;
                    CryptoSysAPI.Md5 md5New = CryptoSysAPI.Md5.Instance();
                    md5New.Init();                           // initialise the MD5 operation    
                    md5New.AddData(newsaltvalue);    // add data to be hashed
                    String md5hashvalue2 = md5New.HexDigest().ToUpper();
                    cookie = new HttpCookie("testvalue");
                    cookie.Value = md5hashvalue2;
                    Response.Cookies.Add(cookie);
                }
			}
			//connecting to sql connection
			byte[] b = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			// The connection string comes Base64-encoded from the app settings, and the decoded
			// bytes are read as ASCII text.
			Connection = System.Text.Encoding.ASCII.GetString(b);
			Conn = new SqlConnection(Connection);
			try
			{
				Conn.Open();
				
				intITID = Convert.ToInt32(Request.QueryString["FILING_ID"]);
				
				// The form master row is found through the filing's form_id. If several rows came
				// back, the last one's values would remain on the labels.
				strQuery = "select Form_Name,Form_Headline,Form_Regulations,SEBI_Act,Form_ID from ITF_FORM_MASTER where Form_ID IN (select form_id from ITF_FILING_MASTER "+
					" where filing_id ="+intITID+")";
				scmdIT = new SqlCommand(strQuery,Conn);
				drIT = scmdIT.ExecuteReader();
				while(drIT.Read())
				{
					if(!drIT.IsDBNull(0))
						lbl_formName.Text=drIT.GetString(0);

					if(!drIT.IsDBNull(1))
						lbl_formHeadline.Text = drIT.GetString(1);

					if(!drIT.IsDBNull(2))
						lbl_formRegulations.Text= drIT.GetString(2);

					if(!drIT.IsDBNull(3))
						lbl_SEBIAct.Text=drIT.GetString(3);

					if(!drIT.IsDBNull(4))
						formID = (long)drIT.GetSqlDecimal(4);
				}
				// The reader is closed before verifyINsiderTrading runs more commands on the same
				// connection, which by default allows only one open reader at a time.
				drIT.Close();

				// verifyINsiderTrading also sets RecordIDcount and RecordIDcount1, and it closes
				// Conn in its finally block, which is why Conn is opened again next.
				formDetITF=verifyINsiderTrading(intITID);

				Conn.Open();
				DataTable dgTable = new DataTable("InsiderTrading");
				String computedValue="";
				// Adds one column per form record, named after the record, in record_id order. Two
				// records with the same name would make Columns.Add throw, and the catch would
				// report it.
				for(int i=0;i<RecordIDcount1;i++) 
				{  
					DataColumn dgColumn = new DataColumn(formDetITF.recDet[i].recordName);
					dgTable.Columns.Add(dgColumn);
				}
				// The first grid row is a header holding each record's rank in bold rather than a
				// filed value.
				DataRow drHeader = dgTable.NewRow();
				for(int i=0;i<RecordIDcount1;i++) 
				{ 
					drHeader[i] = "<b>"+formDetITF.recDet[i].recordRank+"</b>";
				}
				dgTable.Rows.Add(drHeader);
				noOfRows = 0;
				// Values are laid out row by row. With 4 records and 12 values, noOfRows is 3 and
				// k walks values 0 to 11, four per row. Integer division drops leftover values, so
				// 13 values still give 3 rows.
				noOfRows = RecordIDcount/RecordIDcount1;
				int k=0;
				for(int i=0;i<noOfRows;i++)
				{
                    DataRow drFormDet = dgTable.NewRow();
					for(int i1 = 0; i1< RecordIDcount1 ; i1++)
					{
                        // valueDet is ordered by Entity_ID then Record_ID, so each run of
                        // RecordIDcount1 values fills one entity's row in column order.
                        drFormDet[i1] = formDetITF.valueDet[k].value;
						k++;
					}

					
					dgTable.Rows.Add(drFormDet);

				}

				dgIT.DataSource=dgTable;
			    dgIT.DataBind();
			}
			catch(Exception ex)
			{
				// Errors, including a failed query, are passed with their stack trace to
				// MessageBox.Show, and the page still renders.
				MessageBox.Show(ex.Message+ex.StackTrace);
			}
			finally
			{
				Conn.Close();
			}
		}


		/// <summary>
		/// Loads the form's records and the filed values for one filing into a new FormDetailsITF,
		/// setting RecordIDcount1 and RecordIDcount on the page as it goes. errorCode is 111 when
		/// the form has no records, 110 when nothing was filed and 112 when a query fails. It uses
		/// the already open Conn and closes it before returning.
		/// </summary>
		public FormDetailsITF verifyINsiderTrading(int intfilingID)
		{
		
			FormDetailsITF formDetITF= new FormDetailsITF();
			string strRec = "";
			
			// Local formID, separate from the page field set in Page_Load.
			long formID = 0;
			try
			{
				//Get Form ID

				strQuery = "select form_id,Uploaded_Date from ITF_FILING_MASTER "+
						" where filing_id ="+intfilingID;
				scmdIT= new SqlCommand(strQuery,Conn);
			
				drIT=scmdIT.ExecuteReader();
				// Only the first matching filing row is read. If none matches, formID stays 0 and
				// the later queries use form 0.
				if(drIT.Read())
				{
					if(!drIT.IsDBNull(0))
						formID = (long)drIT.GetSqlDecimal(0);
					if(!drIT.IsDBNull(1))
						formDetITF.uploadeddate=drIT["Uploaded_Date"].ToString();

				}
				drIT.Close();

				//Get Record Count from Record_form_master
			
				String strRecCount="";
				strRecCount = "Select count(Record_ID) from ITF_RECORD_FORM_MASTER where Form_ID="+formID+"";
				scmdIT=new SqlCommand(strRecCount,Conn);
				drIT=scmdIT.ExecuteReader();
				if(drIT.Read())
				{
					if(!drIT.IsDBNull(0))
						RecordIDcount1 = drIT.GetInt32(0);
				}
				drIT.Close();
          

				if(RecordIDcount1>0)
				{
				
					// The array holds RecordIDcount1 entries, filled in record_id order so they
					// line up with the grid's column order.
					formDetITF.recDet = new RecordDetailsITF[RecordIDcount1];
					String strrecDet="";
					strrecDet = "select a.record_id,b.record_name,b.record_rank,b.record_description,b.isactive "+
						"from ITF_RECORD_FORM_MASTER as a inner join ITF_RECORD_MASTER as b "+
						"on a.record_id=b.record_id and a.form_id="+formID+" order by a.record_id";
					scmdIT = new SqlCommand(strrecDet,Conn);
					drIT= scmdIT.ExecuteReader();
					int i=0;
					while(drIT.Read())
					{
						formDetITF.recDet[i]= new RecordDetailsITF();
						if(!drIT.IsDBNull(0))
							formDetITF.recDet[i].recordID = (long)drIT.GetSqlDecimal(0);
						if(!drIT.IsDBNull(1))
							formDetITF.recDet[i].recordName = drIT.GetString(1);
						if(!drIT.IsDBNull(2))
							formDetITF.recDet[i].recordRank = (long)drIT.GetSqlDecimal(2);
						if(!drIT.IsDBNull(3))
							formDetITF.recDet[i].recordDescription = drIT.GetString(3);
						i=i+1;
					}
					drIT.Close();
					// get the count of values filed
					
					strRec="select count(Record_ID)"+
						"from ITF_"+formID+"_value where filing_ID="+intfilingID+"";
					// Filed values live in a table per form, named from formID. For example, form
					// 7 reads ITF_7_value.
					scmdIT = new SqlCommand(strRec,Conn);
					drIT = scmdIT.ExecuteReader();
					if(drIT.Read())
					{
						if(!drIT.IsDBNull(0))
							RecordIDcount = drIT.GetInt32(0);
					}
					drIT.Close();
					//Get values of each record
					if(RecordIDcount>0)
					{
						// Values are kept in Entity_ID then Record_ID order, which Page_Load and
						// CreateXML rely on to cut them into rows of RecordIDcount1.
						formDetITF.valueDet = new ValuesDetailsITF[RecordIDcount];
						String strValue="";
						strValue = "select Record_ID,value,Entity_ID "+
							"from ITF_"+formID+"_value where filing_ID="+intfilingID+" order by Entity_ID, Record_ID";
						scmdIT = new SqlCommand(strValue,Conn);
						drIT = scmdIT.ExecuteReader();
						int j=0;
						while(drIT.Read())
						{
							formDetITF.valueDet[j]= new ValuesDetailsITF();
							if(!drIT.IsDBNull(0))
								formDetITF.valueDet[j].recordID = (long)drIT.GetSqlDecimal(0);
							if(!drIT.IsDBNull(1))
								formDetITF.valueDet[j].value = drIT.GetString(1);
							if(!drIT.IsDBNull(2))
								formDetITF.valueDet[j].entityID = (long)drIT.GetSqlDecimal(2);
							j=j+1;
						}
						drIT.Close();
					}
					else
					{
						// With no filed values, a single empty entry is allocated so valueDet is
						// not null, and errorCode 110 marks the case.
						formDetITF.valueDet = new ValuesDetailsITF[1];
						formDetITF.valueDet[0] = new ValuesDetailsITF();
						formDetITF.errorCode = 110;
						formDetITF.errorDescription = "No Form Value Found";	
					}
				}
				else
				{
					formDetITF.errorCode = 111;
					formDetITF.errorDescription = "No Form Records Found";
				}
			}
			
			
			catch(Exception e)
			{
				formDetITF.errorCode = 112;
				MessageBox.Show(e.Message+e.StackTrace);
			}
			finally
			{
				// Closing here means any caller that needs Conn afterwards must open it again.
				Conn.Close();
			}
			return formDetITF;
		}
		#region Web Form Designer generated code
		/// <summary>
		/// Wires the button and Load handlers before the base class raises Init.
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
			cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
			cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Marks the filing verified, then reads the form name, company code and company name
		/// inside one transaction. It mails the company's active users and commits, then writes the
		/// XML file, moves it to the approved folder and records its file name. Conn is closed when
		/// this runs because Page_Load closed it.
		/// </summary>
		private void cmdApprove_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility p = new logUtility.IcerslogUtility();
			// Passes 80 to Activity, while cmdReject_Click passes 81.
			p.Activity(80);
			strType = "approved";
			intITID = Convert.ToInt32(Request.QueryString["FILING_ID"]);

			String strInsiderComp="update ITF_FILING_MASTER set IsVerified = 1 where FILING_ID="+intITID;
			try
			{
				Conn.Open();
				trans=Conn.BeginTransaction();

				scmdIT= new SqlCommand(strInsiderComp,Conn);
				scmdIT.Transaction=trans;
				scmdIT.ExecuteNonQuery();
			

				strQuery = "select form_id from ITF_FILING_MASTER "+
					" where filing_id ="+intITID;
				scmdIT= new SqlCommand(strQuery,Conn);
				scmdIT.Transaction=trans;
				drIT=scmdIT.ExecuteReader();
				if(drIT.Read())
				{
					if(!drIT.IsDBNull(0))
						formID = (long)drIT.GetSqlDecimal(0);
				}
				drIT.Close();
				

				strQuery = "select form_name from ITF_FORM_MASTER "+
					" where form_id ="+formID;
				scmdIT= new SqlCommand(strQuery,Conn);
				scmdIT.Transaction=trans;
				drIT=scmdIT.ExecuteReader();
				if(drIT.Read())
				{
					if(!drIT.IsDBNull(0))
						formName = drIT.GetString(0);
					
				}
				drIT.Close();

			

				// The company code comes from the filing user's row in the user master. If none is
				// found, scrip_ID keeps its field value, 0 on a fresh page instance.
				strQuery = "select scrip_id from zalvitro_user_master"+
					" where user_id in (select user_id from ITF_FILING_MASTER "+
					" where FILING_ID ="+intITID+")";
				scmdIT= new SqlCommand(strQuery,Conn);
				scmdIT.Transaction=trans;
				drIT=scmdIT.ExecuteReader();
				if(drIT.Read())
				{
					scrip_ID=(long)drIT.GetSqlDecimal(0);
					
				}
				drIT.Close();
				
				strQuery = "select scrip_name from zalvitro_company_master "+
					" where scrip_id = "+scrip_ID;
				scmdIT= new SqlCommand(strQuery,Conn);
				scmdIT.Transaction=trans;
				drIT=scmdIT.ExecuteReader();
				if(drIT.Read())
				{
					scripName = drIT.GetString(0);
				}
				drIT.Close();
				
				// Mails go out before Commit, so they are already sent even if the commit later
				// fails.
				sendMailToMakerAndChecker(1,scrip_ID);
				cmdApprove.Enabled=false;
				cmdReject.Enabled=false;
				// The transaction is committed before the XML is built, so the filing stays
				// verified even if writing or moving the file fails.
				trans.Commit();
				Conn.Close();

				//Create XML

				CreateXML(intITID,scrip_ID);

				lblmessage.Text="";

				// Reached only once the file has been written. A write error skips this and the
				// steps below and lands in the catch.
				Message.MessageBox.Show("Insider Trading "+formName+" Has Been Approved." + "File Created Successfully");

				//Move The XML File
				String OldFile="c:\\\\XMLFiles\\"+strFileName;
				// createXMLFile wrote the file under c:\XMLFiles. Here it moves into the
				// ApprovedFiles subfolder, replacing any file of the same name.
				String NewFile="c:\\\\XMLFiles\\ApprovedFiles\\"+strFileName;
				moveXML(OldFile,NewFile);
				Conn.Open();
				// Records the final file name on the filing with a separate command outside the
				// earlier transaction.
				String strStatus="update ITF_FILING_MASTER set XML_FILE_NAME = '"+strFileName+"'  where Filing_ID="+intITID+"";
				SqlCommand cmdStatus= new SqlCommand(strStatus,Conn);
				cmdStatus.ExecuteNonQuery();
				cmdStatus.Dispose();
				Conn.Close();				

			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message+ex.StackTrace);
			}
			finally
			{
				Conn.Close();
			}
		}

		/// <summary>
		/// Marks the filing rejected and looks up the company code, form name and company name in
		/// one transaction. It disables both buttons and mails the company's active users with the
		/// rejection reason before committing. Any error rolls the transaction back, and no XML
		/// file is written.
		/// </summary>
		private void cmdReject_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility p = new logUtility.IcerslogUtility();
			p.Activity(81);
			strType = "rejected";
			intITID = Convert.ToInt32(Request.QueryString["FILING_ID"]);
			// This local scrip_ID hides the page field, so the value found here reaches only
			// sendMailToMakerAndChecker.
			long scrip_ID =0;
			String strInsiderComp="update ITF_FILING_MASTER set IsRejected= 1 where FILING_ID="+intITID;
			try
			{
				Conn.Open();
				trans=Conn.BeginTransaction();
				scmdIT= new SqlCommand(strInsiderComp,Conn);
				scmdIT.Transaction=trans;
				scmdIT.ExecuteNonQuery();

				strQuery = "select scrip_id from zalvitro_user_master"+
					" where user_id in (select user_id from ITF_FILING_MASTER "+
					" where FILING_ID ="+intITID+")";
				scmdIT= new SqlCommand(strQuery,Conn);
				scmdIT.Transaction=trans;
				drIT=scmdIT.ExecuteReader();
				if(drIT.Read())
				{
					scrip_ID=(long)drIT.GetSqlDecimal(0);
					
				}
				drIT.Close();
			
			
			

				strQuery = "select form_id from ITF_FILING_MASTER "+
					" where filing_id ="+intITID;
				scmdIT= new SqlCommand(strQuery,Conn);
				scmdIT.Transaction=trans;
				drIT=scmdIT.ExecuteReader();
				if(drIT.Read())
				{
					if(!drIT.IsDBNull(0))
						formID = (long)drIT.GetSqlDecimal(0);
				}
				drIT.Close();
				
			

				strQuery = "select form_name from ITF_FORM_MASTER "+
					" where form_id ="+formID;
				scmdIT= new SqlCommand(strQuery,Conn);
				scmdIT.Transaction=trans;
				drIT=scmdIT.ExecuteReader();
				if(drIT.Read())
				{
					if(!drIT.IsDBNull(0))
						formName = drIT.GetString(0);					
				}
				drIT.Close();
				strQuery = "select scrip_name from zalvitro_company_master "+
					" where scrip_id = "+scrip_ID;
				scmdIT= new SqlCommand(strQuery,Conn);
				scmdIT.Transaction=trans;
				drIT=scmdIT.ExecuteReader();
				if(drIT.Read())
				{
					scripName = drIT.GetString(0);
				}
				drIT.Close();
				cmdApprove.Enabled=false;
				cmdReject.Enabled=false;
				// Mails and the message are sent before Commit, so a later rollback does not
				// recall them.
				sendMailToMakerAndChecker(0,scrip_ID);
				Message.MessageBox.Show("Insider Trading  "+formName+" Has Been Rejected.");
				trans.Commit();

			}

			catch(Exception ex)
			{
				// trans is null only if an error came before BeginTransaction returned.
				if(trans != null) trans.Rollback();

				MessageBox.Show(ex.Message+ex.StackTrace);
			}
			finally
			{
				Conn.Close();
			}
		}

		/// <summary>
		/// Builds an HTML notice naming the form, the action held in strType and the company. It
		/// sends the notice to the e-mail address held in the session.
		/// </summary>
		public void SendMailAdmin()
		{
			
			String strEmail = Session["zalvitroEmailID"].ToString();
			String strSubject ="CorpFiling Admin - Approve Filing.";
			String strMessageBody="";

			strMessageBody = strMessageBody + "Dear Admin ," + "<br>";
			strMessageBody = strMessageBody + "Following "+"Insider Trading "
				+ formName+"  has been "+ strType.ToString()+"  for display on Exchange site."+"<br>";
			strMessageBody = strMessageBody + "The details are as follows."+"<br><br>";	
			strMessageBody = strMessageBody + "Company Name : "+ scripName+"<br>";
			strMessageBody = strMessageBody + "Date : "+System.DateTime.Now +"<br><br>";
			strMessageBody = strMessageBody + " Regards" +"<br>";
			strMessageBody = strMessageBody + " Admin" +"<br>";

			int intMessageSent = SendMail(strEmail, strSubject, strMessageBody );

		}

		/// <summary>
		/// Sends one high-priority HTML mail through the SMTP server named in the app settings.
		/// Returns 1 on success; on failure it writes the stack trace to the response and returns
		/// 0.
		/// </summary>
		public int SendMail(string to, string subject, string body) 
		{
			try
			{
				System.Web.Mail.MailMessage objMailMessage = new System.Web.Mail.MailMessage();
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
				objMailMessage.From = "feedbackcdp@mail.example";
				objMailMessage.To = to;
				objMailMessage.Subject = subject;
				objMailMessage.Body = body;
				objMailMessage.Priority = System.Web.Mail.MailPriority.High;
				objMailMessage.BodyFormat = System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(objMailMessage);
				return 1;

			}
			catch (Exception e) 
			{
				Response.Write("Exception Occured while sending mails : " + e.StackTrace);
				return 0;
			}
		}

		/// <summary>
		/// Mails every active user of the company with the given code. intStatus 1 sends the
		/// verification text and any other value sends the rejection text. It opens its own
		/// connection from the decoded connection string, separate from Conn and outside its
		/// transaction.
		/// </summary>
		public void sendMailToMakerAndChecker(int intStatus,long scrip_ID)
		{

			string query="SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE IS_ACTIVE=1 AND SCRIP_ID="+scrip_ID;

			SqlConnection aConn = new SqlConnection(Connection);
			SqlCommand scmd=new SqlCommand(query, aConn);

			aConn.Open();

			SqlDataReader dr=scmd.ExecuteReader();

			while(dr.Read())
			{
				string strUserName=dr["NAME"].ToString();
				string strEmailID=dr["EMAIL_ID"].ToString();
				int status=intStatus;
				sendMail(strUserName,strEmailID,status);
			}
			dr.Close();
			aConn.Close();
		}

		/// <summary>
		/// Builds the subject and HTML body for one user. formName must already be set by the
		/// calling handler.
		/// </summary>
		public void sendMail(string strUserName, string strEmailID, int intStatus)
		{
			string strMailMessage="";

			string strUName=strUserName;

			string strTo=strEmailID;

			string strSub="";
			if(intStatus==1)
			{
				strMailMessage="Dear " + strUName + ",<br><br>";
				strMailMessage = strMailMessage + "The Insider Trading " + formName +" filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange Site <br>";
				strMailMessage = strMailMessage + "Regards<br>";
				strMailMessage = strMailMessage + "Admin<br><br>";

				strSub = "CorpFiling Admin - Verification of Insider Trading "+formName +" ";
			}
			else
			{
				strMailMessage="Dear " + strUName + ",<br><br>";
				strMailMessage = strMailMessage + "The Insider Trading "+ formName +" filed by you has been rejected by Exchange Administrator. <br>Please refile the same.<br>";
				// The rejection reason is the comment text with single quotes doubled. For
				// example, don't becomes don''t in the mail.
				strMailMessage = strMailMessage + "Reason for rejection :" + txtComment.Text.Replace("'","''") +"<br>";
				strMailMessage = strMailMessage + "Regards<br>";
				strMailMessage = strMailMessage + "Admin<br><br>";

				strSub = "CorpFiling Admin - Rejection of Insider Trading "+ formName +" ";
			}
			try
			{
				System.Web.Mail.MailMessage objMail= new System.Web.Mail.MailMessage();

				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];

				objMail.From = "feedbackcdp@mail.example";

				objMail.To = strTo;

				objMail.Subject = strSub;

				objMail.Body = strMailMessage;

				objMail.Priority = System.Web.Mail.MailPriority.High;

				objMail.BodyFormat = System.Web.Mail.MailFormat.Html;

				System.Web.Mail.SmtpMail.Send(objMail);

			}

			catch(Exception eSend)
			{
				// A failed send writes only the message to the response, so the loop in
				// sendMailToMakerAndChecker goes on to the next user.
				Response.Write(eSend.Message);
			}
		}

		//Function to create XML File
		public void CreateXML(int intItID,long scripid)
		{
			// Builds the XML text for the approved filing from formDetITF, scripName and formName,
			// then hands it to createXMLFile. noOfRows and RecordIDcount1 come from Page_Load on
			// the same request.
			String xmlInsider;

			DateTime now = System.DateTime.Now;

			// Each date part under 10 gets a leading zero so the fields keep fixed widths. For
			// example, hour 9 becomes 09.
			int intDay =  now.Day;
			int intMonth =  now.Month;
			int intYear =  now.Year;
			int intHour = now.Hour;
			int intMinute = now.Minute;
			int intSeconds = now.Second;

			String strDay =  now.Day.ToString();
			if(intDay<=9)
			{
				strDay = "0"+strDay;
			}
			String strMonth =  now.Month.ToString();
			if(intMonth<=9)
			{
				strMonth = "0"+strMonth;
			}
			String strYear =  now.Year.ToString();

			String strHour = now.Hour.ToString();
			if(intHour<=9)
			{
				strHour = "0"+strHour;
			}
			String strMinute = now.Minute.ToString();
			if(intMinute<=9)
			{
				strMinute = "0"+strMinute;
			}
			String strSeconds = now.Second.ToString();
			if(intSeconds<=9)
			{
				strSeconds = "0"+strSeconds;
			}
			//FileName
			dtDate = strDay +"-"+ strMonth +"-"+ strYear +" "+ strHour +":"+ strMinute +":"+ strSeconds;
			// dtFileDate is ddMMyyHHmm, with the last two year digits taken by Substring(2,2). Two
			// approvals for one company within the same minute give the same file name.
			dtFileDate = strDay + strMonth + strYear.Substring(2,2) + strHour + strMinute;
			//Creating XML
			xmlInsider="";
			xmlInsider = xmlInsider + "<?xml version='1.0' encoding='utf-8' ?> ";
			xmlInsider = xmlInsider + "<InsiderTrading>";
			xmlInsider = xmlInsider + "<Identifiers>";
			// Company and form names go in CDATA sections, so characters such as & and < need no
			// escaping.
			xmlInsider = xmlInsider + " <ScripCode>" + scripid + "</ScripCode>";

			xmlInsider = xmlInsider + " <CompanyName> ";
			xmlInsider = xmlInsider + "<![CDATA[" + scripName + "]]>";
			xmlInsider = xmlInsider + "</CompanyName> ";
			xmlInsider = xmlInsider + "<FormName>";
			xmlInsider = xmlInsider + "<![CDATA[" + formName + "]]>";
			xmlInsider = xmlInsider + "</FormName>";

			// FilingDateTime is the Uploaded_Date text as produced by ToString under the current
			// culture.
			xmlInsider = xmlInsider +  "<FilingDateTime>"+ formDetITF.uploadeddate + "</FilingDateTime>";
			xmlInsider = xmlInsider +  "<FileStatus>N</FileStatus>";
			
			xmlInsider = xmlInsider + " </Identifiers>";
			xmlInsider = xmlInsider + " <Particulars> ";

			int j=0;
			int k=0;
			// Each Particular holds one row. k restarts at 0 to walk the record names, while j
			// runs on through all values, so 3 records and 6 values give two Particulars of three
			// elements each.
			for(int i=0;i<noOfRows;i++)
			{
				xmlInsider = xmlInsider + " <Particular> ";
				k=0;
				for(int i1 = 0; i1< RecordIDcount1 ; i1++)
				{
					// Element names come from record names via xmlReplace, and the value itself
					// goes in CDATA.
					xmlInsider = xmlInsider + " <" + xmlReplace(formDetITF.recDet[k].recordName.Trim()) + ">" ;
					xmlInsider = xmlInsider + "<![CDATA[" + formDetITF.valueDet[j].value + "]]>" ;
					xmlInsider = xmlInsider + " </" + xmlReplace(formDetITF.recDet[k].recordName.Trim()) + ">" ;
					k=k+1;j=j+1;
				}

				xmlInsider = xmlInsider + " </Particular> ";
			}

			xmlInsider = xmlInsider + " </Particulars> ";
			xmlInsider = xmlInsider + "</InsiderTrading>";
			createXMLFile(xmlInsider);
		}
		/// <summary>
		/// Turns a record name into an element name. It title-cases the name, spells out &amp; and
		/// %, and drops dots, commas, spaces, slashes and brackets. For example, No. of shares (%)
		/// becomes NoOfSharesPercent, and any other character passes through unchanged.
		/// </summary>
		public string xmlReplace(string myStr) 
		{ 
			//convert record name to an element name
			myStr = myStr.Trim();
			myStr = ConvertToTitleCase(myStr);
			myStr = myStr.Replace(".","");
			myStr = myStr.Replace("&","and");
			myStr = myStr.Replace("%","Percent");
			myStr = myStr.Replace(",","");
			myStr = myStr.Replace(" ","");
			myStr = myStr.Replace("/","");
			myStr = myStr.Replace("(","");
			myStr = myStr.Replace(")","");
			return myStr;
		}
		/// <summary>
		/// Uses the current thread's culture. ToTitleCase capitalises the first letter of each word
		/// and leaves all-capital words as they are.
		/// </summary>
		private string ConvertToTitleCase(string strString)
		{
			//Convert char to titlecase
			CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
			TextInfo strTextInfoforTitleCase = cultureInfo.TextInfo;
			return strTextInfoforTitleCase.ToTitleCase(strString);
		}

		/// <summary>
		/// Chooses the file name from the scrip_ID field and dtFileDate and writes xmlString under
		/// c:\XMLFiles. A code below 500000 gets 400000 added and sets boolIsLiveServer false; for
		/// example, 1234 gives IT_401234_ plus the stamp. Other codes are used as they are and set
		/// boolIsLiveServer true.
		/// </summary>
		public void createXMLFile(String xmlString)
		{

			if(scrip_ID<500000)
			{
				strFileName = "IT_" + (scrip_ID+400000) + "_" + dtFileDate + ".xml" ;
				boolIsLiveServer=false;
			}
			else
			{
				strFileName = "IT_" + scrip_ID + "_" + dtFileDate + ".xml" ;
				boolIsLiveServer=true;
			}
			try
			{
				String fileName = "";
				fileName = "IT_" + scrip_ID + "_" + dtFileDate + ".xml";	
				StreamWriter xmlWrite = new StreamWriter( "c:\\XMLFiles\\"+ strFileName);
				xmlWrite.WriteLine(xmlString);
				xmlWrite.Close();
			}
			catch(Exception)
			{
				throw; // cmdApprove_Click shows the error and neither moves nor records a file
			}
		}
		/// <summary>
		/// Moves path to path2. A missing source is first created empty, and an existing target is
		/// deleted so Move does not throw. Errors are written to the response rather than thrown,
		/// so cmdApprove_Click still records the file name.
		/// </summary>
		public void moveXML(String path,String path2)
		{
			try
			{
				if (!System.IO.File.Exists(path))
				{
					// Create a file to write to.
					using (System.IO.File.Create(path))
					{}
				}
				if (System.IO.File.Exists(path2)) System.IO.File.Delete(path2);
				System.IO.File.Move(path, path2);

			}
			catch(Exception e)
			{
				Response.Write(e.Message);
			}
		}
	}


	/// <summary>
	/// Plain data holder whose constructor sets strings to empty and numbers and flags to zero or
	/// false.
	/// </summary>
	public class Company_Details_SAST
	{
		public String companyID;
		public String companyName;
		public Boolean isListed;
		public Boolean isNew;
		public int errorCode;
		public String errorDescription;

		public Company_Details_SAST()
		{
			companyID="";
			companyName="";
			isListed=false;
			isNew=false;
			errorCode=0;
			errorDescription="";
		}
	}
	public class Form_List_SAST
	{
		public string formName;
		public long formID;	
		public int errorCode;
		public String errorDescription;
		
		public Form_List_SAST()
		{
			formName="";
			formID=0;
			errorCode=0;
			errorDescription="";
		}
	}
	public class Exchange_List_SAST
	{
		public string exchangeName;
		public string exchangeID;	
		public int errorCode;
		public String errorDescription;
		
		public Exchange_List_SAST()
		{
			exchangeName="";
			exchangeID="";     
			errorCode=0;
			errorDescription="";
		}
	}
	/* class to store form details*/
	public class Form_Details_SAST
	{
		public String formName;
		public long formID;
		public String formHeadline;
		public String formNotes;
		public String formPlace;
		public String dateOfReporting;
		public String formDate;
		public String personName;
		public long entyListCount;
		public long errorCode;
		public String errorDescription;

		
		public Company_Details_SAST compDetails;
		public Exchange_List_SAST exchangeSAST;
		public Entity_Details_SAST[] entityDetails;
		
		/// <summary>
		/// Gives entityDetails one default entry, so index 0 can be read without a null check.
		/// </summary>
		public Form_Details_SAST()
		{
			formName="";
			formID=0;
			formHeadline="";
			formNotes="";
			formPlace="";
			formDate="";
			personName="";
            dateOfReporting="";
			entyListCount=0;
			errorCode=0;
			errorDescription="";
			entityDetails = new Entity_Details_SAST[1];
			entityDetails[0]= new Entity_Details_SAST();
		}
		/// <summary>
		/// Sizes entityDetails to entyListCount but leaves its elements null. The entyListCount
		/// field, hidden by the parameter, stays 0.
		/// </summary>
		public Form_Details_SAST(long entyListCount)
		{
			formName="";
			formID=0;
			formHeadline="";
			formNotes="";
			formPlace="";
			formDate="";
			personName="";
			dateOfReporting="";
			errorCode=0;
			errorDescription="";
			entityDetails = new Entity_Details_SAST[entyListCount];
		}
		
	}
	/* class to store subentity details*/
	public class Sub_Entity_Details_SAST
	{
		public long entityID;
		public String entityName;
		public String entityType;
		public String entityValueType;
		public long entityRank;
		public long entityUnder;
		public Boolean isHeading;
		public Boolean isManadatory;
		public Boolean isActive;
		public String errorDescription;
		public long errorCode;

		public Sub_Entity_Details_SAST()
		{
			entityID=0;
			entityName="";
			entityType="";
			entityValueType="";
			entityRank=0;
			entityUnder=0;
			isHeading=false;
			isManadatory=false;
			isActive=false;
			errorDescription="";
			errorCode=0;
		}
		
	}

	/* class to store entity details*/
	public class Entity_Details_SAST
	{
		public long entityID;
		public String entityName;
		public String entityType;
		public String entityValueType;
		public long entityRank;
		public long entityUnder;
		public Boolean isHeading;
		public Boolean isManadatory;
		public Boolean isActive;
		public Boolean isNull;
		public String errorDescription;
		public long errorCode;
		public long subEntyCnt;
		public long recCnt;
		public long cValTWOSECnt;
		public long cValTWSECnt;


		public SimpleValue_SAST simpleVal;
		public ComplexValueTWSE_SAST[] cValTWSE;
		public ComplexValueTWOSE_SAST[] cValTWOSE;
		public Sub_Entity_Details_SAST[] subEntyDet;
		public Record_Details_SAST[] recDet;

		/// <summary>
		/// Each array starts with one default element, so index 0 is usable on a default-built
		/// entity. simpleVal stays null.
		/// </summary>
		public Entity_Details_SAST()
		{
			entityID=0;
			entityName="";
			entityType="";
			entityValueType="";
			entityRank=0;
			entityUnder=0;
			isHeading=false;
			isManadatory=false;
			isActive=false;
			isNull=false;
			errorDescription="";
			errorCode=0;
			subEntyCnt=0;
			recCnt=0;
			cValTWOSECnt=0;
			cValTWSECnt=0;
			cValTWSE = new ComplexValueTWSE_SAST[1];
			cValTWSE[0]=new ComplexValueTWSE_SAST();
			cValTWOSE = new ComplexValueTWOSE_SAST[1];
			cValTWOSE[0]=new ComplexValueTWOSE_SAST();
			subEntyDet = new Sub_Entity_Details_SAST[1];
			subEntyDet[0]=new Sub_Entity_Details_SAST();
			recDet = new Record_Details_SAST[1];
			recDet[0] =new Record_Details_SAST();
		}
		public Entity_Details_SAST(long recCnt)
		{

		}
		/// <summary>
		/// Only the three arrays are allocated, with null elements. The count fields keep 0 because
		/// the parameters hide them, and cValTWOSE and simpleVal stay null.
		/// </summary>
		public Entity_Details_SAST(long subEntyCnt,long recCnt, long cValTWSECnt)
		{
			subEntyDet = new Sub_Entity_Details_SAST[subEntyCnt];
			cValTWSE = new ComplexValueTWSE_SAST[cValTWSECnt];
			recDet = new Record_Details_SAST[recCnt];
		}
		/// <summary>
		/// Allocates only cValTWOSE and recDet. Their elements, the other arrays and simpleVal
		/// remain null.
		/// </summary>
		public Entity_Details_SAST(long recCnt, long cValTWOSECnt)
		{
			cValTWOSE = new ComplexValueTWOSE_SAST[cValTWOSECnt];
			recDet = new Record_Details_SAST[recCnt];
		}

	}

}
