/*
 * Shows an administrator one company factsheet filing and lets them approve or reject it. Each
 * request first checks the session and a cookie that must hold the upper-cased hex digest of the
 * session's salt, then rotates the salt. The first load calls download to read the filing's items
 * and directors into a Company_Factsheet and lays them out in a four-column DataTable for the
 * grid. Approving marks the filing verified, rebuilds the data through CreateXML and createXMLFile
 * into a file under c:\XMLFiles, mails the scrip's active users, uploads the file by FTP, moves it
 * to ApprovedFiles and stores its name. Rejecting marks the filing rejected and mails the users
 * with the reviewer's comment. The handlers share the Conn connection and the strFileName and
 * scripId fields, so the order of their calls matters.
 */
namespace EvroTra.approveList {
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.Mail;
	using System.Configuration;
	using System.Net.Sockets;
	using System.IO;
	using System.Text;
	using logUtility;
	using FtpLib;
	using Message;
	using GeneratingSaltlb;

	/// <summary>
	/// Request state lives in instance fields, and a fresh page instance serves each request.
	/// Values set on the first load, such as intFilingid, are therefore gone on postback, and the
	/// click handlers re-read them from the query string.
	/// </summary>
	public class CompanyFactsheet : System.Web.UI.Page {
		protected System.Web.UI.WebControls.Label errLabel;
		protected System.Web.HttpCookie cookie;

		/// <summary>
		/// Shared by download and both click handlers, each of which opens it and then closes or
		/// disposes it. CreateXML replaces it with a new connection, and cmdApprove_Click later
		/// reopens that one.
		/// </summary>
		private SqlConnection Conn;
		private SqlCommand cmd;
		/// <summary>
		/// Readers reused across the queries in download and the click handlers; each is closed
		/// before the next command executes on the same connection.
		/// </summary>
		private SqlDataReader rs;
		private SqlDataReader dr;
		/// <summary>
		/// Set to approved or rejected by the click handlers and read only by SendMailAdmin.
		/// </summary>
		string strQuery = "";
		string strType = "";
		string Connection = "";
		int intFilingid=0;
		/// <summary>
		/// Scrip of the filing; CreateXML sets it so that createXMLFile can name the output file
		/// after it.
		/// </summary>
		long scripId = 0;
		/// <summary>
		/// Set by createXMLFile and then used by cmdApprove_Click for the upload, the move to
		/// ApprovedFiles and the XML_FILE_NAME update.
		/// </summary>
		string strFileName = "";
		/// <summary>
		/// Chooses which FTP branch cmdApprove_Click takes; it starts as false from its
		/// initializer.
		/// </summary>
		bool boolIsLiveServer = false;

		protected System.Web.UI.WebControls.Button cmdApprove;
		protected System.Web.UI.WebControls.Button cmdReject;
		/// <summary>
		/// Holds the rows Page_Load builds for the grid, in four columns: serial number,
		/// description, details and other information.
		/// </summary>
		DataTable dtTable = new DataTable("CompanyFactsheet");
		protected System.Web.UI.WebControls.TextBox txtComment;
		protected System.Web.UI.WebControls.Label lblmsg;
		protected System.Web.UI.WebControls.DataGrid dgCompanyFactsheet;
		/// <summary>
		/// Timestamps set by CreateXML: dtDate goes into the XML and dtFileDate into the file name.
		/// </summary>
		public string dtDate;
		public string dtFileDate;

