/*
 * Shows one submitted shareholding filing, chosen by the Filling_id query parameter, to an
 * approver as six grids and lets them approve or reject it. Every request passes Page_Load, which
 * checks a session salt against a cookie, loads the filing through getverifiedDetails into a
 * Shareholding_Details tree of headlines, categories and records, and copies fixed positions of
 * that tree into labels and grids. Approving marks the filing verified, rebuilds the same tree in
 * CreateXML, writes it as an XML file, mails the scrip's active users, moves the file into
 * ApprovedFiles and stores its name. Rejecting marks the filing rejected with the comment and
 * mails the same users. The fields Conn, scripID, strFileName and the two date strings carry state
 * between these steps, so the order of calls matters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Web.Mail;
using Message;
using GeneratingSaltlb;

namespace EvroTra.approveFilings
{
	/// <summary>
	/// Summary description for shareholding.
	/// </summary>
	public class ShareholdingPattern : System.Web.UI.Page
	{
		/// <summary>
		/// One connection for the whole page, built in Page_Load on every request and opened and
		/// closed in turn by Page_Load, getverifiedDetails and the click handlers; only
		/// sendMailToMakerAndChecker uses a connection of its own. Opening it while it is already
		/// open throws, so each method closes it before calling another that opens it.
		/// </summary>
		private System.Data.SqlClient.SqlConnection Conn;
		private System.Data.SqlClient.SqlCommand scmdShareholding;
		private System.Data.SqlClient.SqlDataAdapter daShareholding;
		private System.Data.SqlClient.SqlDataReader drShareholding;

		/// <summary>
		/// Set from the filing's user by Page_Load and again by getverifiedDetails; createXMLFile
		/// builds the file name from this field, so it sees the value getverifiedDetails just
		/// stored. The click handlers declare a local of the same name that shadows it.
		/// </summary>
		private long scripID;
		private int intfillingID=0;
		/// <summary>
		/// Holds "approved" or "rejected" once a click handler runs; only SendMailAdmin reads it.
		/// </summary>
		private string strType="";
		private bool boolIsLiveServer =false;
		/// <summary>
		/// Written by createXMLFile and read afterwards by cmdApprove_Click to move the file and
		/// record its name, so it stays empty until CreateXML has finished.
		/// </summary>
		private string strFileName="";
		private string Connection,strQuery;

		/// <summary>
		/// Backs the first grid; the page object is new on each request, so the table starts with
		/// no columns every time Page_Load fills it.
		/// </summary>
		DataTable dtTable = new DataTable("shareholding");

		/// <summary>
		/// Both are set by CreateXML from the current time: dtDate goes into the XML as
		/// SystemDatetime and dtFileDate into the file name.
		/// </summary>
		public string dtDate;
		public string dtFileDate;

		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblcompName;
		protected System.Web.UI.WebControls.Label lblscripCode;
		protected System.Web.UI.WebControls.Label lblquarterEnded;
		protected System.Web.UI.WebControls.Label lblmsg;
		protected System.Web.UI.WebControls.Label Label3;
		private System.Web.HttpCookie cookie;
		protected System.Web.UI.WebControls.Label lblheadlinecode1;
		protected System.Web.UI.WebControls.Label lblheadline1;
		protected System.Web.UI.WebControls.DataGrid dgShareholding1;
		protected System.Web.UI.WebControls.Label lblheadlinecode2;
		protected System.Web.UI.WebControls.Label lblheadline2;
		protected System.Web.UI.WebControls.DataGrid dgshareholding2;
		protected System.Web.UI.WebControls.Label lblheadline;
		protected System.Web.UI.WebControls.Label lblheadlinecode3;
		protected System.Web.UI.WebControls.Label lblheadline3;
		protected System.Web.UI.WebControls.Label lblheadlinecode;
		protected System.Web.UI.WebControls.DataGrid dgShareholding;
		protected System.Web.UI.WebControls.DataGrid dgshareholding3;
		protected System.Web.UI.WebControls.Label lblheadlinecode4;
		protected System.Web.UI.WebControls.Label lblheadline4;
		protected System.Web.UI.WebControls.DataGrid dgshareholding4;
		protected System.Web.UI.WebControls.Label lblheadlinecode5;
		protected System.Web.UI.WebControls.Label lblheadline5;
		protected System.Web.UI.WebControls.DataGrid dgshareholding5;
		protected System.Web.UI.WebControls.Button cmdApprove;
		protected System.Web.UI.WebControls.TextBox txtComment;
		protected System.Web.UI.WebControls.Button cmdReject;

		/// <summary>
		/// Runs before either click handler on a postback, so the connection, filing id and grids
		/// are rebuilt on every request, approve and reject included.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect(url) ends the response, so a request without USERID goes no
			// further than this.
			if (System.Web.HttpContext.Current.Session["USERID"] == null)
			{
				System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
			}
			else
			{
				// The expected token is the upper-case hex MD5 of the salt that the previous
				// request stored in session.
				string strSalt = Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 md5Current = CryptoSysAPI.Md5.Instance();
				md5Current.Init();
				md5Current.AddData(strSalt);
				string strHash = md5Current.HexDigest().ToUpper();
				cookie = Request.Cookies["testvalue"];
				string strCookieValue = (cookie == null) ? null : cookie.Value;
				// A missing cookie leaves strCookieValue null, which never equals the hash, so it
				// fails like a wrong value: the session is abandoned and the user is sent back to
				// log in.
				if (!strHash.Equals(strCookieValue))
				{
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
				}
				else
				{
					// On a match the salt is replaced and the new hash is sent as the cookie, so a
					// cookie value is accepted only until the next request replaces it.
					GeneratingSaltlb.generatingsalt saltGenerator = new GeneratingSaltlb.generatingsalt();
					string strNewSalt = saltGenerator.returnrandomstring();
					Session["saltvalue"] = strNewSalt;
					CryptoSysAPI.Md5 md5New = CryptoSysAPI.Md5.Instance();
					md5New.Init();
					md5New.AddData(strNewSalt);
					string strNewHash = md5New.HexDigest().ToUpper();
					cookie = new System.Web.HttpCookie("testvalue");
					cookie.Value = strNewHash;
					Response.Cookies.Add(cookie);
				}
			}

			// The app setting holds the connection string Base64-encoded; the decoded bytes are
			// read as ASCII.
			byte[] connectionBytes = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			Connection = Encoding.ASCII.GetString(connectionBytes);
			Conn = new SqlConnection(Connection);
			// Convert.ToInt32 turns a missing parameter into 0, which getverifiedDetails answers
			// with error 100; a non-numeric value throws here, before the try block.
			intfillingID = Convert.ToInt32(Request.QueryString["Filling_id"]);
			try
			{
				Conn.Open();
				
				// The filing's scrip is found through the user who submitted it; if no row comes
				// back, scripID keeps its previous value, 0 on a fresh page.
				strQuery="SELECT SCRIP_ID FROM ZALVITRO_USER_MASTER WHERE USER_ID IN (SELECT USER_ID FROM ZALVITRO_SHAREHOLDING_MASTER WHERE FILLING_ID =" + intfillingID+")";
				scmdShareholding= new SqlCommand(strQuery,Conn);
				drShareholding=scmdShareholding.ExecuteReader();
				if(drShareholding.Read())
				{
					scripID = (long)drShareholding.GetSqlDecimal(0);
				}
				drShareholding.Close();
				
				lblscripCode.Text = scripID.ToString();
				
				strQuery="select scrip_name from zalvitro_company_master where scrip_id=" + scripID ;
				scmdShareholding= new SqlCommand(strQuery,Conn);
				drShareholding=scmdShareholding.ExecuteReader();
				if(drShareholding.Read())
				{
					lblcompName.Text =  drShareholding.GetString(0);
				}
				drShareholding.Close();
				
				// Style 107 formats the date as month name, day and year; the while loop keeps the
				// last row if there are several.
				strQuery="select convert(varchar,Quarter_Ended,107)  from zalvitro_shareholding_master where filling_id ="+ intfillingID;
				scmdShareholding= new SqlCommand(strQuery,Conn);
				drShareholding=scmdShareholding.ExecuteReader();
				while(drShareholding.Read())
				{
					lblquarterEnded.Text =  drShareholding.GetString(0);
				}
				drShareholding.Close();
				Shareholding_Details sd = new Shareholding_Details();
				// Closed before getverifiedDetails, which opens Conn itself; opening an already
				// open connection would throw.
				Conn.Close();
				sd = getverifiedDetails(intfillingID);
				
				// Everything below reads the tree by fixed positions: headlines 0 to 5 in the
				// order the headline query returned them, record positions inside each category,
				// and category 0's record names as column titles. errorCode is not checked here,
				// so a tree with fewer headlines, categories or records than used here throws and
				// ends in the catch below.
				lblheadlinecode.Text=sd.headlineDetails[0].headlineCode;
				lblheadline.Text=sd.headlineDetails[0].headlineName;
				
				// Record names 0 to 5 become the first six column titles; a DataTable rejects two
				// columns with the same name, so these names must differ.
				DataColumn myDataColumn0 = new DataColumn(
					sd.headlineDetails[0].categoryDetails[0].recordDetails[0].recordName);
				dtTable.Columns.Add( myDataColumn0 );

				DataColumn myDataColumn1 = new DataColumn(
					sd.headlineDetails[0].categoryDetails[0].recordDetails[1].recordName);
				dtTable.Columns.Add( myDataColumn1 );

				DataColumn myDataColumn2 = new DataColumn(
					sd.headlineDetails[0].categoryDetails[0].recordDetails[2].recordName);
				dtTable.Columns.Add( myDataColumn2 );

				DataColumn myDataColumn3 = new DataColumn(
					sd.headlineDetails[0].categoryDetails[0].recordDetails[3].recordName);
				dtTable.Columns.Add( myDataColumn3 );
				
				DataColumn myDataColumn4 = new DataColumn(
					sd.headlineDetails[0].categoryDetails[0].recordDetails[4].recordName);
				dtTable.Columns.Add( myDataColumn4 );

				DataColumn myDataColumn5 = new DataColumn(
					sd.headlineDetails[0].categoryDetails[0].recordDetails[5].recordName);
				dtTable.Columns.Add( myDataColumn5 );
				
				// The seventh column has a fixed title; its cells are filled from record 7 and its
				// header-row cell from record 7's name.
				DataColumn myDataColumn6 = new DataColumn("Total Shareholding as a Percentage of total number of shares" +
					"    ");
				dtTable.Columns.Add( myDataColumn6 );
				

				// This extra first row acts as a second header line: it puts the names of records
				// 6 and 7 under the last two columns and leaves the other cells empty.
				DataRow drHeader = dtTable.NewRow();

				drHeader[5] = sd.headlineDetails[0].categoryDetails[0].recordDetails[6].recordName;
				drHeader[6] = sd.headlineDetails[0].categoryDetails[0].recordDetails[7].recordName;
				dtTable.Rows.Add( drHeader );

				
				for(int i=0;i<sd.headlineDetails[0].categoryDetails.Length;i++)
				{
					DataRow dr = dtTable.NewRow();	
					// Rows whose code is (A), (B) or (C) get their code and name wrapped in <b>
					// tags, which the grid receives as part of the cell text.
					if (sd.headlineDetails[0].categoryDetails[i].categoryCode == "(A)" 
						|| sd.headlineDetails[0].categoryDetails[i].categoryCode == "(B)" 
						|| sd.headlineDetails[0].categoryDetails[i].categoryCode == "(C)") 
					{
						dr[0] = "<b>" + sd.headlineDetails[0].categoryDetails[i].categoryCode + "</b>" ;
						dr[1] = "<b>" + sd.headlineDetails[0].categoryDetails[i].CategoryName + "</b>";
					}
					else
					{
						dr[0] = sd.headlineDetails[0].categoryDetails[i].categoryCode;
						dr[1] = sd.headlineDetails[0].categoryDetails[i].CategoryName;								
					}

					// Columns 2 to 6 take records 2, 3, 4, 6 and 7, so record 5 is never shown and
					// columns 5 and 6 line up with the names put in the header row.
					dr[2] = sd.headlineDetails[0].categoryDetails[i].recordDetails[2].recordValue;
					dr[3] = sd.headlineDetails[0].categoryDetails[i].recordDetails[3].recordValue;
					dr[4] = sd.headlineDetails[0].categoryDetails[i].recordDetails[4].recordValue;
					dr[5] = sd.headlineDetails[0].categoryDetails[i].recordDetails[6].recordValue;
					dr[6] = sd.headlineDetails[0].categoryDetails[i].recordDetails[7].recordValue;
					dtTable.Rows.Add( dr );
				}


				dgShareholding.DataSource = dtTable;
				dgShareholding.DataBind();



				// The next five grids follow one pattern for headlines 1 to 5: column titles from
				// the first category's record names, then a serial number, the category name and
				// the record values per row.
				DataTable myDataTable1 = new DataTable("newsharedoldingS");

				lblheadlinecode1.Text=sd.headlineDetails[1].headlineCode;
				lblheadline1.Text=sd.headlineDetails[1].headlineName;
				
				DataColumn myDataColumn21 = new DataColumn(
					sd.headlineDetails[1].categoryDetails[0].recordDetails[0].recordName);
				myDataTable1.Columns.Add( myDataColumn21 );

				DataColumn myDataColumn31 = new DataColumn(
					sd.headlineDetails[1].categoryDetails[0].recordDetails[1].recordName);
				myDataTable1.Columns.Add( myDataColumn31 );

				DataColumn myDataColumn41 = new DataColumn(
					sd.headlineDetails[1].categoryDetails[0].recordDetails[2].recordName);
				myDataTable1.Columns.Add( myDataColumn41 );

				DataColumn myDataColumn51 = new DataColumn(
					sd.headlineDetails[1].categoryDetails[0].recordDetails[3].recordName);
				myDataTable1.Columns.Add( myDataColumn51 );

				// The serial number advances only for categories whose record 1 is empty; a row
				// with an empty name or named Total has its number blanked. For two holders
				// followed by a Total row, all with record 1 empty, the rows read 1, 2 and blank,
				// and the counter has still reached 3.
				int counter1=0;
				for(int i=0;i<sd.headlineDetails[1].categoryDetails.Length;i++)
				{
					DataRow dr1 = myDataTable1.NewRow();	
					
					if (sd.headlineDetails[1].categoryDetails[i].recordDetails[1].recordValue.ToString() == "")
					{
						counter1 +=1;
						dr1[0] = counter1;
					}

										
					dr1[1] = sd.headlineDetails[1].categoryDetails[i].CategoryName;
					if (dr1[1].ToString() == "") dr1[0] = "";
					if (dr1[1].ToString() == "Total")
					{
						dr1[1] = "<b>" + sd.headlineDetails[1].categoryDetails[i].CategoryName + "</b>";
						dr1[0] = "";		
					}
					// The first two columns reuse the titles of records 0 and 1 but hold the
					// serial number and name; records 2 and 3 fill the value columns.
					dr1[2] = sd.headlineDetails[1].categoryDetails[i].recordDetails[2].recordValue;
					dr1[3] = sd.headlineDetails[1].categoryDetails[i].recordDetails[3].recordValue;
					myDataTable1.Rows.Add( dr1 );
				}


				dgShareholding1.DataSource = myDataTable1;
				dgShareholding1.DataBind();
				
				DataTable myDataTable2 = new DataTable("newsharedoldingS1");

				lblheadlinecode2.Text=sd.headlineDetails[2].headlineCode;
				lblheadline2.Text=sd.headlineDetails[2].headlineName;

				// This grid shows headline 2's rows but takes its column titles from headline 1's
				// first category.
				DataColumn myDataColumn23 = new DataColumn(
					sd.headlineDetails[1].categoryDetails[0].recordDetails[0].recordName);
				myDataTable2.Columns.Add( myDataColumn23 );

				DataColumn myDataColumn33 = new DataColumn(
					sd.headlineDetails[1].categoryDetails[0].recordDetails[1].recordName);
				myDataTable2.Columns.Add( myDataColumn33 );

				DataColumn myDataColumn43 = new DataColumn(
					sd.headlineDetails[1].categoryDetails[0].recordDetails[2].recordName);
				myDataTable2.Columns.Add( myDataColumn43 );

				DataColumn myDataColumn53 = new DataColumn(
					sd.headlineDetails[1].categoryDetails[0].recordDetails[3].recordName);
				myDataTable2.Columns.Add( myDataColumn53 );

				// counter1 is reset so each grid numbers its rows from 1.
				counter1=0;
				for(int i=0;i<sd.headlineDetails[2].categoryDetails.Length;i++)
				{
					DataRow dr1 = myDataTable2.NewRow();	
					
					if (sd.headlineDetails[2].categoryDetails[i].recordDetails[1].recordValue.ToString() == "")
					{
						counter1 +=1;
						dr1[0] = counter1;
					}

										
					dr1[1] = sd.headlineDetails[2].categoryDetails[i].CategoryName;
					if (dr1[1].ToString() == "") dr1[0] = "";
					if (dr1[1].ToString() == "Total")
					{
						dr1[1] = "<b>" + sd.headlineDetails[2].categoryDetails[i].CategoryName + "</b>";
						dr1[0] = "";		
					}
					dr1[2] = sd.headlineDetails[2].categoryDetails[i].recordDetails[2].recordValue;
					dr1[3] = sd.headlineDetails[2].categoryDetails[i].recordDetails[3].recordValue;
					myDataTable2.Rows.Add( dr1 );
				}


				dgshareholding2.DataSource = myDataTable2;
				dgshareholding2.DataBind();
				

				DataTable myDataTable3 = new DataTable("newsharedoldingS2");
				lblheadlinecode3.Text=sd.headlineDetails[3].headlineCode;
				lblheadline3.Text=sd.headlineDetails[3].headlineName;

				DataColumn myDataColumn231 = new DataColumn(
					sd.headlineDetails[3].categoryDetails[0].recordDetails[0].recordName);
				myDataTable3.Columns.Add( myDataColumn231 );

				DataColumn myDataColumn331 = new DataColumn(
					sd.headlineDetails[3].categoryDetails[0].recordDetails[1].recordName);
				myDataTable3.Columns.Add( myDataColumn331 );

				DataColumn myDataColumn431 = new DataColumn(
					sd.headlineDetails[3].categoryDetails[0].recordDetails[2].recordName);
				myDataTable3.Columns.Add( myDataColumn431 );

				DataColumn myDataColumn531 = new DataColumn(
					sd.headlineDetails[3].categoryDetails[0].recordDetails[3].recordName);
				myDataTable3.Columns.Add( myDataColumn531 );

				counter1=0;
				for(int i=0;i<sd.headlineDetails[3].categoryDetails.Length;i++)
				{
					DataRow dr1 = myDataTable3.NewRow();	
					
					if (sd.headlineDetails[3].categoryDetails[i].recordDetails[1].recordValue.ToString() == "")
					{
						counter1 +=1;
						dr1[0] = counter1;
					}

										
					dr1[1] = sd.headlineDetails[3].categoryDetails[i].CategoryName;
					if (dr1[1].ToString() == "") dr1[0] = "";
					if (dr1[1].ToString() == "Total")
					{
						dr1[1] = "<b>" + sd.headlineDetails[3].categoryDetails[i].CategoryName + "</b>";
						dr1[0] = "";		
					}
					dr1[2] = sd.headlineDetails[3].categoryDetails[i].recordDetails[2].recordValue;
					dr1[3] = sd.headlineDetails[3].categoryDetails[i].recordDetails[3].recordValue;
					myDataTable3.Rows.Add( dr1 );
				}



				dgshareholding3.DataSource = myDataTable3;
				dgshareholding3.DataBind();
				

				// Headlines 4 and 5 use five columns, adding record 4 to the values.
				DataTable myDataTable4 = new DataTable("newsharedoldingS3");

				lblheadlinecode4.Text=sd.headlineDetails[4].headlineCode;
				lblheadline4.Text=sd.headlineDetails[4].headlineName;

				DataColumn myDataColumn231s = new DataColumn(
					sd.headlineDetails[4].categoryDetails[0].recordDetails[0].recordName);
				myDataTable4.Columns.Add( myDataColumn231s );

				DataColumn myDataColumn331s = new DataColumn(
					sd.headlineDetails[4].categoryDetails[0].recordDetails[1].recordName);
				myDataTable4.Columns.Add( myDataColumn331s );

				DataColumn myDataColumn431s = new DataColumn(
					sd.headlineDetails[4].categoryDetails[0].recordDetails[2].recordName);
				myDataTable4.Columns.Add( myDataColumn431s );

				DataColumn myDataColumn531s = new DataColumn(
					sd.headlineDetails[4].categoryDetails[0].recordDetails[3].recordName);
				myDataTable4.Columns.Add( myDataColumn531s );

				DataColumn myDataColumn61 = new DataColumn(
					sd.headlineDetails[4].categoryDetails[0].recordDetails[4].recordName);
				myDataTable4.Columns.Add( myDataColumn61 );


				counter1=0;
				for(int i=0;i<sd.headlineDetails[4].categoryDetails.Length;i++)
				{
					DataRow dr1 = myDataTable4.NewRow();	
					
					if (sd.headlineDetails[4].categoryDetails[i].recordDetails[1].recordValue.ToString() == "")
					{
						counter1 +=1;
						dr1[0] = counter1;
					}

										
					dr1[1] = sd.headlineDetails[4].categoryDetails[i].CategoryName;
					if (dr1[1].ToString() == "") dr1[0] = "";
					if (dr1[1].ToString() == "Total")
					{
						dr1[1] = "<b>" + sd.headlineDetails[4].categoryDetails[i].CategoryName + "</b>";
						dr1[0] = "";		
					}
					dr1[2] = sd.headlineDetails[4].categoryDetails[i].recordDetails[2].recordValue;
					dr1[3] = sd.headlineDetails[4].categoryDetails[i].recordDetails[3].recordValue;
					dr1[4] = sd.headlineDetails[4].categoryDetails[i].recordDetails[4].recordValue;
					myDataTable4.Rows.Add( dr1 );
				}


				dgshareholding4.DataSource = myDataTable4;
				dgshareholding4.DataBind();
				

				DataTable myDataTable5 = new DataTable("newsharedoldingS3");

				lblheadlinecode5.Text=sd.headlineDetails[5].headlineCode;
				lblheadline5.Text=sd.headlineDetails[5].headlineName;

				DataColumn myDataColumn2311 = new DataColumn(
					sd.headlineDetails[5].categoryDetails[0].recordDetails[0].recordName);
				myDataTable5.Columns.Add( myDataColumn2311 );

				DataColumn myDataColumn3311 = new DataColumn(
					sd.headlineDetails[5].categoryDetails[0].recordDetails[1].recordName);
				myDataTable5.Columns.Add( myDataColumn3311 );

				DataColumn myDataColumn4311 = new DataColumn(
					sd.headlineDetails[5].categoryDetails[0].recordDetails[2].recordName);
				myDataTable5.Columns.Add( myDataColumn4311 );

				DataColumn myDataColumn5311 = new DataColumn(
					sd.headlineDetails[5].categoryDetails[0].recordDetails[3].recordName);
				myDataTable5.Columns.Add( myDataColumn5311 );

				DataColumn myDataColumn63 = new DataColumn(
					sd.headlineDetails[5].categoryDetails[0].recordDetails[4].recordName);
				myDataTable5.Columns.Add( myDataColumn63 );

				counter1=0;
				for(int i=0;i<sd.headlineDetails[5].categoryDetails.Length;i++)
				{
					DataRow dr1 = myDataTable5.NewRow();	
					
					if (sd.headlineDetails[5].categoryDetails[i].recordDetails[1].recordValue.ToString() == "")
					{
						counter1 +=1;
						dr1[0] = counter1;
					}

										
					dr1[1] = sd.headlineDetails[5].categoryDetails[i].CategoryName;
					if (dr1[1].ToString() == "") dr1[0] = "";
					if (dr1[1].ToString() == "Total")
					{
						dr1[1] = "<b>" + sd.headlineDetails[5].categoryDetails[i].CategoryName + "</b>";
						dr1[0] = "";		
					}
					dr1[2] = sd.headlineDetails[5].categoryDetails[i].recordDetails[2].recordValue;
					dr1[3] = sd.headlineDetails[5].categoryDetails[i].recordDetails[3].recordValue;
					dr1[4] = sd.headlineDetails[5].categoryDetails[i].recordDetails[4].recordValue;
					myDataTable5.Rows.Add( dr1 );
				}


				dgshareholding5.DataSource = myDataTable5;
				dgshareholding5.DataBind();
				

				// The functions named here must exist in the page's script; they run in the
				// browser when the buttons are clicked.
				cmdReject.Attributes.Add("onclick","msgBoxReject()");
				cmdApprove.Attributes.Add("onclick","msgBoxApprove()");
			}
			catch(Exception ex)
			{
				
				// Any failure above, including a tree shorter than the positions used, ends here
				// with message and stack trace passed to MessageBox.Show, and grids not yet bound
				// stay empty.
				MessageBox.Show(ex.Message + ex.StackTrace );
				 
			}
			finally
			{
				Conn.Close();
			}
		}




		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load and the button handlers before base.OnInit, so
		/// they are in place when the page raises its Load and postback events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgShareholding.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgShareholding_ItemDataBound);
			this.cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
			this.cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region getverifiedDetails
		/// <summary>
		/// Builds the full filing tree with one query per headline, category and record: headlines
		/// from sh_headline_master, then per headline either the master categories relabelled from
		/// the scrip's saved categories (type M) or the saved categories alone, and for each
		/// category its record definitions and the values stored for this filing in the scrip's own
		/// zalvitro_&lt;scrip&gt;_sh table. Conn must be closed on entry, since this opens it.
		/// Nothing is thrown: id 0 sets errorCode 100, any exception sets 101, and the tree is
		/// returned as far as it got.
		/// </summary>
		public Shareholding_Details getverifiedDetails(int intfillingID)
		{
			SqlCommand scmdShareholding;
			SqlDataReader drShareholding;
			SqlDataAdapter daShareholding;
			
			string strCombine="";
			Shareholding_Details shareDetails = new Shareholding_Details();
			int count=0;
			try
			{
				Conn.Open();
				if(intfillingID != 0)
				{
					
					strCombine="";
					// Style 101 gives mm/dd/yyyy, the form written into the XML's DateEnd;
					// Page_Load uses style 107 for display instead.
					strCombine="select convert(varchar,Quarter_Ended,101) from zalvitro_shareholding_master where filling_id ="+ intfillingID;
					scmdShareholding= new SqlCommand(strCombine,Conn);
					drShareholding=scmdShareholding.ExecuteReader();
					while(drShareholding.Read())
					{
						shareDetails.quaterlyEnded = drShareholding.GetString(0);
					}
					drShareholding.Close();

					// Uses the page's fields rather than the locals, so the page's scripID is
					// updated here; the per-scrip table names below are built from it.
					strQuery="SELECT SCRIP_ID FROM ZALVITRO_USER_MASTER WHERE USER_ID IN (SELECT USER_ID FROM ZALVITRO_SHAREHOLDING_MASTER WHERE FILLING_ID =" + intfillingID+")";
					this.scmdShareholding= new SqlCommand(strQuery,Conn);
					this.drShareholding=this.scmdShareholding.ExecuteReader();
					if(this.drShareholding.Read())
					{
						scripID = (long)this.drShareholding.GetSqlDecimal(0);
					}
					this.drShareholding.Close();
				
					strCombine="";
					strCombine="select scrip_name from zalvitro_company_master where scrip_id=" + scripID ;
					scmdShareholding= new SqlCommand(strCombine,Conn);
					drShareholding=scmdShareholding.ExecuteReader();
					while(drShareholding.Read())
					{
						shareDetails.scripName =  drShareholding.GetString(0);
					}
					drShareholding.Close();
					

					strCombine="";
					strCombine="select count(*) from sh_headline_master ";
					scmdShareholding= new SqlCommand(strCombine,Conn);
					int count7=0;
					// COUNT(*) returns an int, so the cast holds; with no headlines a one-slot
					// array with an empty headline is kept and the per-headline loop below does
					// nothing.
					count7=(int)scmdShareholding.ExecuteScalar();
					if (count7>0)
					{
						shareDetails.headlineDetails = new Headline_Details[count7];
					}
					else
					{
						shareDetails.headlineDetails = new Headline_Details[1];
						shareDetails.headlineDetails[0] = new Headline_Details();
					}


					
					int i=0;
					strCombine="";
					// The query has no ORDER BY, so the headline positions that Page_Load and
					// CreateXML use as fixed section numbers follow the order the server returns;
					// i fills slots in read order up to the count just read.
					strCombine="select headline_id ,name ,headline_type ,isactive,date_added ,headline_rank,headline_code from sh_headline_master " ;
					scmdShareholding= new SqlCommand(strCombine,Conn);
					drShareholding=scmdShareholding.ExecuteReader();
					while(drShareholding.Read())
					{
						shareDetails.headlineDetails[i] = new Headline_Details();

						// A null column leaves that field at its default.
						if(!drShareholding.IsDBNull(0))
							shareDetails.headlineDetails[i].headlineID = (long)drShareholding.GetSqlDecimal(0) ;
						
						if(!drShareholding.IsDBNull(1))
							shareDetails.headlineDetails[i].headlineName = drShareholding.GetString(1) ;
						
						if(!drShareholding.IsDBNull(2))
							shareDetails.headlineDetails[i].headlineType = drShareholding.GetString(2) ;
						
						if(!drShareholding.IsDBNull(3))
							shareDetails.headlineDetails[i].isActive = (bool)drShareholding.GetSqlBoolean(3) ;
						
						if(!drShareholding.IsDBNull(4))
							shareDetails.headlineDetails[i].dateAdded = drShareholding.GetDateTime(4).ToString() ;
						
						if(!drShareholding.IsDBNull(5))
							shareDetails.headlineDetails[i].headlineRank = (long)drShareholding.GetSqlDecimal(5) ;

						if(!drShareholding.IsDBNull(6))
							shareDetails.headlineDetails[i].headlineCode = drShareholding.GetString(6) ;

						i++;
					}
					drShareholding.Close();


							
					int j=0;
					
					string type="";
					#region loop-1
					// The type is read again per headline by id rather than taken from
					// headlineType already loaded; an empty result leaves type empty and takes the
					// non-M branch.
					for(j=0;j<count7;j++)
					{
						strCombine="";
						strCombine="select headline_type from sh_headline_master where headline_id=" +
							shareDetails.headlineDetails[j].headlineID + "";
						scmdShareholding= new SqlCommand(strCombine,Conn);
						drShareholding=scmdShareholding.ExecuteReader();
						type="";
						while(drShareholding.Read())
						{
							type =  drShareholding.GetString(0);
						}
						drShareholding.Close();

						// Type M headlines take their category list from sh_main_category_master,
						// the same for every scrip, and only their names from this filing's saved
						// categories.
						if(type == "M")
						{
							strCombine="";
							strCombine="select count(*) from sh_main_category_master where headline_id ="+ shareDetails.headlineDetails[j].headlineID;
							SqlCommand scmdShareholding1= new SqlCommand(strCombine,Conn);
							int count1=0;
							count1=(int)scmdShareholding1.ExecuteScalar();
							if(count1>0)
								shareDetails.headlineDetails[j].categoryDetails = new Category_Details[count1];
							else
							{
								shareDetails.headlineDetails[j].categoryDetails = new Category_Details[1];
								shareDetails.headlineDetails[j].categoryDetails[0] = new Category_Details();
							}

							
							int k1=0;						
							strCombine="";
							// Counts and then reads the saved main categories of this headline and
							// filing from the scrip's own table; catDetails is sized by that count
							// and holds each saved row's maincategoryid as its id, so it can be
							// matched against master ids below.
							strCombine="select count(*) from sh_" + scripID +"_category where headline_id="+ 
								shareDetails.headlineDetails[j].headlineID + " and ismain=1 and filing_id="+intfillingID+"";
							scmdShareholding= new SqlCommand(strCombine,Conn);
							int countCatOld=0;
							countCatOld=(int)scmdShareholding.ExecuteScalar();							
							strCombine="";
							strCombine="select category_id,name,maincategoryid from sh_" + scripID +"_category where headline_id="+ 
								shareDetails.headlineDetails[j].headlineID + " and ismain=1 and filing_id="+intfillingID+"";
							scmdShareholding= new SqlCommand(strCombine,Conn);
							drShareholding=scmdShareholding.ExecuteReader();
							
							Category_Details[] catDetails = new Category_Details[countCatOld];

							int c=0;	
							while(drShareholding.Read())
							{
								catDetails[c]= new Category_Details();
								catDetails[c].categoryID = drShareholding.GetString(2);
								catDetails[c].CategoryName = drShareholding.GetString(1);
								c++;
							}
							drShareholding.Close();

							
							strCombine="";
							strCombine="select category_id,code,rank,category_under,category_name,ismandatory,isheading,comments from sh_main_category_master where headline_id =" + 
								shareDetails.headlineDetails[j].headlineID + " order by rank" ;

							// Master categories in rank order; k1 moves in step with k, so the
							// array sized by the master count fits every row.
							daShareholding = new SqlDataAdapter(strCombine,Conn);
							DataSet dsCategory = new DataSet();
							daShareholding.Fill(dsCategory,"Category");							


							#region loop-2
							int from=0;
							for(int k=0;k<dsCategory.Tables["Category"].Rows.Count;k++)
							{
								shareDetails.headlineDetails[j].categoryDetails[k1]= new Category_Details();
								shareDetails.headlineDetails[j].categoryDetails[k1].categoryID =
									dsCategory.Tables["Category"].Rows[k][0].ToString();

								// A saved category with the same id sets the name; for each saved
								// category whose id differs, the master row's code, rank, parent,
								// mandatory and heading flags, comments and name are copied. With
								// no saved categories at all, only the id is set.
								for(int l=0;l<countCatOld;l++)
								{
									if (shareDetails.headlineDetails[j].categoryDetails[k1].categoryID == 
										catDetails[l].categoryID)
									{
										shareDetails.headlineDetails[j].categoryDetails[k1].CategoryName = 
											catDetails[l].CategoryName ;
									}
									else
									{
										shareDetails.headlineDetails[j].categoryDetails[k1].categoryCode =
											dsCategory.Tables["Category"].Rows[k][1].ToString();
										shareDetails.headlineDetails[j].categoryDetails[k1].categoryRank =
											Convert.ToInt32(dsCategory.Tables["Category"].Rows[k][2]);
										shareDetails.headlineDetails[j].categoryDetails[k1].categoryUnder =
											dsCategory.Tables["Category"].Rows[k][3].ToString();

										if (shareDetails.headlineDetails[j].categoryDetails[k1].categoryID != 
											catDetails[l].categoryID)
										{
											shareDetails.headlineDetails[j].categoryDetails[k1].CategoryName =
												dsCategory.Tables["Category"].Rows[k][4].ToString();
										}
										// For example, with saved entries P and Q in read order,
										// the first "-" row is named from P and the second from Q,
										// whatever their ids.
										if (dsCategory.Tables["Category"].Rows[k][4].ToString()=="-")
										{
											shareDetails.headlineDetails[j].categoryDetails[k1].CategoryName = catDetails[from].CategoryName;
										}
											
										shareDetails.headlineDetails[j].categoryDetails[k1].isMandatory = 
											Convert.ToBoolean(dsCategory.Tables["Category"].Rows[k][5]);
										shareDetails.headlineDetails[j].categoryDetails[k1].isHeading =
											Convert.ToBoolean(dsCategory.Tables["Category"].Rows[k][6]);
										shareDetails.headlineDetails[j].categoryDetails[k1].Commnets =
											dsCategory.Tables["Category"].Rows[k][7].ToString();
									}
								}
								// each placeholder row takes the next saved name once
								if (dsCategory.Tables["Category"].Rows[k][4].ToString()=="-")
									from++;
								

								strCombine="";
								// Every category of the headline gets the same record list: the
								// count and ids come from sh_headline_record_master for the
								// headline, in record_rank order, and are read again for each
								// category.
								strCombine="select count(*) from sh_headline_record_master where headline_id =" +
									shareDetails.headlineDetails[j].headlineID;
								scmdShareholding= new SqlCommand(strCombine,Conn);
								SqlDataAdapter daCount;				
								DataSet dsCount = new DataSet();
								daCount = new SqlDataAdapter(strCombine,Conn);						
								daCount.Fill(dsCount,"dcount");
								count=0;
								count=Convert.ToInt32(dsCount.Tables["dcount"].Rows[0][0]);
								
								// With no records a single empty record is kept, and the loop
								// below does nothing because count is 0.
								if(count>0)
								{
									shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails = 
										new Record_Details_SP[count];
								}
								else
								{
									shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails = 
										new Record_Details_SP[1];
									shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[0] =
										new Record_Details_SP();
								}
								
								strCombine="select record_id from sh_headline_record_master where headline_id=" + 
									shareDetails.headlineDetails[j].headlineID + " order by record_rank";
								int iCountRecodDetails=0;
								long[] lCountRecodDetails=new long[count];

								SqlDataAdapter daRecordDeatils;				
								DataSet dsRecordDeatils = new DataSet();
								daRecordDeatils = new SqlDataAdapter(strCombine,Conn);						
								daRecordDeatils.Fill(dsRecordDeatils,"RecordTable");

								for(int rd1=0;rd1<dsRecordDeatils.Tables["RecordTable"].Rows.Count;rd1++)
								{
									lCountRecodDetails[iCountRecodDetails] = Convert.ToInt32(dsRecordDeatils.Tables["RecordTable"].Rows[rd1][0]);
									iCountRecodDetails ++;
								}
								
								for(int m=0;m<count;m++)
								{						
									strCombine="";
									// Each record's definition is a one-row lookup; if no row
									// matches, the record stays a fresh Record_Details_SP without
									// id or name.
									strCombine="select record_id,record_name,record_count ,record_under,date_added,comments,isserialno,iscategoryrecord,record_rank,isstring  from sh_record_master where record_id="+lCountRecodDetails[m];
									daShareholding = new SqlDataAdapter(strCombine,Conn);
					
									DataSet dsTable = new DataSet();
									daShareholding.Fill(dsTable,"dtable");

									shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m] = 
										new Record_Details_SP();
									for(int l=0;l<dsTable.Tables["dtable"].Rows.Count;l++)
									{
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].recordID = 
											Convert.ToInt32(dsTable.Tables["dtable"].Rows[l]["record_id"]);
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].recordName = 
											dsTable.Tables["dtable"].Rows[l]["record_name"].ToString();
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].recordCount = 
											Convert.ToInt32(dsTable.Tables["dtable"].Rows[l]["record_count"]);
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].recordUnder = 
											Convert.ToInt32(dsTable.Tables["dtable"].Rows[l]["record_under"]);
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].dateAdded = 
											dsTable.Tables["dtable"].Rows[l]["date_added"].ToString();
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].Comments = 
											dsTable.Tables["dtable"].Rows[l]["comments"].ToString();
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].isSerialNo = 
											Convert.ToBoolean(dsTable.Tables["dtable"].Rows[l]["isserialno"]);
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].isCategoryRecord = 
											Convert.ToBoolean(dsTable.Tables["dtable"].Rows[l]["iscategoryrecord"]);
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].recordRank = 
											Convert.ToInt32(dsTable.Tables["dtable"].Rows[l]["record_rank"]);
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].isString = 
											Convert.ToBoolean(dsTable.Tables["dtable"].Rows[l]["isstring"]);
									}	
									strCombine="";							
									// The record is named by category 0's record at the same
									// position, which holds the same id since every category here
									// got the same list; the category id goes in as a parameter
									// because it is held as a string.
									strCombine="select record_value from zalvitro_" + scripID + "_sh where " +
										"filing_id=" + intfillingID + " and " +
										" headline_id ="+ shareDetails.headlineDetails[j].headlineID + " and " +
										" record_id =" + shareDetails.headlineDetails[j].categoryDetails[0].recordDetails[m].recordID + " and " +
										" category_id = @categoryId ";

									scmdShareholding= new SqlCommand(strCombine,Conn);
									scmdShareholding.Parameters.AddWithValue("@categoryId", shareDetails.headlineDetails[j].categoryDetails[k1].categoryID);
									drShareholding=scmdShareholding.ExecuteReader();

									// If several rows match, the last non-null value wins; with no
									// row or only nulls the value keeps its default.
									while(drShareholding.Read())
									{
										if(!drShareholding.IsDBNull(0))
											shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].recordValue = 
												drShareholding.GetString(0);
										
									}
									drShareholding.Close();
									// isNull is set only when the value equals the empty string
									// after the lookup.
									if (shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].recordValue=="")
										shareDetails.headlineDetails[j].categoryDetails[k1].recordDetails[m].isNull=true;
									
								}
								
								k1++;
							}//(k)
							#endregion
						}
						else
						{
							
							// Other headline types list only this filing's saved categories in
							// rank order, each with the records actually stored for it.
							int j1=j;

							strCombine="";
							// Counts all saved categories of the headline for the filing, main or
							// not; with none, one empty category is kept and the while loop does
							// not run.
							strCombine="select count(*) from sh_" + scripID + "_category  where headline_id =" + shareDetails.headlineDetails[j].headlineID +
								" and filing_id = " + intfillingID + " " ;
							scmdShareholding= new SqlCommand(strCombine,Conn);
							int count1=0;
							count1=(int)scmdShareholding.ExecuteScalar();
							if (count1>0)
							{
								shareDetails.headlineDetails[j].categoryDetails = new Category_Details[count1];
							}
							else
							{
								shareDetails.headlineDetails[j].categoryDetails = new Category_Details[1];
								shareDetails.headlineDetails[j].categoryDetails[0] = new Category_Details();
							}


							int k=0;
							// k advances inside the for loop, once per category row, so one pass
							// fills every slot and leaves k equal to count1, which ends the while;
							// with count1 of 3 the query runs once and fills slots 0, 1 and 2.
							while(k<count1)
							{
								strCombine="";
								strCombine="select category_id,name,rank from sh_" + scripID+ "_category where headline_id =" + 
									shareDetails.headlineDetails[j1].headlineID +" and filing_id = " + intfillingID + " order by rank";
								daShareholding = new SqlDataAdapter(strCombine,Conn);
					
								DataSet dsCategory = new DataSet();
								daShareholding.Fill(dsCategory,"Category");

								for(int l=0;l<dsCategory.Tables["Category"].Rows.Count;l++)
								{
									shareDetails.headlineDetails[j].categoryDetails[k]= new Category_Details();
									shareDetails.headlineDetails[j].categoryDetails[k].categoryID = 
										dsCategory.Tables["Category"].Rows[l][0].ToString();
									shareDetails.headlineDetails[j].categoryDetails[k].CategoryName = 
										dsCategory.Tables["Category"].Rows[l][1].ToString();
									shareDetails.headlineDetails[j].categoryDetails[k].categoryRank = 
										Convert.ToInt32(dsCategory.Tables["Category"].Rows[l][2]);

									strCombine="";
									// Sizes the record array by counting stored rows for this
									// headline and category; the ids themselves are read next,
									// limited to this filing and ordered by Record_Rank.
									strCombine="select count(record_id) from zalvitro_" + scripID +"_sh where headline_id=" + shareDetails.headlineDetails[j].headlineID + 
										" and category_id=@categoryId";
									scmdShareholding= new SqlCommand(strCombine,Conn);
									scmdShareholding.Parameters.AddWithValue("@categoryId", shareDetails.headlineDetails[j].categoryDetails[k].categoryID);
									count=(int)scmdShareholding.ExecuteScalar();

									if(count>0)
									{
										shareDetails.headlineDetails[j].categoryDetails[k].recordDetails = new Record_Details_SP[count];
									}
									else
									{
										shareDetails.headlineDetails[j].categoryDetails[k].recordDetails = new Record_Details_SP[1];
										shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[0] = new Record_Details_SP();
									}
									
									strCombine="";
									strCombine="select record_id from zalvitro_" + scripID +"_sh " +
									" where headline_id=" + 
										shareDetails.headlineDetails[j].headlineID + " and category_id=@categoryId" + 
										" and  filing_id=" + intfillingID + " order by Record_Rank";


									int iCountRecodDetails=0;
									long[] lCountRecodDetails=new long[count];
									SqlDataAdapter daRecordDeatils;				
									DataSet dsRecordDeatils = new DataSet();
									daRecordDeatils = new SqlDataAdapter(strCombine,Conn);						
									daRecordDeatils.SelectCommand.Parameters.AddWithValue("@categoryId", shareDetails.headlineDetails[j].categoryDetails[k].categoryID);
									daRecordDeatils.Fill(dsRecordDeatils,"RecordTable");

									for(int rd1=0;rd1<dsRecordDeatils.Tables["RecordTable"].Rows.Count;rd1++)
									{
										lCountRecodDetails[iCountRecodDetails] = Convert.ToInt32(dsRecordDeatils.Tables["RecordTable"].Rows[rd1][0]);
										iCountRecodDetails ++;
									}
									
									for(int m=0;m<count;m++)
									{
										
										strCombine="";
										strCombine="select record_id,record_name,record_count ,record_under,date_added,comments,isserialno,iscategoryrecord,record_rank,isstring  from sh_record_master where record_id="+lCountRecodDetails[m];
										daShareholding = new SqlDataAdapter(strCombine,Conn);
					
										DataSet dsTable = new DataSet();
										daShareholding.Fill(dsTable,"dtable");

										shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m] = 
											new Record_Details_SP();
										for(int n=0;n<dsTable.Tables["dtable"].Rows.Count;n++)
										{
											shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].recordID = 
												Convert.ToInt32(dsTable.Tables["dtable"].Rows[n]["record_id"]);
											shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].recordName = 
												dsTable.Tables["dtable"].Rows[n]["record_name"].ToString();
											shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].recordCount = 
												Convert.ToInt32(dsTable.Tables["dtable"].Rows[n]["record_count"]);
											shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].recordUnder = 
												Convert.ToInt32(dsTable.Tables["dtable"].Rows[n]["record_under"]);
											shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].dateAdded = 
												dsTable.Tables["dtable"].Rows[n]["date_added"].ToString();
											shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].Comments = 
												dsTable.Tables["dtable"].Rows[n]["comments"].ToString();
											shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].isSerialNo = 
												Convert.ToBoolean(dsTable.Tables["dtable"].Rows[n]["isserialno"]);
											shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].isCategoryRecord = 
												Convert.ToBoolean(dsTable.Tables["dtable"].Rows[n]["iscategoryrecord"]);
											shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].recordRank = 
												Convert.ToInt32(dsTable.Tables["dtable"].Rows[n]["record_rank"]);
											shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].isString = 
												Convert.ToBoolean(dsTable.Tables["dtable"].Rows[n]["isstring"]);
										}	
										strCombine="";							
										// Same value lookup as the M branch, but by this
										// category's own record ids, since each category here has
										// its own record list.
										strCombine="select record_value from zalvitro_" + scripID + "_sh where " +
											"filing_id=" + intfillingID + " and " +
											" headline_id ="+ shareDetails.headlineDetails[j].headlineID + " and " +
											" record_id =" + shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].recordID + " and "+
											" category_id = @categoryId ";

										scmdShareholding= new SqlCommand(strCombine,Conn);
										scmdShareholding.Parameters.AddWithValue("@categoryId", shareDetails.headlineDetails[j].categoryDetails[k].categoryID);
										drShareholding=scmdShareholding.ExecuteReader();

										while(drShareholding.Read())
										{
											if(!drShareholding.IsDBNull(0))
												shareDetails.headlineDetails[j].categoryDetails[k].recordDetails[m].recordValue = 
													drShareholding.GetString(0);
										}
										drShareholding.Close();
									}
									k++;
								}
							}
						}
					}	
					#endregion					
				}
				else
				{
					// Filing id 0, which includes a missing query parameter, is reported here
					// without querying.
					shareDetails.errorCode = 100;
					shareDetails.errorDescription = "No Latest Filling Found";
				}
			}
			catch(Exception ex)
			{
				// Any database or conversion failure becomes code 101 with message and stack
				// trace; the tree stays partly built and the finally block still closes Conn.
				shareDetails.errorCode = 101;
				shareDetails.errorDescription = ex.Message + ex.StackTrace;
			}
			finally
			{
				Conn.Close();
			}

			return shareDetails;
		}
		#endregion

		#region cmdApprove_Click
		/// <summary>
		/// Approval runs in a fixed order: mark the filing verified, find its scrip, close Conn,
		/// build and write the XML, mail the scrip's active users, move the file into
		/// ApprovedFiles, then store the file name. The move and the update rely on strFileName,
		/// which only createXMLFile sets.
		/// </summary>
		private void cmdApprove_Click(object sender, System.EventArgs e)
		{
			//approval log
			logUtility.IcerslogUtility cLog=new logUtility.IcerslogUtility();
			cLog.Activity(76);

			strType="approved";
			intfillingID = Convert.ToInt32(Request.QueryString["Filling_id"]);
			string strCombine;
			strCombine="update ZALVITRO_SHAREHOLDING_MASTER set IsVerified=1 where FILLING_ID="+intfillingID;
			
			try
			{
				Conn.Open();

				long scripID = 0 ;
				scmdShareholding= new SqlCommand(strCombine,Conn);
				scmdShareholding.ExecuteNonQuery();
				
				// The scrip is found through the filing's user; with no row the local scripID
				// stays 0.
				strQuery="select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_SHAREHOLDING_MASTER where FILLING_ID =" + intfillingID + ")";
				scmdShareholding= new SqlCommand(strQuery,Conn);
				drShareholding=scmdShareholding.ExecuteReader();
				if(drShareholding.Read())
				{
					scripID = (long)drShareholding.GetSqlDecimal(0) ;
				}
				drShareholding.Close();
				scmdShareholding.Dispose();
				// Both buttons are disabled in the returned page so it offers no second decision.
				cmdApprove.Enabled = false;
				cmdReject.Enabled = false;

				// Closed before CreateXML, whose getverifiedDetails call opens Conn again.
				Conn.Close();

				// CreateXML fills scripID, the date fields and strFileName used by the move and
				// update below, and throws if the reloaded tree reports an error.
				CreateXML(intfillingID,scripID);
				sendMailToMakerAndChecker(1,scripID);

				// Source and destination names both use the file name createXMLFile just chose.
				string path = "c:\\\\XMLFiles\\" + strFileName;
				string path2 = "c:\\\\XMLFiles\\ApprovedFiles\\" + strFileName;
				moveXML(path, path2);

				// Reopened only for the file-name update and closed again; Close on an already
				// closed connection does nothing, so the finally block may call it again.
				Conn.Open();
				string strUpdateXML;
				strUpdateXML = "update ZALVITRO_SHAREHOLDING_MASTER set XML_FILE_NAME = @fileName "+
					" where Filling_ID=" + intfillingID;
				scmdShareholding= new SqlCommand(strUpdateXML,Conn);
				scmdShareholding.Parameters.AddWithValue("@fileName", strFileName);
				scmdShareholding.ExecuteNonQuery();
				scmdShareholding.Dispose();

				Conn.Close();
			}
			catch(Exception ex)
			{				
				MessageBox.Show(ex.Message + ex.StackTrace );				 
			}
			finally
			{
				Conn.Close();
			}
		}
		#endregion

		#region moveXML
		/// <summary>
		/// Moves path to path2, replacing any file already at path2; a missing source is first
		/// created empty, so the move then leaves an empty file at path2 instead of failing. Errors
		/// are written into the response and not rethrown, so approval carries on.
		/// </summary>
		public void moveXML(string path,string path2)
		{
			try
			{
				if (!File.Exists(path)) 
				{
					using (File.Create(path))
					{}
				}
				// File.Move throws when the destination exists, hence the delete first.
				if(File.Exists(path2))
				{
					File.Delete(path2);
				}
				File.Move(path,path2);
			}
			catch(Exception e)
			{
				Response.Write(e.Message);
			}
		}
		#endregion

		#region cmdReject_Click
		/// <summary>
		/// Rejection stores the comment through a parameter, marks the filing rejected, disables
		/// both buttons and mails the scrip's active users with status 0; no XML is written.
		/// </summary>
		private void cmdReject_Click(object sender, System.EventArgs e)
		{
			//rejection log
			logUtility.IcerslogUtility cLog=new logUtility.IcerslogUtility();
			cLog.Activity(77);

			strType="rejected";
			// QueryString keys match regardless of case, so Filling_ID reads the same parameter
			// that Page_Load reads as Filling_id.
			intfillingID = Convert.ToInt32(Request.QueryString["Filling_ID"]);
			string strCombine;
			strCombine="update ZALVITRO_SHAREHOLDING_MASTER set IsRejected=1,ZALVITRO_COMMENTS =@comments where FILLING_ID="+intfillingID;
			
			try
			{
				Conn.Open();
				
				long scripID = 0 ;
				scmdShareholding= new SqlCommand(strCombine,Conn);
				scmdShareholding.Parameters.AddWithValue("@comments", txtComment.Text);
				scmdShareholding.ExecuteNonQuery();
				
				strQuery="select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_SHAREHOLDING_MASTER where FILLING_ID =" + intfillingID + ")";
				scmdShareholding= new SqlCommand(strQuery,Conn);
				drShareholding=scmdShareholding.ExecuteReader();
				if(drShareholding.Read())
				{
					scripID = (long)drShareholding.GetSqlDecimal(0) ;
				}
				drShareholding.Close();
				scmdShareholding.Dispose();

				cmdApprove.Enabled = false;
				cmdReject.Enabled = false;
				Conn.Close();
				// Called after Conn is closed; it opens its own connection, and the mail body
				// takes the reason from txtComment.
				sendMailToMakerAndChecker(0,scripID);
			}
			catch(Exception ex)
			{				
				MessageBox.Show(ex.Message + ex.StackTrace );				 
			}
			finally
			{
				Conn.Close();
			}
		}
		#endregion

		#region createXML
		/// <summary>
		/// Reloads the filing through getverifiedDetails and serialises it as a ShareHoldingPattern
		/// document with an Identifiers block and six sections, one per headline position 0 to 5,
		/// then hands the string to createXMLFile. scrip_ID only fills ScripCode; the file name
		/// uses the scripID field set during the reload.
		/// </summary>
		public void CreateXML(int intfillingID,long scrip_ID)
		{
			Shareholding_Details shareDetails = new Shareholding_Details();
			//generate sysdate
			DateTime now;
			now = DateTime.Now;
			int iDay = now.Day;
			int iMonth = now.Month;
			int iYear = now.Year;
			int iHour = now.Hour;
			int iMinute = now.Minute;
			int iSecond = now.Second;
			// Each part below ten gets a leading zero: day 5 becomes 05 and hour 9 becomes 09.
			string strDay = now.Day.ToString();
			if (iDay <= 9)  strDay = "0" + strDay;
			string strMonth = now.Month.ToString();
			if (iMonth <= 9) strMonth = "0" + strMonth;
			string strYear = now.Year.ToString();
			string strHour = now.Hour.ToString();
			if (iHour <= 9)  strHour = "0" + strHour;
			string strMinute = now.Minute.ToString();
			if (iMinute <= 9) strMinute = "0" + strMinute;
			string strSecond = now.Second.ToString();
			if (iSecond <= 9) strSecond = "0" + strSecond;
			// dtDate reads day-month-year then the time with seconds; dtFileDate packs day, month,
			// two-digit year, hour and minute with no separators, so the file name changes at most
			// once a minute.
			dtDate = strDay+"-"+strMonth+"-"+strYear + " "+strHour+":"+strMinute+":"+strSecond;
			dtFileDate = strDay+strMonth+ strYear.Substring(2,2)+strHour+strMinute;
			//end

			shareDetails = getverifiedDetails(intfillingID);
			// Any non-zero errorCode, 100 for no filing or 101 for a failed load, becomes an
			// exception carrying errorDescription, so cmdApprove_Click reaches its catch before
			// any file is written.
			if (shareDetails.errorCode != 0)
				throw new Exception(shareDetails.errorDescription);
			#region "XML CREATION"

			string xmlString = "";
			// The document is built by string concatenation; text values pass through
			// SecurityElement.Escape, which replaces &, <, >, quote and apostrophe with entities,
			// while the company name goes into CDATA and ScripCode, DateEnd and SystemDatetime are
			// inserted as they are.
			xmlString+="<?xml version='1.0' encoding='utf-8' ?> ";
			
			xmlString+="<ShareHoldingPattern>";
			xmlString+="<Identifiers>";
			xmlString+="<ScripCode>" + scrip_ID +"</ScripCode>";
			xmlString+="<CompanyName>" ;
			xmlString += "<![CDATA[" + shareDetails.scripName + "]]>";
			xmlString+="</CompanyName>";
			xmlString+="<QtrCode>49.5</QtrCode>";
			xmlString+="<DateEnd>"+ shareDetails.quaterlyEnded +"</DateEnd>";
			xmlString+="<SystemDatetime>"+ dtDate +"</SystemDatetime>";

			xmlString+="</Identifiers>";
			xmlString+="<ShareHoldingPatternStatement>";

			// Attribute values are enclosed in apostrophes; Escape turns any apostrophe inside a
			// value into an entity, so it does not end the attribute early.
			string Delimiter="'";

			
			// Headline 0 gives one Row element per category, taking the same record positions as
			// the first grid: 2, 3, 4, 6 and 7.
			for(int i=0;i<shareDetails.headlineDetails[0].categoryDetails.Length;i++)
			{
				xmlString+="<Row Label = "+Delimiter+System.Security.SecurityElement.Escape(shareDetails.headlineDetails[0].categoryDetails[i].CategoryName) + Delimiter
					+" CategoryCode = "+ Delimiter+ System.Security.SecurityElement.Escape(shareDetails.headlineDetails[0].categoryDetails[i].categoryCode) + 
					Delimiter+" NoOfShareholders = " +Delimiter+
					System.Security.SecurityElement.Escape(shareDetails.headlineDetails[0].categoryDetails[i].recordDetails[2].recordValue) +
					Delimiter+" TotalNoOfShares = " + Delimiter+
					System.Security.SecurityElement.Escape(shareDetails.headlineDetails[0].categoryDetails[i].recordDetails[3].recordValue) +
					Delimiter+" TotalNoOfSharesHeldInDematerializedForm=" + Delimiter+
					System.Security.SecurityElement.Escape(shareDetails.headlineDetails[0].categoryDetails[i].recordDetails[4].recordValue) +
					Delimiter+" TotalShareholdingAsAPercentageOfTotalNoOfSharesAsOfAplusB= " + Delimiter+
					System.Security.SecurityElement.Escape(shareDetails.headlineDetails[0].categoryDetails[i].recordDetails[6].recordValue) +
					Delimiter+" TotalShareholdingAsAPercentageOfTotalNoOfSharesAsOfAplusBplusC = "+ Delimiter+
					System.Security.SecurityElement.Escape(shareDetails.headlineDetails[0].categoryDetails[i].recordDetails[7].recordValue) +
					Delimiter+"  />";

			}
			
			
			xmlString+="<!-- Statement Showing ShareHolding of Persons Belonging to the Category 'Promoter and Promoter Group'-->";

			// Headlines 1 to 3 each give one element per category with its name and records 2 and
			// 3, and headlines 4 and 5 add record 4; each section sits between two identical XML
			// comments.
			for(int i=0;i<shareDetails.headlineDetails[1].categoryDetails.Length;i++)
			{
				xmlString+="<PromoterAndPromoterGroup>";
				xmlString+="<NameOfShareHolder>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[1].categoryDetails[i].CategoryName) +
					"</NameOfShareHolder>";
				xmlString+="<NoOfShares>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[1].categoryDetails[i].recordDetails[2].recordValue) +
					"</NoOfShares>";
				xmlString+="<SharesAsAPercentageOfTotalNumberOfShares>" + 
					System.Security.SecurityElement.Escape(shareDetails.headlineDetails[1].categoryDetails[i].recordDetails[3].recordValue) +
					"</SharesAsAPercentageOfTotalNumberOfShares>";
				xmlString+="</PromoterAndPromoterGroup>";
			}

			xmlString+="<!-- Statement Showing ShareHolding of Persons Belonging to the Category 'Promoter and Promoter Group'-->";
			
			xmlString+="\t<!-- Statement Showing shareholding of Persons belonging to the category ' Public' and Holding More than 1% of total number of shares --> ";
			for(int i=0;i<shareDetails.headlineDetails[2].categoryDetails.Length;i++)
			{
				xmlString+="<PublicShares>";
				xmlString+="<NameOfShareHolder>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[2].categoryDetails[i].CategoryName) +
					"</NameOfShareHolder>";
				xmlString+="<NoOfShares>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[2].categoryDetails[i].recordDetails[2].recordValue) +
					"</NoOfShares>";
				xmlString+="<SharesAsAPercentageOfTotalNumberOfShares>" + 
					System.Security.SecurityElement.Escape(shareDetails.headlineDetails[2].categoryDetails[i].recordDetails[3].recordValue) +
					"</SharesAsAPercentageOfTotalNumberOfShares>";
				xmlString+="</PublicShares>";
			}

			xmlString+="\t<!-- Statement Showing shareholding of Persons belonging to the category ' Public' and Holding More than 1% of total number of shares --> ";

			xmlString+=" <!--Statement Showing Details of Locked in shares--> ";

			for(int i=0;i<shareDetails.headlineDetails[3].categoryDetails.Length;i++)
			{
				xmlString+="<LockedShares>";
				xmlString+="<NameOfShareHolder>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[3].categoryDetails[i].CategoryName) +
					"</NameOfShareHolder>";
				xmlString+="<NoOfShares>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[3].categoryDetails[i].recordDetails[2].recordValue) +
					"</NoOfShares>";
				xmlString+="<SharesAsAPercentageOfTotalNumberOfShares>" + 
					System.Security.SecurityElement.Escape(shareDetails.headlineDetails[3].categoryDetails[i].recordDetails[3].recordValue) +
					"</SharesAsAPercentageOfTotalNumberOfShares>";
				xmlString+="</LockedShares>";
			}
			
			xmlString+=" <!--Statement Showing Details of Locked in shares-->";
			
			xmlString+=" <!-- Statement Showing details of depository Reciepts (DRs)-->";

			for(int i=0;i<shareDetails.headlineDetails[4].categoryDetails.Length;i++)
			{
				xmlString+="<DepositoryReciepts>";
				xmlString+="<TypeOfOutstandingDR>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[4].categoryDetails[i].CategoryName) + 
					"</TypeOfOutstandingDR>";
				xmlString+="<NumberOfOutstandingDRs>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[4].categoryDetails[i].recordDetails[2].recordValue) + "</NumberOfOutstandingDRs>";
				xmlString+="<NumberOfUnderlyingOutstandingDRs>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[4].categoryDetails[i].recordDetails[3].recordValue) + "</NumberOfUnderlyingOutstandingDRs>";
				xmlString+="<SharesUnderlyingOutstandingDRsAsAPercentageTotalNumberOfShares>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[4].categoryDetails[i].recordDetails[4].recordValue) + "</SharesUnderlyingOutstandingDRsAsAPercentageTotalNumberOfShares>";
				
				xmlString+="</DepositoryReciepts>";
			}

			xmlString+=" <!-- Statement Showing details of depository Reciepts (DRs)-->";

			xmlString+=" <!--Statement Showing Holding of Depository Receipts (DRs),Where underlying shares are in access of 1% of total number of shares-->";

			for(int i=0;i<shareDetails.headlineDetails[5].categoryDetails.Length;i++)
			{
				xmlString+="<DepositoryRecieptsOnePercent>";
				xmlString+="<NameOfDRHolder>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[5].categoryDetails[i].CategoryName) + "</NameOfDRHolder>";
				xmlString+="<TypeOfOutstandingDR>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[5].categoryDetails[i].recordDetails[2].recordValue) + "</TypeOfOutstandingDR>";
				xmlString+="<NumberOfUnderlyingOutstandingDRs>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[5].categoryDetails[i].recordDetails[3].recordValue) + "</NumberOfUnderlyingOutstandingDRs>";
				xmlString+="<SharesUnderlyingOutstandingDRsAsAPercentageTotalNumberOfShares>" + System.Security.SecurityElement.Escape(shareDetails.headlineDetails[5].categoryDetails[i].recordDetails[4].recordValue) + "</SharesUnderlyingOutstandingDRsAsAPercentageTotalNumberOfShares>";
				
				xmlString+="</DepositoryRecieptsOnePercent>";
			}

			xmlString+=" <!--Statement Showing Holding of Depository Receipts (DRs),Where underlying shares are in access of 1% of total number of shares-->";

			xmlString+="<Notes> </Notes>";

			
			xmlString+="</ShareHoldingPatternStatement>";
			xmlString+="</ShareHoldingPattern>";
			createXMLFile(xmlString);
			#endregion 
		}
		#endregion

		#region createXMLFile
		/// <summary>
		/// Writes the XML to c:\XMLFiles\ as Sch_&lt;scripID&gt;_&lt;dtFileDate&gt;.xml,
		/// overwriting any file of that name, and records the name in strFileName for
		/// cmdApprove_Click.
		/// </summary>
		public void createXMLFile(string xmlString)
		{
			try
			{	
				// Uses the page's scripID field, not CreateXML's scrip_ID argument; both are read
				// from the same filing's user.
				strFileName = "Sch_" + scripID + "_" + dtFileDate + ".xml";

				StreamWriter m_streamWriter = new StreamWriter("c:\\XMLFiles\\" + strFileName);
				m_streamWriter.WriteLine(xmlString);
				m_streamWriter.Close();
				MessageBox.Show("Shareholding Approved. File Created Successfully");
			}
			catch(Exception)
			{
				throw; // cmdApprove_Click shows the error and neither mails, moves nor records a file
			}
		}
		#endregion

		#region SendMailAdmin
		/// <summary>
		/// Mails the address kept in session under zalvitroEmailID, naming the company from its
		/// label and the outcome from strType.
		/// </summary>
		public void SendMailAdmin()
		{
			string strTo= Session["zalvitroEmailID"].ToString();											
			string strSubject="CorpFiling Admin - Approve Filing.";					
			string strMessageBody="";
			strMessageBody+="Dear Admin ,<br>";
			strMessageBody+="Following Shareholding Pattern has been " + strType.ToString() + "  for display on Exchange site.<br>";
			strMessageBody+="The details are as follows.<br><br>";
			strMessageBody+="Company Name : " + lblcompName.Text + "<br>";
			strMessageBody+="Date : " + System.DateTime.Now + "<br><br>";
			strMessageBody+=" Regards<br>";
			strMessageBody+=" Admin<br>";
			int iMailStatus;
			iMailStatus=SendMail(strTo,strSubject,strMessageBody);	
		}
		#endregion
		
		#region SendMail
		/// <summary>
		/// Sends one high-priority HTML mail through the SMTP server named in the SMTPSERVER app
		/// setting; returns 1 once Send returns, or 0 after writing the stack trace into the
		/// response.
		/// </summary>
		public int SendMail(string to,string subject,string body)
		{
			try
			{
				System.Web.Mail.MailMessage objMail= new System.Web.Mail.MailMessage();
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
				objMail.From = "feedback@corpfiling.example";
				objMail.To = to;
				objMail.Subject = subject;
				objMail.Body = body;
				objMail.Priority = System.Web.Mail.MailPriority.High;
				objMail.BodyFormat = System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(objMail);
				return 1;
			}
			catch(Exception e)
			{
				Response.Write("Exception Occured while sending mails : " + e.StackTrace);
				return 0;
			}
		}

		#endregion

		#region Send Mail To Maker/Checker
		/// <summary>
		/// Mails every active user of the scrip, one message each; intStatus 1 selects the approval
		/// text and any other value the rejection text.
		/// </summary>
		public void sendMailToMakerAndChecker(int intStatus, long scrip_ID)
		{
			String strSQL;			
			string strName;
			string strEmailID;

			strSQL = "SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE IS_ACTIVE=1 AND SCRIP_ID=" + scrip_ID;						

			// A connection of its own, so Conn's state does not matter; it is built from the
			// decoded Connection string, so Page_Load must have run earlier in the request.
			SqlConnection conn=new SqlConnection(Connection);
			SqlCommand cmd=new SqlCommand(strSQL,conn);
			conn.Open();
			SqlDataReader drMakerChecker=cmd.ExecuteReader();
			while (drMakerChecker.Read()) 
			{
				strName=drMakerChecker["NAME"].ToString();
				strEmailID=drMakerChecker["EMAIL_ID"].ToString();					
				sendMail(strName,strEmailID,intStatus);
			}
			drMakerChecker.Close();
			conn.Close();
		}

		/// <summary>
		/// Sends one mail to a single recipient; a failure is written into the response and the
		/// caller moves on to the next user.
		/// </summary>
		public void sendMail(string strUserName, string strEmailID, int intStatus)
		{
			string strName =strUserName;
			string strTo=strEmailID;

			string strMessageBody;			
			string strSubject;

			if (intStatus == 1)
			{
				strMessageBody="Dear " + strName + ",<br><br>";
				strMessageBody+="The Shareholding Pattern filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange Site <br>";
				strMessageBody+="Regards<br>";
				strMessageBody+="Admin<br><br>";
				strSubject="CorpFiling Admin - Verification of Compliance Report";
			}
			else
			{
				strMessageBody="Dear " + strName + ",<br><br>";
				strMessageBody+="The Shareholding Pattern filed by you has been rejected by Exchange Administrator. <br>Please refile the same.<br>";
				// The comment is HTML-encoded because the body is sent as HTML.
				strMessageBody+="Reason for rejection :" + HttpUtility.HtmlEncode(txtComment.Text) + "<br>";
				strMessageBody+="Regards<br>";
				strMessageBody+="Admin<br><br>";
				strSubject="CorpFiling Admin - Rejection of Compliance Report";				
			}

			try
			{	System.Web.Mail.MailMessage objMail= new System.Web.Mail.MailMessage();
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
				objMail.From = "feedback@corpfiling.example";
				objMail.To = strTo;
				objMail.Subject = strSubject;
				objMail.Body = strMessageBody;
				objMail.Priority = System.Web.Mail.MailPriority.High;
				objMail.BodyFormat = System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(objMail);
			}
			catch(Exception e)
			{
				Response.Write(e.Message);
			}
		}

		#endregion


		private void dgShareholding_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
		
		}

	}
}
