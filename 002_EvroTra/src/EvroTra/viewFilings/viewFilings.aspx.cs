/*
 * Serves a page that lists one company's filings of seven kinds in paged grids, either for a
 * chosen date range or for the records tied to one selected user. Each load first checks the
 * session user and a cookie holding an uppercase MD5 hex digest of a per-session salt. It then
 * rotates that salt and cookie, decodes the connection string and looks up the company's SCRIP_ID
 * from session values. The date button and the user button each reset every grid to page 0 and
 * call seven loader methods, one per grid, recording in view state which of the two searches ran.
 * Each grid's paging handler reads that recorded mode and reruns the matching loader for its own
 * grid only.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace EvroTra.viewFilings
{
	/// <summary>
	/// Page class whose designer-wired handlers in InitializeComponent send button clicks and grid
	/// paging events to the loader methods below, all of which reuse the Conn, cmd and damp fields.
	/// </summary>
	public class viewFilings : System.Web.UI.Page
	{
		
		
		/// <summary>
		/// Plain connection string, decoded from Base64 on every load; each loader opens its own
		/// connection with it.
		/// </summary>
		public string ConnectionString;
		/// <summary>
		/// Conn, cmd and damp are reassigned by each loader call, so they only hold the objects of
		/// the most recent query.
		/// </summary>
		SqlConnection Conn;
		SqlCommand cmd;
		SqlDataAdapter damp;
		
		
		protected System.Web.UI.WebControls.Label lblDisplay1;
		protected System.Web.UI.WebControls.Label lblDisplay2;
		protected System.Web.UI.WebControls.Label lblDisplay3;
		protected System.Web.UI.WebControls.Button viewFilingBtn;
		protected System.Web.UI.WebControls.DropDownList viewFilingsCheckedDblist;
		protected System.Web.UI.WebControls.Button viewFilingsCheckedBtn;
		protected System.Web.UI.WebControls.DataGrid dgFilings;
		protected System.Web.UI.WebControls.Label lblDisplay4;
		protected EvroTra.menu.DateControl DateControl1;
		protected EvroTra.menu.DateControl DateControl2;
		/// <summary>
		/// SQL text for the user list; only set on the first, non-postback load.
		/// </summary>
		string strQstring;
		protected System.Web.UI.WebControls.DataGrid dgannouncement;
		protected System.Web.UI.WebControls.DataGrid dgcompliancereport;
		protected System.Web.UI.WebControls.DataGrid dgshareholding;
		protected System.Web.UI.WebControls.DataGrid dgfactsheet;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DataGrid dgsast;
		protected System.Web.UI.WebControls.DataGrid dginsidertrading;
		/// <summary>
		/// Holds the incoming "testvalue" cookie during the check and is then replaced by the new
		/// outgoing cookie.
		/// </summary>
		protected HttpCookie cookie;
		/// <summary>
		/// Static, so this field and the next two are shared by every request in the process rather
		/// than kept per page or per user; within this class they are only written, never read.
		/// </summary>
		public static decimal ScripID;
		public static long user_ID;
		public static int intStatus;
		/// <summary>
		/// Company id found by Page_Load; it stays 0 when no company row matches, and it is passed
		/// to every date-range procedure.
		/// </summary>
		private decimal scripId;

		/// <summary>
		/// User chosen in the list, kept in view state so that paging postbacks reload that same
		/// user's records; reads 0 before any user is stored.
		/// </summary>
		private long SelectedUserId
		{
			get
			{
				object v = ViewState["SelectedUserId"];
				return v == null ? 0 : (long)v;
			}
			set { ViewState["SelectedUserId"] = value; }
		}

		/// <summary>
		/// Which search last filled the grids: 0 none, 1 date range, 2 selected user. The paging
		/// handlers do nothing while it is 0.
		/// </summary>
		private int ListMode
		{
			get
			{
				object v = ViewState["ListMode"];
				return v == null ? 0 : (int)v;
			}
			set { ViewState["ListMode"] = value; }
		}
		
		/// <summary>
		/// Runs on every request before any click or paging handler, so those handlers can rely on
		/// ConnectionString and scripId already being set.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//Security//
			if(System.Web.HttpContext.Current.Session["USERID"] == null)
			{
				// With no logged-in user the session is dropped and the browser is sent to the
				// login page; Response.Redirect ends the request here, so the code below does not
				// run.
				Session.Abandon();
				System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
			}
			else
			{
				// The salt must already be in session, since ToString on a missing entry throws.
				// Its uppercase MD5 hex digest must equal the value of the "testvalue" cookie sent
				// on the previous response.
				string salt = Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 md5 = CryptoSysAPI.Md5.Instance();
				md5.Init();
				md5.AddData(salt);
				string hashsessionstr = md5.HexDigest().ToUpper();
				cookie = Request.Cookies["testvalue"];
				string cookievalue = cookie == null ? null : cookie.Value;
				// A missing cookie gives null, which never equals the digest, so that case also
				// leads to the login page.
				if(!hashsessionstr.Equals(cookievalue))
				{
					System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
				}
				else
				{
					// On a match, a fresh random salt replaces the old one and its digest goes out
					// as the new cookie. The next request must therefore present this new value,
					// and an older cookie fails the comparison above.
					GeneratingSaltlb.generatingsalt gensalt = new GeneratingSaltlb.generatingsalt();
					string randomstring = gensalt.returnrandomstring();
					Session["saltvalue"]=randomstring;
					CryptoSysAPI.Md5 md5AnotherInstance = CryptoSysAPI.Md5.Instance();
					md5AnotherInstance.Init();
					md5AnotherInstance.AddData(randomstring);
					string hashstring = md5AnotherInstance.HexDigest().ToUpper();
					cookie = new HttpCookie("testvalue");
					cookie.Value = hashstring;	
					Response.Cookies.Add(cookie);
				}
			}
			
			// The app setting holds the connection string in Base64, and it is decoded as ASCII
			// text.
			byte[] temp = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(temp);
			
			// Finds the company either by ZalviTro_Scrip_code or by Nse_symbol, taking the two
			// values from the session entries "SCRIPID" and "ScripID".
			string strQscrip="select SCRIP_ID from zalvitro_company_master where ZalviTro_Scrip_code = @SCRIPCODE or Nse_symbol = @NSESYMBOL " ;
			SqlConnection myConnection1 = new SqlConnection(ConnectionString);
			myConnection1.Open();
			SqlCommand myCommand1 = new SqlCommand(strQscrip,myConnection1);	
			myCommand1.Parameters.Add("@SCRIPCODE", SqlDbType.VarChar).Value = Convert.ToString(Session["SCRIPID"]);
			myCommand1.Parameters.Add("@NSESYMBOL", SqlDbType.VarChar).Value = Convert.ToString(Session["ScripID"]);
			SqlDataReader myReader1 = myCommand1.ExecuteReader();
			// Only the first matching row is used; with no match scripId keeps its default of 0.
			if(myReader1.Read())
			{
				scripId=Convert.ToDecimal(myReader1["SCRIP_ID"]);
				ScripID=scripId;
			}
			myReader1.Close();
			myCommand1.Dispose();
			myConnection1.Close();

			// The user list is bound only on the first request; on postbacks its items and the
			// current selection come back from view state.
			if(!IsPostBack)
			{

				// Lists the active users with ROLE_ID 2 and USERTYPE 2 for this company, with
				// scripId written into the query text as a number.
				strQstring="SELECT DISTINCT USER_ID , LOGIN_ID FROM ZALVITRO_USER_MASTER WHERE ROLE_ID=2 AND  USERTYPE=2 AND IS_ACTIVE=1 AND SCRIP_ID="+scripId;
				Conn=new SqlConnection(ConnectionString);
				damp=new SqlDataAdapter(strQstring,Conn);
				Conn.Open();
				DataSet ds=new DataSet();
				damp.Fill(ds);	
				viewFilingsCheckedDblist.DataTextField="LOGIN_ID";
				viewFilingsCheckedDblist.DataValueField="USER_ID";
				viewFilingsCheckedDblist.DataSource=ds;
				viewFilingsCheckedDblist.DataBind();
				// The "SelectUser" entry with value 0 is added only when at least one user was
				// found. An empty result leaves the list empty and SelectedItem null, a case the
				// user button checks for.
				if(viewFilingsCheckedDblist.Items.Count!=0)
				{
					viewFilingsCheckedDblist.Items.Insert(0,new ListItem("SelectUser","0"));
				}
				Conn.Dispose();
			
			
			}

		}

	

		#region Web Form Designer generated code
		/// <summary>
		/// The handlers are wired before base.OnInit runs, so they are in place before the Load
		/// event fires.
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
			this.viewFilingBtn.Click += new System.EventHandler(this.Button1_Click);
			this.viewFilingsCheckedDblist.SelectedIndexChanged += new System.EventHandler(this.viewFilingsCheckedDblist_SelectedIndexChanged);
			this.viewFilingsCheckedBtn.Click += new System.EventHandler(this.viewFilingsCheckedBtn_Click);
			this.dgFilings.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgFilings_PageIndexChanged);
			this.dgannouncement.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgannounce_PageIndexChanged);
			this.dgfactsheet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgfactsheet_PageIndexChanged);
			this.dgcompliancereport.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcompliancereport_PageIndexChanged);
			this.dgshareholding.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgshareholding_PageIndexChanged);
			this.dgsast.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgsast_PageIndexChanged);
			this.dginsidertrading.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dginsidertrading_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Loads compliance records for the chosen dates into dgcompliancereport, and the other six
		/// date-range loaders follow the same steps with their own procedure, grid and label. Both
		/// dates are parsed from the date controls' text, and Button1_Click checks that both are
		/// filled before calling.
		/// </summary>
		public void ComplianceBetweenToDate()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("CorpView_COMPLIANCE_BETWEEN_TWO_DATE_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			// p ends up pointing only at @SCRIP_ID, so the explicit Input direction is set on that
			// one parameter; the two date parameters keep the default direction, which is also
			// Input.
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@FRMDATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@TODATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@SCRIP_ID" , SqlDbType.Decimal,9);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@FRMDATE"].Value = Convert.ToDateTime(DateControl1.CalendarDate.ToString());
			cmd.Parameters["@TODATE"].Value = Convert.ToDateTime(DateControl2.CalendarDate.ToString());
			// The decimal company id is converted to Int32 before it is assigned to the Decimal
			// parameter.
			cmd.Parameters["@SCRIP_ID"].Value = Convert.ToInt32(scripId);
			// Open sits outside the try, so a failure to connect skips the message box and the
			// finally block and goes to the caller.
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				// CurrentPageIndex must already be set, because DataBind shows that page of the
				// new rows. With no rows the grid is hidden and the label explains why instead.
				if (ds.Tables[0].Rows.Count>0)
				{
					dgcompliancereport.Visible=true;
					dgcompliancereport.DataSource=ds;
					dgcompliancereport.DataBind();
					Label4.Text="";
				}
				else
				{
					dgcompliancereport.Visible=false;
					Label4.Text=" There are no Complaince Reports Between these dates";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
		
			
			}

		/// <summary>
		/// Same steps as ComplianceBetweenToDate, filling dgannouncement and Label2 from the
		/// announcement procedure.
		/// </summary>
		public void AnnouncementBetweenToDate()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("CorpView_ANNOUNCE_BETWEEN_TWO_DATE_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@FRMDATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@TODATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@SCRIP_ID" , SqlDbType.Decimal,9);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@FRMDATE"].Value = Convert.ToDateTime(DateControl1.CalendarDate.ToString());
			cmd.Parameters["@TODATE"].Value = Convert.ToDateTime(DateControl2.CalendarDate.ToString());
			cmd.Parameters["@SCRIP_ID"].Value = Convert.ToInt32(scripId);
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgannouncement.Visible=true;
					dgannouncement.DataSource=ds;
					dgannouncement.DataBind();
					Label2.Text="";
				}
				else
				{
					dgannouncement.Visible=false;
					Label2.Text=" There are no Announcements Between these dates";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
		
			
			}

		/// <summary>
		/// Same steps as ComplianceBetweenToDate, filling dgsast and Label6.
		/// </summary>
		public void SastBetweenToDate()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("CorpView_SAST_BETWEEN_TWO_DATE_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@FRMDATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@TODATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@SCRIP_ID" , SqlDbType.Decimal,9);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@FRMDATE"].Value = Convert.ToDateTime(DateControl1.CalendarDate.ToString());
			cmd.Parameters["@TODATE"].Value = Convert.ToDateTime(DateControl2.CalendarDate.ToString());
			cmd.Parameters["@SCRIP_ID"].Value = Convert.ToInt32(scripId);
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgsast.Visible=true;
					dgsast.DataSource=ds;
					dgsast.DataBind();
					Label6.Text="";
				}
				else
				{
					dgsast.Visible=false;
					Label6.Text="There are no SAST Between these dates";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
		
			
			}

		/// <summary>
		/// Same steps as ComplianceBetweenToDate, filling dginsidertrading and Label7.
		/// </summary>
		public void InsidertradingBetweenToDate()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("CorpView_INSIDERTRADING_BETWEEN_TWO_DATE_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@FRMDATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@TODATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@SCRIP_ID" , SqlDbType.Decimal,9);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@FRMDATE"].Value = Convert.ToDateTime(DateControl1.CalendarDate.ToString());
			cmd.Parameters["@TODATE"].Value = Convert.ToDateTime(DateControl2.CalendarDate.ToString());
			cmd.Parameters["@SCRIP_ID"].Value = Convert.ToInt32(scripId);
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dginsidertrading.Visible=true;
					dginsidertrading.DataSource=ds;
					dginsidertrading.DataBind();
					Label7.Text="";
				}
				else
				{
					dginsidertrading.Visible=false;
					Label7.Text="There are no Insider tradings Between these dates";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
		
			
			}
		/// <summary>
		/// Same steps as ComplianceBetweenToDate, filling dgshareholding and Label5.
		/// </summary>
		public void ShareholdingBetweenToDate()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("CorpView_SHAREHOLDING_BETWEEN_TWO_DATE_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@FRMDATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@TODATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@SCRIP_ID" , SqlDbType.Decimal,9);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@FRMDATE"].Value = Convert.ToDateTime(DateControl1.CalendarDate.ToString());
			cmd.Parameters["@TODATE"].Value = Convert.ToDateTime(DateControl2.CalendarDate.ToString());
			cmd.Parameters["@SCRIP_ID"].Value = Convert.ToInt32(scripId);
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgshareholding.Visible=true;
					dgshareholding.DataSource=ds;
					dgshareholding.DataBind();
					Label5.Text="";
				}
				else
				{
					dgshareholding.Visible=false;
					Label5.Text="There are no Shareholding patterns Between these dates";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
		
			
			}
		/// <summary>
		/// Same steps as ComplianceBetweenToDate, filling dgfactsheet and Label3.
		/// </summary>
		public void FactsheetBetweenToDate()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("CorpView_FACTSHEET_BETWEEN_TWO_DATE_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			
			p=cmd.Parameters.Add("@FRMDATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@TODATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@SCRIP_ID" , SqlDbType.Decimal,9);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@FRMDATE"].Value = Convert.ToDateTime(DateControl1.CalendarDate.ToString());
			cmd.Parameters["@TODATE"].Value = Convert.ToDateTime(DateControl2.CalendarDate.ToString());
			cmd.Parameters["@SCRIP_ID"].Value = Convert.ToInt32(scripId);
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgfactsheet.Visible=true;
					dgfactsheet.DataSource=ds;
					dgfactsheet.DataBind();
					Label3.Text="";
				}
				else
				{
					dgfactsheet.Visible=false;
					Label3.Text=" There are no Company Factsheets Between these dates";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
		
			
			}
		/// <summary>
		/// Fills dgFilings and Label1. VerifiedBy also fills dgFilings, so whichever of the two ran
		/// last decides what the grid shows.
		/// </summary>
		public void FilingBetweenToDate()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("CorpView_FILING_BETWEEN_TWO_DATE_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			
			p=cmd.Parameters.Add("@FRMDATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@TODATE" , SqlDbType.DateTime,8);
			p=cmd.Parameters.Add("@SCRIP_ID" , SqlDbType.Decimal,9);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@FRMDATE"].Value = Convert.ToDateTime(DateControl1.CalendarDate.ToString());
			cmd.Parameters["@TODATE"].Value = Convert.ToDateTime(DateControl2.CalendarDate.ToString());
			cmd.Parameters["@SCRIP_ID"].Value = Convert.ToInt32(scripId);
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgFilings.Visible=true;
					dgFilings.DataSource=ds;
					dgFilings.DataBind();
					Label1.Text="";
				}
				else
				{
					dgFilings.Visible=false;
					Label1.Text=" There are no Results Between these dates";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
		
			
			}
		/// <summary>
		/// Fills dgFilings with the records of the user in SelectedUserId, which is read from view
		/// state so that paging postbacks reuse the same user. Unlike the date loaders it sends no
		/// company id, and it leaves Label1 untouched when rows are found;
		/// viewFilingsCheckedBtn_Click clears the labels before calling it.
		/// </summary>
		public void VerifiedBy()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("SP_FILING_VERIFIED_BY_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@VERIFIEDBY" , SqlDbType.Decimal);
			p.Direction = ParameterDirection.Input ;
			// The long user id is passed as a Decimal parameter.
			cmd.Parameters["@VERIFIEDBY"].Value = SelectedUserId;
			
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgFilings.Visible=true;
					dgFilings.DataSource=ds;
					dgFilings.DataBind();
				}
				else
				{
					dgFilings.Visible=false;
					Label1.Text="No Records found for Results ";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
			
			}

		/// <summary>
		/// Lists all seven filing types for the chosen date range and switches paging to mode 1
		/// once both dates are valid.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// intStatus is only set here and in the user button; paging is driven by ListMode, not
			// by intStatus.
			intStatus=1;
			logUtility.IcerslogUtility u=new logUtility.IcerslogUtility();
			// The activity is logged before any validation, so it is recorded even when the dates
			// are rejected.
			u.Activity(65);
			try
			{
				// Every grid goes back to page 0 before validation, so a new search never opens on
				// a page left over from the last one, including a page past the end of the new
				// result.
				dgFilings.CurrentPageIndex=0;
				dgannouncement.CurrentPageIndex=0;
				dgfactsheet.CurrentPageIndex=0;
				dgshareholding.CurrentPageIndex=0;
				dgcompliancereport.CurrentPageIndex=0;
				dgsast.CurrentPageIndex=0;
				dginsidertrading.CurrentPageIndex=0;



				// CalendarDate is compared as text, and an empty string means that date was not
				// picked.
				if(DateControl1.CalendarDate.ToString()=="")
				{
					Message.MessageBox.Show("Please Select From date");
					lblDisplay4.Text="";
				}
				else if(DateControl2.CalendarDate.ToString()=="")
				{
					lblDisplay2.Text="";
					Message.MessageBox.Show("Please Select To date");
					lblDisplay4.Text="";
				}
				else if((Convert.ToDateTime(DateControl2.CalendarDate.ToString()))<(Convert.ToDateTime(DateControl1.CalendarDate.ToString())))
				{
					// When To is earlier than From, all grids are hidden so that no older result
					// stays on screen, and ListMode keeps its previous value. Equal dates pass
					// this check.
					Message.MessageBox.Show("From Date cannot be greater than To Date");
					lblDisplay4.Text="";
					dgFilings.Visible=false;
					dgannouncement.Visible=false;
					dgfactsheet.Visible=false;
					dgcompliancereport.Visible=false;
					dgshareholding.Visible=false;
					dgsast.Visible=false;
					dginsidertrading.Visible=false;
				}
				else
				{
					// ListMode is set to 1 before loading, so that later paging of any grid reruns
					// the date-range loader for that grid.
					ListMode=1;
					FilingBetweenToDate();
					AnnouncementBetweenToDate();
					FactsheetBetweenToDate();
					ComplianceBetweenToDate();
					ShareholdingBetweenToDate();
					SastBetweenToDate();
					InsidertradingBetweenToDate();
					lblDisplay2.Text="";
					lblDisplay3.Text="";
					lblDisplay4.Text="";
				
				}
			}
			catch(Exception ex)
			{
				// An exception raised in this handler, including a failed Conn.Open inside a
				// loader, lands here, and its stack trace is written into the response.
				Response.Write(ex.StackTrace);
			}
		}

		/// <summary>
		/// Paging handler for dgFilings; the six grid handlers further down follow the same
		/// pattern.
		/// </summary>
		private void dgFilings_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only the grid that was paged is reloaded. Its page index is set before the loader
			// runs so that DataBind shows the new page, and with ListMode 0 the event is ignored.
			if (ListMode==1)
			{
				dgFilings.CurrentPageIndex=e.NewPageIndex;
				FilingBetweenToDate();
			}
			else if (ListMode==2)
			{
				dgFilings.CurrentPageIndex=e.NewPageIndex;
				VerifiedBy();
			}
		}

		/// <summary>
		/// Lists every filing kind linked to the user picked in the drop-down list.
		/// </summary>
		private void viewFilingsCheckedBtn_Click(object sender, System.EventArgs e)
		{
			intStatus=2;
			// ListMode becomes 2 before the selection check, so it stays 2 even when no user is
			// picked. Paging then reloads with whatever SelectedUserId view state already holds,
			// which is 0 if no user was ever stored.
			ListMode=2;
			// All seven message labels are cleared here because the user loaders only write a
			// label when they find nothing.
			Label1.Text="";
			Label2.Text="";
			Label3.Text="";
			Label4.Text="";
			Label5.Text="";
			Label6.Text="";
			Label7.Text="";
			logUtility.IcerslogUtility u=new logUtility.IcerslogUtility();
			u.Activity(51);

			// SelectedItem is null when the list is empty, and "SelectUser" is the placeholder
			// entry with value 0; both cases hide every grid.
			if(viewFilingsCheckedDblist.SelectedItem == null || viewFilingsCheckedDblist.SelectedItem.Text=="SelectUser")
			{
				Message.MessageBox.Show("Please select user from list");
				dgFilings.Visible=false;
				dgannouncement.Visible=false;
				dgcompliancereport.Visible=false;
				dgfactsheet.Visible=false;
				dgshareholding.Visible=false;
				dgsast.Visible=false;
				dginsidertrading.Visible=false;
			}
			else
			{
				// The list value is the USER_ID bound in Page_Load. It is stored in view state for
				// paging and also in the static user_ID.
				SelectedUserId=Convert.ToInt64(viewFilingsCheckedDblist.SelectedItem.Value);
				user_ID=SelectedUserId;
			
				// Page indexes go back to 0 before loading, as in the date search.
				dgFilings.CurrentPageIndex=0;
				dgannouncement.CurrentPageIndex=0;
				dgcompliancereport.CurrentPageIndex=0;
				dgfactsheet.CurrentPageIndex=0;
				dgshareholding.CurrentPageIndex=0;
				dgsast.CurrentPageIndex=0;
				dginsidertrading.CurrentPageIndex=0;
			
				// Each of the seven loaders reads SelectedUserId, so it must be set before these
				// calls.
				VerifiedBy();
				VerifiedBy_Announcement();
				VerifiedBy_Complaince();
				VerifiedBy_Factsheet();
				VerifiedBy_SAST();
				VerifiedBY_Shareholding();
				VerifiedBy_Insider();
				lblDisplay2.Text="";
				lblDisplay3.Text="";
				// The date controls are emptied, so a later date search needs both dates picked
				// again.
				DateControl1.CalendarDate="";
				DateControl2.CalendarDate="";
				
			}


		}
		/// <summary>
		/// User-based loader for dgcompliancereport, following the same steps as VerifiedBy. On
		/// success it clears lblDisplay4, and on an empty result it writes Label4.
		/// </summary>
		public void VerifiedBy_Complaince()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("SP_Compliance_VERIFIED_BY_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@VERIFIEDBY" , SqlDbType.Decimal);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@VERIFIEDBY"].Value = SelectedUserId;
			
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgcompliancereport.Visible=true;
					dgcompliancereport.DataSource=ds;
					dgcompliancereport.DataBind();
					lblDisplay4.Text="";
				}
				else
				{
					dgcompliancereport.Visible=false;
					Label4.Text="No records found for Quartely Governance Reports ";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
			
			}
		/// <summary>
		/// User-based loader for dgfactsheet, following the same steps as VerifiedBy; on an empty
		/// result it writes Label3.
		/// </summary>
		public void VerifiedBy_Factsheet()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("SP_Factsheet_VERIFIED_BY_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@VERIFIEDBY" , SqlDbType.Decimal);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@VERIFIEDBY"].Value = SelectedUserId;
			
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgfactsheet.Visible=true;
					dgfactsheet.DataSource=ds;
					dgfactsheet.DataBind();
				}
				else
				{
					dgfactsheet.Visible=false;
					Label3.Text="No records found for Company Factsheets ";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
			
			}
		/// <summary>
		/// User-based loader for dgsast, following the same steps as VerifiedBy; on an empty result
		/// it writes Label6.
		/// </summary>
		public void VerifiedBy_SAST()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("SP_SAST_VERIFIED_BY_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@VERIFIEDBY" , SqlDbType.Decimal);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@VERIFIEDBY"].Value = SelectedUserId;
			
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgsast.Visible=true;
					dgsast.DataSource=ds;
					dgsast.DataBind();
				}
				else
				{
					dgsast.Visible=false;
					Label6.Text="No records found for SAST ";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
			
			}
		/// <summary>
		/// User-based loader for dgshareholding, following the same steps as VerifiedBy; on an
		/// empty result it writes Label5.
		/// </summary>
		public void VerifiedBY_Shareholding()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("SP_Shareholding_VERIFIED_BY_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@VERIFIEDBY" , SqlDbType.Decimal);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@VERIFIEDBY"].Value = SelectedUserId;
			
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgshareholding.Visible=true;
					dgshareholding.DataSource=ds;
					dgshareholding.DataBind();
				}
				else
				{
					dgshareholding.Visible=false;
					Label5.Text="No records found for Shareholding Patterns ";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
			
			}
		/// <summary>
		/// User-based loader for dginsidertrading, following the same steps as VerifiedBy; on an
		/// empty result it writes Label7.
		/// </summary>
		public void VerifiedBy_Insider()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("SP_INSIDER_VERIFIED_BY_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@VERIFIEDBY" , SqlDbType.Decimal);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@VERIFIEDBY"].Value = SelectedUserId;
			
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dginsidertrading.Visible=true;
					dginsidertrading.DataSource=ds;
					dginsidertrading.DataBind();
				}
				else
				{
					dginsidertrading.Visible=false;
					Label7.Text="No records found for Insider Trading ";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
			
			}
		/// <summary>
		/// User-based loader for dgannouncement, following the same steps as VerifiedBy; on an
		/// empty result it writes Label2.
		/// </summary>
		public void VerifiedBy_Announcement()
		{
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("SP_ANNOUNCEMENT_VERIFIED_BY_SPS",Conn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlParameter p = null ;
			p=cmd.Parameters.Add("@VERIFIEDBY" , SqlDbType.Decimal);
			p.Direction = ParameterDirection.Input ;
			cmd.Parameters["@VERIFIEDBY"].Value = SelectedUserId;
			
			Conn.Open();
			try
			{
				damp=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				damp.Fill(ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					dgannouncement.Visible=true;
					dgannouncement.DataSource=ds;
					dgannouncement.DataBind();
				}
				else
				{
					dgannouncement.Visible=false;
					Label2.Text="No records found for Corporate Announcements ";
				}
			}
			catch(Exception ex)
			{
				Message.MessageBox.Show(ex.Message);
			}
			finally
			{
				Conn.Close();
			}
			
			}
		/// <summary>
		/// Does nothing; the selection is only read when viewFilingsCheckedBtn is clicked.
		/// </summary>
		private void viewFilingsCheckedDblist_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Reloads only dgfactsheet for the new page, using the date loader in ListMode 1 and the
		/// user loader in ListMode 2.
		/// </summary>
		private void dgfactsheet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			if (ListMode==1)
			{
				dgfactsheet.CurrentPageIndex=e.NewPageIndex;
				FactsheetBetweenToDate();
			}
			else if (ListMode==2)
			{
				dgfactsheet.CurrentPageIndex=e.NewPageIndex;
				VerifiedBy_Factsheet();
			}
		}

		/// <summary>
		/// Reloads only dgshareholding for the new page, with the same ListMode choice as the other
		/// paging handlers.
		/// </summary>
		private void dgshareholding_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			if (ListMode==1)
			{
				dgshareholding.CurrentPageIndex=e.NewPageIndex;
				ShareholdingBetweenToDate();
			}
			else if (ListMode==2)
			{
				dgshareholding.CurrentPageIndex=e.NewPageIndex;
				VerifiedBY_Shareholding();
			}
		}

		/// <summary>
		/// Reloads only dgcompliancereport for the new page, with the same ListMode choice.
		/// </summary>
		private void dgcompliancereport_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			if (ListMode==1)
			{
				dgcompliancereport.CurrentPageIndex=e.NewPageIndex;
				ComplianceBetweenToDate();
			}
			else if (ListMode==2)
			{
				dgcompliancereport.CurrentPageIndex=e.NewPageIndex;
				VerifiedBy_Complaince();
			}
		}

		/// <summary>
		/// Reloads only dgannouncement for the new page, with the same ListMode choice.
		/// </summary>
		private void dgannounce_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			if (ListMode==1)
			{
				dgannouncement.CurrentPageIndex=e.NewPageIndex;
				AnnouncementBetweenToDate();
			}
			else if (ListMode==2)
			{
				dgannouncement.CurrentPageIndex=e.NewPageIndex;
				VerifiedBy_Announcement();
			}
		}

		/// <summary>
		/// Reloads only dgsast for the new page, with the same ListMode choice.
		/// </summary>
		private void dgsast_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			if (ListMode==1)
			{
				dgsast.CurrentPageIndex=e.NewPageIndex;
				SastBetweenToDate();
			}
			else if (ListMode==2)
			{
				dgsast.CurrentPageIndex=e.NewPageIndex;
				VerifiedBy_SAST();
			}
		}

		/// <summary>
		/// Reloads only dginsidertrading for the new page, with the same ListMode choice.
		/// </summary>
		private void dginsidertrading_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			if (ListMode==1)
			{
				dginsidertrading.CurrentPageIndex=e.NewPageIndex;
				InsidertradingBetweenToDate();
			}
			else if (ListMode==2)
			{
				dginsidertrading.CurrentPageIndex=e.NewPageIndex;
				VerifiedBy_Insider();
			}
		}
	}
}