		private void Page_Load(object sender, System.EventArgs e) {

			// Without a USERID in session the user is sent to the login page; Redirect(url) ends
			// the response, so nothing below runs for that request.
			if (HttpContext.Current.Session["USERID"]==null)
				HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
			else
			{
				// The testvalue cookie must equal the upper-cased hex digest of the session's
				// salt; a mismatch or a missing cookie abandons the session and redirects.
				string val=Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 m = CryptoSysAPI.Md5.Instance();
				m.Init();
				m.AddData(val);
				string getEncrypt=m.HexDigest().ToUpper();
				cookie=Request.Cookies["testvalue"];
				string tempValue=cookie == null ? null : cookie.Value;

				if (!getEncrypt.Equals(tempValue))
				{
					Session.Abandon();
					HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
				}
					
				else
				{
					// On success a new random salt replaces the old one and the cookie is reissued
					// with its digest. The old cookie value stops matching after this request, so
					// the next request must carry the new cookie.
					generatingsalt ges=new generatingsalt();
					string newSalt=ges.returnrandomstring();
					Session["saltvalue"]=newSalt;
					CryptoSysAPI.Md5 m1 = CryptoSysAPI.Md5.Instance();
					m1.Init();
					m1.AddData(newSalt);
					string encrypt1=m1.HexDigest().ToUpper();
					cookie=new HttpCookie("testvalue");
					cookie.Value=encrypt1;
					Response.Cookies.Add(cookie);
				
				}

			}
			// The ConnectionString app setting is stored Base64 encoded and is decoded as ASCII
			// text before use.
			byte[] base64DecodedBytes = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);    
			this.Connection = System.Text.Encoding.ASCII.GetString(base64DecodedBytes);
			this.Conn = new SqlConnection(Connection);
			// Grid data is built only on the first load; button postbacks skip this block. A
			// missing Filingid converts to 0.
			if(!IsPostBack){
				this.intFilingid = Convert.ToInt32(this.Request.QueryString["Filingid"]);
			 
			// download fills scripName, scripID, CFItemList and listOfDirectors. The scrip name is
			// shown in errLabel and later quoted by SendMailAdmin.
			Company_Factsheet item = new Company_Factsheet();
			item = this.download(intFilingid);
			errLabel.Text = item.scripName;
			this.scripId = item.scripID;
			
			

			DataColumn dcTemp = new DataColumn("Sr.No");
			this.dtTable.Columns.Add(dcTemp);

			dcTemp = new DataColumn(" ");
			this.dtTable.Columns.Add(dcTemp);

			dcTemp = new DataColumn("Details");
			this.dtTable.Columns.Add(dcTemp);

			dcTemp = new DataColumn("Other Information");
			this.dtTable.Columns.Add(dcTemp);
			// Serial numbers count only ordinary item rows; rows in the director block get an
			// empty serial or none.
			int intSrNo = 1;
			for (int i = 0; i < item.CFItemList.Length; i++) {
				// The item whose description is exactly this text is never shown. Every other item
				// becomes an ordinary row, except ItemID 43.
				if (!item.CFItemList[i].ItemDescription.Equals("Name (Please mention full name)")) {
					if (item.CFItemList[i].ItemID != 43) {
						DataRow drTemp = this.dtTable.NewRow();
						for (int j = 0; j < 4; j++) {
							if (j == 0)
								drTemp[j] = intSrNo++;

							// For the listed IDs the description is wrapped in b tags.
							// Descriptions are placed as they are, while values below are HTML
							// encoded.
							if (j == 1) {
								if (item.CFItemList[i].ItemID == 2 || item.CFItemList[i].ItemID == 16 || item.CFItemList[i].ItemID == 30 || item.CFItemList[i].ItemID == 36 || item.CFItemList[i].ItemID == 37 || item.CFItemList[i].ItemID == 46 || item.CFItemList[i].ItemID == 47 || item.CFItemList[i].ItemID == 55 || item.CFItemList[i].ItemID == 56 || item.CFItemList[i].ItemID == 63 || item.CFItemList[i].ItemID == 81 || item.CFItemList[i].ItemID==42)
									drTemp[j] = "<b>" + item.CFItemList[i].ItemDescription + "</b>";
								else
									drTemp[j] = item.CFItemList[i].ItemDescription;
							}
							// For the listed IDs the Details cell is left empty; otherwise the
							// stored value is HTML encoded before it reaches the grid. The Other
							// Information column stays empty for ordinary rows.
							if (j == 2) {
								if (item.CFItemList[i].ItemID == 2 || item.CFItemList[i].ItemID == 16 || item.CFItemList[i].ItemID == 30 || item.CFItemList[i].ItemID == 36 || item.CFItemList[i].ItemID == 42 || item.CFItemList[i].ItemID == 46 || item.CFItemList[i].ItemID == 55 || item.CFItemList[i].ItemID == 55 || item.CFItemList[i].ItemID == 63 || item.CFItemList[i].ItemID == 71 || item.CFItemList[i].ItemID==81)
									drTemp[j] = "";
								else
									drTemp[j] = HttpUtility.HtmlEncode(item.CFItemList[i].ItemValue);
							}
						}
						this.dtTable.Rows.Add(drTemp);
					}
					else {
						// ItemID 43 starts the director block: its description and those of the
						// next two items form one header row across columns 1 to 3, so the list
						// must hold at least two items after it.
						DataRow drTemp = this.dtTable.NewRow();
						for (int j = 0; j < 4; j++) {
							if (j == 0)
								drTemp[j] = "";
							if (j == 1)
								drTemp[j] = item.CFItemList[i].ItemDescription;
							if (j == 2)
								drTemp[j] = item.CFItemList[i + 1].ItemDescription;
							if (j == 3)
								drTemp[j] = item.CFItemList[i + 2].ItemDescription;
						}
						this.dtTable.Rows.Add(drTemp);
						// Together with the loop's own i++, this skips the two items already used
						// as column headers. With 43 at index i, the next pass reads index i + 3.
						i += 2;

						// One row per entry in listOfDirectors follows the header, with name,
						// category and DIN each HTML encoded; the Sr.No cell is left unset.
						for (int x = 0; x <= item.listOfDirectors.Length - 1; x++) {
							DataRow drTemp1 = this.dtTable.NewRow();
							for (int j = 0; j < 4; j++) {
								if (j == 1)
									drTemp1[j] = HttpUtility.HtmlEncode(item.listOfDirectors[x].directorName);
								if (j == 2)
									drTemp1[j] = HttpUtility.HtmlEncode(item.listOfDirectors[x].directorCategory);
								if (j == 3)
									drTemp1[j] = HttpUtility.HtmlEncode(item.listOfDirectors[x].DIN);
							}
							this.dtTable.Rows.Add(drTemp1);
						}
					}
				}
			}
			this.dgCompanyFactsheet.DataSource = this.dtTable;
			this.dgCompanyFactsheet.DataBind();
			}
			// Added on every request, postbacks included, so the Reject button keeps its
			// client-side handler msgBoxReject.
			cmdReject.Attributes.Add("onclick", "msgBoxReject()");
		}

		/// <summary>
		/// Reads one filing over Conn: first its scrip id and name, then, if the filing row exists,
		/// every active item with its value and the filing's directors. Any exception is caught and
		/// reported through errorCode 100 and errorDescription on the returned object rather than
		/// thrown, and the finally block always closes Conn. An unknown filing leaves scripID at 0
		/// and the lists as the Company_Factsheet constructor made them.
		/// </summary>
		public Company_Factsheet download(int filingID) {
			Company_Factsheet cfItem = new Company_Factsheet();

			int noOfDirectors = 0;
			string sql = "";
			long scripID = 0;
			int i = 0;
			try {
				this.Conn.Open();
				sql = "select scrip_id from zalvitro_company_factsheet_test where filing_id=@filingId";
				this.cmd = new SqlCommand(sql, Conn);
				this.cmd.Parameters.AddWithValue("@filingId", filingID);
				rs = cmd.ExecuteReader();
				if (rs.Read()) {
					// The scrip_id column is read as SqlDecimal and converted to long. With no
					// row, scripID stays 0 and the name lookup finds nothing.
					scripID = (long)rs.GetSqlDecimal(0);
				}
				rs.Close();
				cfItem.scripID = scripID;

				sql = "";
				sql = "select scrip_name from zalvitro_company_master where scrip_id=@scripId";
				this.cmd = new SqlCommand(sql, Conn);
				this.cmd.Parameters.AddWithValue("@scripId", scripID);
				rs = cmd.ExecuteReader();
				if (rs.Read()) {
					cfItem.scripName = rs.GetString(0);
				}
				rs.Close();


				sql = "";
				sql = "select filing_id from zalvitro_company_factsheet_test where  filing_id=@filingId";
				cmd = new SqlCommand(sql, Conn);
				cmd.Parameters.AddWithValue("@filingId", filingID);
				rs = cmd.ExecuteReader();
				// The item and director queries run only when the filing row exists and its
				// filing_id is not null; filingID is then reassigned from that row.
				if (rs.Read() && !rs.IsDBNull(0)) {
					filingID = (int)rs.GetSqlDecimal(0);
					cfItem.CFItemList[0].errorCode = 999;

					rs.Close();
					// The count of active master items sets the size of CFItemList. A count of
					// zero gives a one-element list carrying errorCode 192 and No items found.
					long count = 0;
					sql = "Select count(Item_id) from ZALVITRO_CF_ITEMS_MASTER where Is_Active=1";
					this.cmd = new SqlCommand(sql, Conn);
					count = Convert.ToInt64(cmd.ExecuteScalar());
					if (count > 0) {
						cfItem.CFItemList = new CFItems[count];
					}
					else {
						cfItem.CFItemList = new CFItems[1];
						cfItem.CFItemList[0] = new CFItems();
						cfItem.CFItemList[0].errorCode = 192;
						cfItem.CFItemList[0].errorDescription = "No items found";
					}

					// Rows join the master items to this filing's values, ordered by ITEM_ID, and
					// fill CFItemList from index 0 in that order; CreateXML relies on these
					// positions. An active item with no value row for this filing produces no
					// entry, so later items move to lower indices. Null columns leave the CFItems
					// defaults in place.
					sql = "select ZALVITRO_CF_ITEMS_MASTER.ITEM_ID,ITEM_NAME,ITEM_DESCRIPTION,ISMANDATORY,ISEDITABLE,ISHEADING,DORDER,ITEMUNDER,NUMBEROFITEMS,ISDIRECTOR,ITEM_VALUE from ZALVITRO_CF_ITEMS_MASTER inner join ZALVITRO_CF_ITEM_VALUES on ZALVITRO_CF_ITEMS_MASTER.Item_id = ZALVITRO_CF_ITEM_VALUES.Item_id where IS_ACTIVE=1 and filing_id =@filingId order by ZALVITRO_CF_ITEMS_MASTER.ITEM_ID";
					cmd = new SqlCommand(sql, Conn);
					cmd.Parameters.AddWithValue("@filingId", filingID);
					dr = cmd.ExecuteReader();
					while (dr.Read()) {
						cfItem.CFItemList[i] = new CFItems();
						if (!dr.IsDBNull(0))
							cfItem.CFItemList[i].ItemID = (long)dr.GetSqlDecimal(0);
						if (!dr.IsDBNull(1))
							cfItem.CFItemList[i].ItemName = dr.GetString(1);
						if (!dr.IsDBNull(2))
							cfItem.CFItemList[i].ItemDescription = dr.GetString(2);
						if (!dr.IsDBNull(3))
							cfItem.CFItemList[i].IsMandatory = dr.GetBoolean(3);
						if (!dr.IsDBNull(4))
							cfItem.CFItemList[i].IsEditable = dr.GetBoolean(4);
						if (!dr.IsDBNull(5))
							cfItem.CFItemList[i].IsHeading = dr.GetBoolean(5);
						if (!dr.IsDBNull(6))
							cfItem.CFItemList[i].OrderDisplay = (long)dr.GetSqlDecimal(6);
						if (!dr.IsDBNull(7))
							cfItem.CFItemList[i].ItemUnder = (long)dr.GetSqlDecimal(7);
						if (!dr.IsDBNull(8))
							cfItem.CFItemList[i].NoOfItems = (long)dr.GetSqlDecimal(8);
						if (!dr.IsDBNull(9))
							cfItem.CFItemList[i].IsDirector = dr.GetBoolean(9);
						if (!dr.IsDBNull(10))
							cfItem.CFItemList[i].ItemValue = dr.GetString(10);
						i++;
					}
					dr.Close();

					// The director count, filtered by scrip and filing, sets the size of
					// listOfDirectors. A count of zero gives one placeholder with errorCode 102
					// and No directors found.
					sql = "select count(*) from zalvitro_company_director b, zalvitro_director_masters a where a.director_id =b.director_id and a.isactive=1 and b.scrip_id=@scripId and b.filing_id=@filingId";
					cmd = new SqlCommand(sql, Conn);
					cmd.Parameters.AddWithValue("@scripId", scripID);
					cmd.Parameters.AddWithValue("@filingId", filingID);
					rs = cmd.ExecuteReader();
					if (rs.Read() && !rs.IsDBNull(0))
						noOfDirectors = rs.GetInt32(0);
					rs.Close();
					if (noOfDirectors > 0) {
						cfItem.listOfDirectors = new Director_Details[noOfDirectors];
					}
					else {
						cfItem.listOfDirectors = new Director_Details[1];
						cfItem.listOfDirectors[0] = new Director_Details();
						cfItem.listOfDirectors[0].errorCode = 102;
						cfItem.listOfDirectors[0].errorDescription = "No directors found";
					}

					// This query filters by filing only. The loop reads at most one row per slot:
					// with a count of 3 it reads up to three rows into slots 0 to 2, and with no
					// directors the single read fails and the placeholder remains.
					sql = "select name,din,category,director_email,a.director_id from zalvitro_director_masters a,zalvitro_company_director b where a.director_id =b.director_id and a.isactive=1 and b.filing_id=@filingId";
					cmd = new SqlCommand(sql, Conn);
					cmd.Parameters.AddWithValue("@filingId", filingID);
					rs = cmd.ExecuteReader();
					i = 0;
					for (; i <= cfItem.listOfDirectors.Length - 1; i++)
						if (rs.Read()) {

							cfItem.listOfDirectors[i] = new Director_Details();

							if (!rs.IsDBNull(0))
								cfItem.listOfDirectors[i].directorName = rs.GetString(0);
							if (!rs.IsDBNull(1))
								cfItem.listOfDirectors[i].DIN = rs.GetString(1);
							if (!rs.IsDBNull(2))
								cfItem.listOfDirectors[i].directorCategory = rs.GetString(2);
							if (!rs.IsDBNull(3))
								cfItem.listOfDirectors[i].directorEmail = rs.GetString(3);
							if (!rs.IsDBNull(4))
								cfItem.listOfDirectors[i].directorID = (long)rs.GetSqlDecimal(4);
						}
					rs.Close();
				}
				// Closing rs here also covers the path where the filing row was not found.
				rs.Close();
			}
			catch (Exception e) {
				cfItem.errorCode = 100;
				cfItem.errorDescription = e.Message;
			}
			finally {
				this.Conn.Close();
			}
			return cfItem;
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Wires the button clicks, Load and PreRender before base.OnInit runs, so Page_Load fires
		/// on every request, including the postbacks that raise the clicks.
		/// </summary>
		override protected void OnInit(EventArgs e) {
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {    
			this.cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
			this.cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.PreRender += new System.EventHandler(this.CompanyFactsheet_PreRender);

		}
		#endregion

		/// <summary>
		/// Approves the filing named in the query string, and the order of steps matters. The scrip
		/// lookup runs before Conn is disposed, and CreateXML then builds a new Conn and sets
		/// strFileName. Only after that do the mail, upload, move and file-name update run, the
		/// last one reopening the new Conn.
		/// </summary>
		private void cmdApprove_Click(object sender, System.EventArgs e) {
			logUtility.IcerslogUtility logObj = new logUtility.IcerslogUtility();
			logObj.Activity(70);
			strType = "approved";
			long scripID = 0;
			// Re-read from the query string, because intFilingid is only set on the first load of
			// a page instance.
			intFilingid=Convert.ToInt32(this.Request.QueryString["Filingid"]);
			string sql = "update ZALVITRO_COMPANY_FACTSHEET_test set" 
				+ " IS_VERIFIED=1 "
				+ " where "
				+ " FILING_ID=@filingId";
			this.Conn.Open();
			cmd = new SqlCommand(sql, this.Conn);
			cmd.Parameters.AddWithValue("@filingId", intFilingid);
			cmd.ExecuteNonQuery();
			
			this.strQuery ="select scrip_id from zalvitro_company_factsheet_test where filing_id =@filingId";
			cmd = new SqlCommand(strQuery, Conn);
			cmd.Parameters.AddWithValue("@filingId", intFilingid);
			rs = cmd.ExecuteReader();
			if(rs.Read())
				scripID =(long)rs.GetSqlDecimal(0);
			rs.Close();

			// Conn is disposed here; CreateXML assigns a fresh connection before anything else
			// uses this.Conn.
			cmd.Dispose();
			Conn.Dispose();
			MessageBox.Show("Company Factsheet has been approved successfully");
			// The message is kept in lblmsg.Text so the upload step can append to it, though the
			// label stays hidden.
			lblmsg.Text="Company Factsheet has been approved successfully";			
			lblmsg.Visible=false;
			this.cmdApprove.Enabled=false;
			this.cmdReject.Enabled=false;

			
			// Writes the XML file and sets strFileName, which the upload, move and update below
			// depend on.
			CreateXML(intFilingid,scripID);
			// Status 1 selects the verification mail for each active user of the scrip.
			sendMailToMakerAndChecker(1, scripID);
			FTPFactory ftpObject;
			// Upload failures are caught and shown, and they do not stop the move or the
			// XML_FILE_NAME update that follow.
			try {
				ftpObject = new FTPFactory();
				ftpObject.setDebug(true);
				// When boolIsLiveServer is set, a fixed host and the /CorporateFilings directory
				// are used; otherwise the host comes from FTPSERVER and the root directory is
				// used. Both branches take their credentials from FTPUSER and FTPPASSWORD.
				if(boolIsLiveServer){
					ftpObject.setRemoteHost("172.16.17.22");					
					ftpObject.setRemoteUser(System.Configuration.ConfigurationSettings.AppSettings["FTPUSER"]);
					ftpObject.setRemotePass(System.Configuration.ConfigurationSettings.AppSettings["FTPPASSWORD"]);
					ftpObject.login();
					ftpObject.chdir("/CorporateFilings");
				}
				else{
					ftpObject.setRemoteHost(System.Configuration.ConfigurationSettings.AppSettings["FTPSERVER"]);
					ftpObject.setRemoteUser(System.Configuration.ConfigurationSettings.AppSettings["FTPUSER"]);
					ftpObject.setRemotePass(System.Configuration.ConfigurationSettings.AppSettings["FTPPASSWORD"]);
					ftpObject.login();
					ftpObject.chdir("/");
				}
				
				String[] remoteFileList = ftpObject.getFileList("*.*");
				foreach(string s in remoteFileList) {
					Console.WriteLine(s);
				}
				ftpObject.setBinaryMode(true);
				// Uploads the file just written by createXMLFile, using the name held in
				// strFileName.
				ftpObject.upload(@"c:\XMLFiles\" + this.strFileName);
				ftpObject.close();
				this.lblmsg.Text = this.lblmsg.Text + " and Uploaded Successfully";
				lblmsg.Visible=false;
				MessageBox.Show("Company Factsheet has been approved successfully and Uploaded Successfully");
			}
			catch (Exception download) {
				MessageBox.Show(" Error while uploading :" + download.Message);
			}
			// Moves the file into the ApprovedFiles subfolder after the upload attempt, whether or
			// not the upload succeeded.
			string path = @"c:\\XMLFiles\" + this.strFileName;
			string path2 = @"c:\\XMLFiles\ApprovedFiles\" + this.strFileName;
			moveXML (path,path2);
			// this.Conn is now the connection created in CreateXML, which download's finally block
			// closed, so it can be opened again here.
			this.Conn.Open();
			string sql1 = "update ZALVITRO_COMPANY_FACTSHEET_test set"
				+ " XML_FILE_NAME = @fileName "
				+" where FILING_ID=@filingId";
			SqlCommand cmd1 = new SqlCommand(sql1, Conn);
			cmd1.Parameters.AddWithValue("@fileName", this.strFileName);
			cmd1.Parameters.AddWithValue("@filingId", intFilingid);
			cmd1.ExecuteNonQuery();
			cmd1.Dispose();
			this.Conn.Close();
		}

		/// <summary>
		/// Marks the filing rejected, looks up its scrip and mails the scrip's active users with
		/// status 0, which selects the rejection text quoting txtComment. No XML is written and
		/// nothing is uploaded.
		/// </summary>
		private void cmdReject_Click(object sender, System.EventArgs e) {
			logUtility.IcerslogUtility logObj = new logUtility.IcerslogUtility();
			logObj.Activity(71);
			strType="rejected";
			long scripID = 0;

			// Re-read for the same reason as in the approve handler: postbacks start with a fresh
			// page instance.
			this.intFilingid = Convert.ToInt32(this.Request.QueryString["Filingid"]);
			string sql = "update ZALVITRO_COMPANY_FACTSHEET_test set"
				+ " IS_REJECTED = 1" 
				+ " where "
				+ " FILING_ID=@filingId";
			this.Conn.Open();
			cmd = new SqlCommand(sql, this.Conn);
			cmd.Parameters.AddWithValue("@filingId", intFilingid);
			cmd.ExecuteNonQuery();
			this.strQuery ="select scrip_id from zalvitro_company_factsheet where filing_id =@filingId";
			cmd = new SqlCommand(strQuery, Conn);
			cmd.Parameters.AddWithValue("@filingId", intFilingid);
			rs = cmd.ExecuteReader();
			if(rs.Read())
				scripID =(long)rs.GetSqlDecimal(0);
			rs.Close();
			// Conn is disposed before mailing; sendMailToMakerAndChecker opens its own connection
			// and does not depend on Conn.
			cmd.Dispose();
			Conn.Dispose();
			MessageBox.Show("Company Factsheet has been rejected");
			this.cmdApprove.Enabled=false;
			this.cmdReject.Enabled=false;
			sendMailToMakerAndChecker(0, scripID);
		}

		/// <summary>
		/// Sends one mail per active user of the scrip, over a new connection built from the
		/// Connection string because the click handlers have already disposed Conn. intStatus is
		/// passed through unchanged, and a scrip with no active users gets no mail.
		/// </summary>
		public void sendMailToMakerAndChecker(int intStatus, long scrip_ID)
		{
			string sql = "SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE IS_ACTIVE=1 AND SCRIP_ID=@scripId";
					
			SqlConnection thisConnection = new SqlConnection(Connection);
			SqlCommand thisCommand = new SqlCommand(sql,thisConnection);
			thisCommand.Parameters.AddWithValue("@scripId", scrip_ID);
			thisConnection.Open();
			SqlDataReader thisReader = thisCommand.ExecuteReader();
			string strUserName, strEmailID;
			while(thisReader.Read())
			{
				strUserName  = thisReader["NAME"].ToString();
				strEmailID = thisReader["EMAIL_ID"].ToString();
				int intStatusMain = intStatus;
				sendMail(strUserName,strEmailID,intStatusMain);				
			}
			thisReader.Close();
			thisConnection.Close();
		}

		/// <summary>
		/// intStatus 1 builds the verification mail; any other value builds the rejection mail,
		/// which quotes the reviewer's comment from txtComment. Name and comment are HTML encoded
		/// because the body is sent as HTML. A send failure is written into the page response and
		/// not rethrown, so the caller's loop goes on to the next user.
		/// </summary>
		public void sendMail(string strUserName, string strEmailID, int intStatus)
		{			
			string strEmail = strEmailID;
			string strName = strUserName;
			string body, subject;
			if(intStatus==1){
				body = "Dear " + HttpUtility.HtmlEncode(strName) + ",<br><br>";
				body += "The company factsheet filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange site <br>";
				body += "Regards<br>";
				body += "Admin<br><br>";
				subject = "CorpFiling Admin - Verification of Company Factsheet";
			}
			else{
				body = "Dear " + HttpUtility.HtmlEncode(strName) + ",<br><br>";
		body += "The company factsheet filed by you has been rejected by Exchange Administrator. <br>Please refile the same.<br>";
		body = body + "Reason for rejection :" + HttpUtility.HtmlEncode(this.txtComment.Text) + "<br>";
		body += "Regards<br>";
		body += "Admin<br><br>";
		subject = "CorpFiling Admin - Rejection of Company Factsheet";
			}

			try {
				MailMessage msg = new MailMessage();
				// The server comes from the SMTPSERVER app setting. SmtpMail.SmtpServer is a
				// static property, so it is set again before each send.
				SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
				msg.From = "feedback@corpfiling.example";
				msg.To = strEmail;
				msg.Subject = subject;
				msg.Body = body;
				msg.Priority = MailPriority.High;
				msg.BodyFormat = MailFormat.Html;
				SmtpMail.Send(msg);
			} catch (Exception exc) {
				Response.Write(exc.Message);
			}
		}

		/// <summary>
		/// Mails the address stored in the session under zalvitroEmailID, naming the company from
		/// errLabel and the action from strType. strType holds approved or rejected only after a
		/// click handler has run on this request. The result of SendMail is stored in a local and
		/// not used further.
		/// </summary>
		public void SendMailAdmin()
		{
			string to=Session["zalvitroEmailID"].ToString();
			string subject="CorpFiling Admin - Approve Filing.";
			//Define the body of the message.
			string body="";					
			body = body + "Dear Admin ,<br>";
			body = body  +"Following Company Factsheet has been " + strType.ToString() + "  for display on ZALVITRO site.<br>";
			body = body + "The details are as follows.<br><br>";
			body = body + "Company Name : " + HttpUtility.HtmlEncode(errLabel.Text) + "<br>";
			// DateTime.Now is formatted here by the server's current culture, unlike the fixed
			// format CreateXML builds.
			body = body + "Date : "+ DateTime.Now + "<br><br>";

			body = body +" Regards<br>";
			body = body + " Admin<br>";
			
			int result=SendMail(to,subject,body);
		}	

		/// <summary>
		/// Returns 1 after a successful send and 0 after any exception, whose stack trace is
		/// written into the page response.
		/// </summary>
		public int SendMail(string to, string subject, string body)
		{
			try
			{
				//Create the object of MailMessage
				MailMessage mailMessage=new MailMessage();

				//Set From
				SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
				mailMessage.From="feedback@corpfiling.example"; 
				
				//Set To
				mailMessage.To=to;

				//Set Subject
				mailMessage.Subject=subject;

				//Set Body
				mailMessage.Body=body;

				//Set Priority
				mailMessage.Priority= System.Web.Mail.MailPriority.High;
				mailMessage.BodyFormat=MailFormat.Html;
				SmtpMail.Send(mailMessage);

				return 1;

			}
			catch(Exception exc)
			{
				Response.Write("Exception Occured while sending mails : " + exc.StackTrace);
				return 0;
			}
		}

		/// <summary>
		/// Builds the factsheet XML for a filing and hands it to createXMLFile. Values come from
		/// fixed CFItemList positions, so the list must hold at least 84 items in ITEM_ID order; a
		/// shorter list throws IndexOutOfRangeException. Positions not read here, such as 1, 15 and
		/// 29, are left out of the output.
		/// </summary>
		public void CreateXML(int Filingid, long scripid) 
		{
			Company_Factsheet factSheet =new Company_Factsheet();
			this.scripId = scripid; // the XML file is named after the filing's scrip


			// Each part of the current time is zero padded when it is 9 or less: day 5 becomes 05
			// and hour 9 becomes 09.
			DateTime showTime = new DateTime();
			showTime = System.DateTime.Now;
			int day = showTime.Day;
			int month = showTime.Month;
			int year = showTime.Year;
			int showsecond = showTime.Hour;
			int showminute2 = showTime.Minute;
			int showsecond2 = showTime.Second;

			string tdate = showTime.Day.ToString();
			if(day <= 9) 
			{tdate = "0" + tdate;}

			string tmonth = showTime.Month.ToString();
			if(month <= 9) 
			{tmonth = "0" + tmonth;}

			string tyear = showTime.Year.ToString();

			string thour = showTime.Hour.ToString();
			if(showsecond <= 9) {thour = "0" + thour;}

			string tmin = showTime.Minute.ToString();
			if(showminute2 <= 9) {tmin = "0" + tmin;}

			string tsec = showTime.Second.ToString();
			if(showsecond2 <= 9) {tsec = "0" + tsec;}



			// dtDate is day-month-year hour:minute:second with a four-digit year. dtFileDate drops
			// the separators and keeps only the year's last two digits, so day 05, month 03, hour
			// 09 and minute 07 give 0503, then the two year digits, then 0907.
			this.dtDate = tdate + "-" + tmonth + "-" + tyear + " " + thour + ":" + tmin + ":" + tsec;
			this.dtFileDate = tdate + tmonth + tyear.Substring(2,2) + thour + tmin;
			
			// Conn is rebuilt from the decoded connection string because the approve handler
			// disposed the previous one; download then opens and closes this new connection.
			byte[] base64DecodedBytes = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);    
			this.Connection = System.Text.Encoding.ASCII.GetString(base64DecodedBytes);
			this.Conn=new SqlConnection(Connection);  
			factSheet = this.download(Filingid);
		
			string outputXML="";
			// The XML is built by plain string concatenation. Most values are wrapped in CDATA, so
			// characters such as & and < in them need no escaping.
			outputXML += "<?xml version='1.0' encoding='utf-8' ?> ";
			outputXML += "<FactSheet>";
			outputXML += "<Identifiers>";
			outputXML += " <CompanyIdentificationNumber> "; 
			// Position 0 supplies the identification number, while the company name comes from
			// scripName, read from the master table rather than the item list.
			outputXML += "<![CDATA[" + factSheet.CFItemList[0].ItemValue + "]]>";
			outputXML += "</CompanyIdentificationNumber> "; 
			outputXML += " <CompanyName> "; 
			outputXML += "<![CDATA[" + factSheet.scripName + "]]>";
			outputXML += "</CompanyName> ";
			// SystemDatetime uses dtDate set above, and FileStatus is always N.
			outputXML += "<SystemDatetime>" + dtDate + "</SystemDatetime>";
			outputXML += "<FileStatus>N</FileStatus>";
			outputXML += " </Identifiers>";

			outputXML += " <Particulars> "; 

			outputXML += " <RegistredAddressOfTheCompany>";
			outputXML += " <AddressLine1> "; 
			outputXML +="<![CDATA[" + factSheet.CFItemList[2].ItemValue +"]]>";
			outputXML += "</AddressLine1> ";
			outputXML += " <AddressLine2> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[3].ItemValue + "]]>";
			outputXML += "</AddressLine2> ";
			outputXML += "<AddressLine3> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[4].ItemValue + "]]>";
			outputXML += "</AddressLine3> ";
			outputXML += " <City> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[5].ItemValue + "]]>";
			outputXML += "</City> ";
			outputXML += " <State> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[6].ItemValue + "]]>";
			outputXML += "</State> ";
			outputXML += " <PinNo> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[7].ItemValue + "]]>";
			outputXML += "</PinNo> ";
			outputXML += " <TelephoneNo1> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[8].ItemValue + "]]>";
			outputXML += "</TelephoneNo1> ";
			
			
			outputXML += " <TelephoneNo2> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[9].ItemValue + "]]>";
			outputXML += "</TelephoneNo2> ";
			outputXML += " <TelephoneNo3> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[10].ItemValue + "]]>";
			outputXML += "</TelephoneNo3> ";
			outputXML += " <FaxNo1> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[11].ItemValue + "]]>";
			outputXML += "</FaxNo1> ";
			
			outputXML += " <FaxNo2> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[12].ItemValue + "]]>";
			outputXML += "</FaxNo2> ";
			outputXML += " <FaxNo3> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[13].ItemValue + "]]>";
			outputXML += "</FaxNo3> ";

			outputXML += " <STDCode> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[14].ItemValue + "]]>";
			outputXML += "</STDCode> ";


			outputXML += " </RegistredAddressOfTheCompany> ";
			outputXML += " <CorrespondenceAddressOfTheCompany> ";
			outputXML += " <AddressLine1> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[16].ItemValue + "]]>";
			outputXML += "</AddressLine1> ";
			outputXML += " <AddressLine2> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[17].ItemValue + "]]>";
			outputXML += "</AddressLine2> ";
			outputXML += "<AddressLine3> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[18].ItemValue + "]]>";
			outputXML += "</AddressLine3> ";
			outputXML += " <City> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[19].ItemValue + "]]>";
			outputXML += "</City> ";
			outputXML += " <State> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[20].ItemValue + "]]>";
			outputXML += "</State> ";
			outputXML += " <PinNo> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[21].ItemValue + "]]>";
			outputXML += "</PinNo> ";
			outputXML += " <TelephoneNo1> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[22].ItemValue + "]]>";
			outputXML += "</TelephoneNo1> ";
			outputXML += " <TelephoneNo2> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[23].ItemValue + "]]>";
			outputXML += "</TelephoneNo2> ";
			outputXML += " <TelephoneNo3> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[24].ItemValue + "]]>";
			outputXML += "</TelephoneNo3> ";
			outputXML += " <FaxNo1> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[25].ItemValue + "]]>";
			outputXML += "</FaxNo1> ";
			outputXML += " <FaxNo2> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[26].ItemValue + "]]>";
			outputXML += "</FaxNo2> ";
			outputXML += " <FaxNo3> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[27].ItemValue + "]]>";
			outputXML += "</FaxNo3> ";
			outputXML += " <STDCode> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[28].ItemValue + "]]>";
			outputXML += "</STDCode> ";
			outputXML += " </CorrespondenceAddressOfTheCompany> ";

			outputXML += "<DetailsOfChairman> ";
			outputXML += "<ChairmanName> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[30].ItemValue + "]]>";
			outputXML += "</ChairmanName> ";
			outputXML += "<ChairmanTelephoneNo> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[31].ItemValue + "]]>";
			outputXML += "</ChairmanTelephoneNo> ";
			outputXML += "<ChairmanMobileNo> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[32].ItemValue + "]]>";
			outputXML += "</ChairmanMobileNo> ";
			outputXML += "<ChairmanFaxNo> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[33].ItemValue + "]]>";
			outputXML += "</ChairmanFaxNo> ";
			outputXML += "<ChairmanEMailID> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[34].ItemValue + "]]>";
			outputXML += "</ChairmanEMailID> ";
			outputXML += "</DetailsOfChairman> ";

			outputXML += "<DetailsOfManagingDirector> ";
			outputXML += "<ManagingDirectorName> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[36].ItemValue + "]]>";
			outputXML += "</ManagingDirectorName> ";
			outputXML += "<ManagingDirectorTelephoneNo> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[37].ItemValue + "]]>";
			outputXML += "</ManagingDirectorTelephoneNo> ";
			outputXML += "<ManagingDirectorMobileNo> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[38].ItemValue + "]]>";
			outputXML += "</ManagingDirectorMobileNo> ";
			outputXML += "<ManagingDirectorFaxNo> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[39].ItemValue + "]]>";
			outputXML += "</ManagingDirectorFaxNo> ";
			outputXML += "<ManagingDirectorEMailID> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[40].ItemValue + "]]>";
			outputXML += "</ManagingDirectorEMailID> ";
			outputXML += "</DetailsOfManagingDirector> ";

			outputXML += "<DetailsOfDirectors>";
			// Writes one Director element per listOfDirectors entry; the placeholder download
			// creates when there are no directors still yields one Director element.
			for (int i = 0; i < factSheet.listOfDirectors.Length; i++)
			{
				outputXML += "<Director>";
				outputXML += "<Name>";
				outputXML += "<![CDATA[" + factSheet.listOfDirectors[i].directorName + "]]>";
				outputXML += "</Name>";
				outputXML += "<Category>";
				outputXML += "<![CDATA[" + factSheet.listOfDirectors[i].directorCategory + "]]>";
				outputXML += "</Category>";
				outputXML += "<DIN>";
				outputXML += "<![CDATA[" + factSheet.listOfDirectors[i].DIN + "]]>";
				outputXML += "</DIN>";
				outputXML += "</Director>";
			}
			outputXML += "</DetailsOfDirectors>";

			outputXML += " <DetailsOfCompanySecretary> ";
			outputXML += " <CompanySecretaryName> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[46].ItemValue + "]]>";
			outputXML += "</CompanySecretaryName>";
			outputXML += " <CompanySecretaryTelephoneNo1> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[47].ItemValue + "]]>";
			outputXML += "</CompanySecretaryTelephoneNo1>";
			outputXML += " <CompanySecretaryTelephoneNo2> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[48].ItemValue + "]]>";
			outputXML += "</CompanySecretaryTelephoneNo2>";
			
			
			outputXML += "<CompanySecretaryTelephoneNo3>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[49].ItemValue + "]]>";
			outputXML += "</CompanySecretaryTelephoneNo3>";
			outputXML += "<CompanySecretaryMobileNo>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[50].ItemValue + "]]>";
			outputXML += "</CompanySecretaryMobileNo>";
			outputXML += "<CompanySecretaryFaxNo>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[51].ItemValue + "]]>";
			outputXML += "</CompanySecretaryFaxNo>";
			outputXML += "<CompanySecretaryEMailID>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[52].ItemValue + "]]>";
			outputXML += "</CompanySecretaryEMailID>";

			// Positions 53 and 83 are written without CDATA, so their values appear as raw element
			// text.
			outputXML += "<IsComplianceOfficer>" + factSheet.CFItemList[53].ItemValue + "</IsComplianceOfficer>";
			
			outputXML += "</DetailsOfCompanySecretary>";

			outputXML += " <DetailsOfComplianceOfficer> ";
			outputXML += " <ComplianceOfficerName> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[55].ItemValue + "]]>";
			outputXML += "</ComplianceOfficerName>";
			outputXML += " <ComplianceOfficerTelephoneNo1> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[56].ItemValue + "]]>";
			outputXML += "</ComplianceOfficerTelephoneNo1>";
			outputXML += " <ComplianceOfficerTelephoneNo2> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[57].ItemValue + "]]>";
			outputXML += "</ComplianceOfficerTelephoneNo2>";
			
			
			outputXML += "<ComplianceOfficerTelephoneNo3>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[58].ItemValue + "]]>";
			outputXML += "</ComplianceOfficerTelephoneNo3>";
			outputXML += "<ComplianceOfficerMobileNo>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[59].ItemValue + "]]>";
			outputXML += "</ComplianceOfficerMobileNo>";
			outputXML += "<CompanySecretaryFaxNo>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[60].ItemValue + "]]>";
			outputXML += "</CompanySecretaryFaxNo>";
			outputXML += "<ComplianceOfficerEMailID>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[61].ItemValue + "]]>";
			outputXML += "</ComplianceOfficerEMailID>";
			
			outputXML += "</DetailsOfComplianceOfficer>";

			outputXML += " <RegistrarAndTransferAgentDetails> ";
			outputXML += " <RegistrarAndTransferAgentName> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[63].ItemValue + "]]>";
			outputXML += "</RegistrarAndTransferAgentName>";
			outputXML += " <RegistrarAndTransferAgentAddressLine1> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[64].ItemValue + "]]>";
			outputXML += "</RegistrarAndTransferAgentAddressLine1>";
			outputXML += " <RegistrarAndTransferAgentAddressLine2> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[65].ItemValue + "]]>";
			outputXML += "</RegistrarAndTransferAgentAddressLine2>";
			
			
			outputXML += "<RegistrarAndTransferAgentCity>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[66].ItemValue + "]]>";
			outputXML += "</RegistrarAndTransferAgentCity>";
			outputXML += "<RegistrarAndTransferAgentState>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[67].ItemValue + "]]>";
			outputXML += "</RegistrarAndTransferAgentState>";
			// The pin code here, and IsInHouseAgent below, are written as a single space instead
			// of a value from the item list.
			outputXML += "<RegistrarAndTransferAgentPinCode>"; 
			outputXML += " ";
			outputXML += "</RegistrarAndTransferAgentPinCode>";
			outputXML += "<RegistrarAndTransferAgentTelephoneNo>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[68].ItemValue + "]]>";
			outputXML += "</RegistrarAndTransferAgentTelephoneNo>";
			outputXML += "<RegistrarAndTransferAgentFaxNo>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[69].ItemValue + "]]>";
			outputXML += "</RegistrarAndTransferAgentFaxNo>";
			
			outputXML += "<IsInHouseAgent>"; 
			outputXML += " ";
			outputXML += "</IsInHouseAgent>";
			
			outputXML += "</RegistrarAndTransferAgentDetails>";

			outputXML += " <DetailsOfCommonAgency> ";
			outputXML += " <CommonAgencyAppointed> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[71].ItemValue + "]]>";
			outputXML += "</CommonAgencyAppointed>";
			outputXML += " <CommonAgencyName> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[72].ItemValue + "]]>";
			outputXML += "</CommonAgencyName>";
			outputXML += " <CommonAgencyAddressLine1> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[73].ItemValue + "]]>";
			outputXML += "</CommonAgencyAddressLine1>";
			
			
			outputXML += "<CommonAgencyAddressLine2>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[74].ItemValue + "]]>";
			outputXML += "</CommonAgencyAddressLine2>";
			outputXML += "<CommonAgencyCity>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[75].ItemValue + "]]>";
			outputXML += "</CommonAgencyCity>";
			outputXML += "<CommonAgencyState>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[76].ItemValue + "]]>";
			outputXML += "</CommonAgencyState>";
			outputXML += "<CommonAgencyPinCode>"; 
			outputXML += " ";
			outputXML += "</CommonAgencyPinCode>";
			outputXML += "<CommonAgencyTelephoneNo>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[77].ItemValue + "]]>";
			outputXML += "</CommonAgencyTelephoneNo>";
			outputXML += "<CommonAgencyFaxNo>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[78].ItemValue + "]]>";
			outputXML += "</CommonAgencyFaxNo>";
			outputXML += "</DetailsOfCommonAgency>";

			outputXML += "<ISINNo>"; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[79].ItemValue + "]]>";
			outputXML += "</ISINNo>";

			outputXML += "<DetailsOfAccountingYear>";
			outputXML += "<StartOfFinancialYear> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[81].ItemValue + "]]>";
			outputXML += "</StartOfFinancialYear> ";
			outputXML += "<EndOfFinancialYear> "; 
			outputXML += "<![CDATA[" + factSheet.CFItemList[82].ItemValue + "]]>";
			outputXML += "</EndOfFinancialYear> ";
			outputXML += "</DetailsOfAccountingYear>";

			outputXML += "<DesignatedEMailAddressAsPerClause47C>" + factSheet.CFItemList[83].ItemValue + "</DesignatedEMailAddressAsPerClause47C>";
		
			outputXML += "</Particulars>";
			outputXML += "</FactSheet>";

			// Writing the file also sets strFileName for the caller.
			this.createXMLFile(outputXML);
		}

		/// <summary>
		/// Replaces every occurrence of True with Yes and False with No, including inside longer
		/// words: TrueFalse becomes YesNo.
		/// </summary>
		public string xmlReplaceWithYESNO(string myStr)
		{			
			myStr = myStr.Replace("True","Yes");
			myStr = myStr.Replace("False","No");
			return myStr;
		}
		/// <summary>
		/// Names the file Cfs_, then scripId, an underscore, dtFileDate and .xml, so scripId 500
		/// with dtFileDate 0503240907 gives Cfs_500_0503240907.xml, and writes it under
		/// c:\XMLFiles, replacing any file of that name. StreamWriter writes UTF-8 by default,
		/// matching the XML declaration. strFileName is set before the write, so it holds the name
		/// even when writing fails and lblmsg shows the exception.
		/// </summary>
		public void createXMLFile(string xmlString) 
		{						
			try 
			{
				this.strFileName = "Cfs_" + this.scripId + "_" + this.dtFileDate + ".xml";
				StreamWriter sw = new StreamWriter(@"c:\XMLFiles\" + this.strFileName);
				sw.WriteLine(xmlString);
				sw.Close();
				lblmsg.Text="Announcement Approved. File Created Successfully";		
			} 
			catch (Exception exc) {
				lblmsg.Text=exc.ToString();
			}
		}
		/// <summary>
		/// Moves path to path2. A missing source is first created empty so the move still succeeds,
		/// and an existing destination is deleted first because File.Move throws when the
		/// destination exists. Any error is written into the page response.
		/// </summary>
		public void moveXML(string path, string path2){
			try
			{
				if (!File.Exists(path)) { using(File.Create(path)) {}}			
				if (File.Exists(path2)) {
				File.Delete(path2);
			}
				// Move the file.
				File.Move(path, path2);				
			}
			catch (Exception exc) {
				Response.Write(exc.Message);
			}
		}

		/// <summary>
		/// Runs on every render, so the Approve button always carries its client-side handler
		/// msgBoxApprove.
		/// </summary>
		private void CompanyFactsheet_PreRender(object sender, System.EventArgs e)
		{
			this.cmdApprove.Attributes.Add("onclick","msgBoxApprove()");
		}
		
	}
}
