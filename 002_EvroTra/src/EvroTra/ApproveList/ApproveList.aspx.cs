/*
 * After checking that the session holds a user and that the request's "testvalue" cookie equals
 * the uppercase MD5 hex of the session's "saltvalue", the page replaces that salt with a fresh
 * random one and sends its hash back as the new cookie, so each cookie value passes the check only
 * once. On a first (non-postback) load it then fills seven DataGrids. Each grid is filled by its
 * own stored procedure, which takes the session's SCRIPID as @SCRIP_ID. Every show method opens,
 * uses and disposes its own connection built from ConnectionString, which Page_Load rebuilds on
 * every request. Paging handlers set the grid's page index and then call the matching show method
 * to requery and rebind.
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

namespace EvroTra.ApproveList
{
	public class ApproveList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgcorpannouncement;
		protected System.Web.UI.WebControls.DataGrid dGridApproveList;
		private SqlConnection Conn;
		protected System.Web.UI.WebControls.DataGrid dgcompanyfactsheet;
		protected System.Web.UI.WebControls.DataGrid dgcompliancereport;
		protected System.Web.UI.WebControls.DataGrid dgshareholding;
		protected System.Web.UI.WebControls.DataGrid dgsast;
		protected System.Web.UI.WebControls.DataGrid dginsidertrading;
		/// <summary>
		/// Page_Load fills this on every request, postbacks included, before any show method or
		/// paging handler reads it; until then it is empty.
		/// </summary>
		protected System.String ConnectionString = "";
		/// <summary>
		/// Holds the incoming "testvalue" cookie during the check, and is then reused for the
		/// replacement cookie added to the response.
		/// </summary>
		protected System.Web.HttpCookie cookie;

		public ApproveList()
		{
			
		}

		
#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load and the paging handlers are
		/// attached before the page raises Load.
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
			this.dGridApproveList.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dGridApproveList_PageIndexChanged);
			this.dgcompanyfactsheet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcompanyfactsheet_PageIndexChanged);
			this.dgcompliancereport.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcompliancereport_PageIndexChanged);
			this.dgshareholding.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgshareholding_PageIndexChanged);
			this.dgsast.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgsast_PageIndexChanged);
			this.dgsast.SelectedIndexChanged += new System.EventHandler(this.Datagrid1_SelectedIndexChanged);
			this.dginsidertrading.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dginsidertrading_PageIndexChanged);
			this.dgcorpannouncement.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcorpannouncement_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Guards the page with the session and cookie check, prepares the connection string, and
		/// binds every grid only when the request is not a postback.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			  // Without a USERID the user is sent to the company login page;
			  // Response.Redirect(url) ends the request here, so nothing below runs for it.
			  if (System.Web.HttpContext.Current.Session["USERID"] == null)
				System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
			else
			{
                // Expects the login flow to have stored saltvalue together with USERID; if it is
                // missing, ToString throws.
                string sessionSalt = Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 md5cookie =CryptoSysAPI.Md5.Instance();
				md5cookie.Init();
				md5cookie.AddData(sessionSalt);
				string serversaltmd5inuppercase = md5cookie.HexDigest().ToUpper();
				cookie = Request.Cookies["testvalue"];
				// A missing cookie yields null, and Equals(null) returns false, so a request
				// without the cookie counts as a mismatch.
				string cookiemd5string = cookie == null ? null : cookie.Value;
                
				// The comparison is exact and case-sensitive, which is why both the stored and the
				// new digests are uppercased.
				if(!(serversaltmd5inuppercase.Equals(cookiemd5string)))
				{
					// On a mismatch the whole session is dropped before redirecting, so the user
					// must log in again.
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
				}
				else
				{
					// On a match a new random salt replaces the old one, so a later request that
					// still carries the previous cookie value fails the check above.
					GeneratingSaltlb.generatingsalt generatingsalt1 = new GeneratingSaltlb.generatingsalt();
					string saltvalue1= generatingsalt1.returnrandomstring();
					Session["saltvalue"]  = saltvalue1;

														
					CryptoSysAPI.Md5 md5 =CryptoSysAPI.Md5.Instance();
					md5.Init();
					md5.AddData(saltvalue1);
					string md5inuppercase = md5.HexDigest().ToUpper();
					// No expiry is set, so the browser keeps this cookie only for its own session.
					cookie = new System.Web.HttpCookie("testvalue");
					cookie.Value = md5inuppercase;
					Response.Cookies.Add(cookie);

				}
			}
			// The config value is Base64 text, decoded here and read as ASCII to get the SQL
			// Server connection string. This runs on postbacks too, because the paging handlers
			// fire after Load and need it.
			byte[] tempArr = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			this.ConnectionString = System.Text.Encoding.ASCII.GetString(tempArr);
			this.Conn = new SqlConnection(this.ConnectionString);

			// Binding only on first load keeps the grids from being reset on every postback; a
			// paging postback rebinds just the grid whose page changed.
			if (!Page.IsPostBack)
			{
				showDataGridApproveList();
				showDataGridFactsheet();
				showDataGridComplianceReport();
				showDataGridAnnouncemet();
				showDataShareHoldingPattern();
				showDataSast();
				showDataInsidertrading();
                
				
				
			}
		}
		/// <summary>
		/// The seven show methods share these steps: build a stored-procedure command, pass SCRIPID
		/// as its only parameter, fill a new DataSet and bind the grid to it, which shows the first
		/// table's rows. The connection is then closed, and both the connection and the command are
		/// disposed.
		/// </summary>
		public void showDataInsidertrading()
		{
			SqlConnection sqlConnection1 = new SqlConnection(this.ConnectionString);
			SqlCommand cmd = new SqlCommand("ViewInsiderTradingApproveList_Corp_sp", sqlConnection1);
			cmd.CommandType = CommandType.StoredProcedure;
			SqlParameter myParm = null; 
			myParm = new SqlParameter("@SCRIP_ID", SqlDbType.Int,32);
			myParm.Direction = ParameterDirection.Input;
			// Convert.ToInt32 turns a missing SCRIPID (null) into 0, so the procedure is then
			// called with 0 rather than failing here.
			myParm.Value = Convert.ToInt32(Session["SCRIPID"]);
			cmd.Parameters.Add(myParm);
			sqlConnection1.Open();
			SqlDataAdapter objDataAdapter = new SqlDataAdapter(cmd);
			DataSet objDataSet = new DataSet();
			// Fill loads every row the procedure returns into the fresh DataSet.
			objDataAdapter.Fill(objDataSet);
			dginsidertrading.DataSource=objDataSet;
			dginsidertrading.DataBind();
			sqlConnection1.Close();
			cmd.Dispose();
			sqlConnection1.Dispose();
		}
		/// <summary>
		/// Fills dgsast through ViewSastApproveList_Corp_sp with the same steps as
		/// showDataInsidertrading.
		/// </summary>
		public void showDataSast()
		{
			SqlConnection sqlConnection1 = new SqlConnection(this.ConnectionString);
			SqlCommand cmd = new SqlCommand("ViewSastApproveList_Corp_sp", sqlConnection1);
			cmd.CommandType = CommandType.StoredProcedure;
			SqlParameter myParm = null; 
			myParm = new SqlParameter("@SCRIP_ID", SqlDbType.Int,32);
			myParm.Direction = ParameterDirection.Input;
			myParm.Value = Convert.ToInt32(Session["SCRIPID"]);
			cmd.Parameters.Add(myParm);
			sqlConnection1.Open();
			SqlDataAdapter objDataAdapter = new SqlDataAdapter(cmd);
			DataSet objDataSet = new DataSet();
			objDataAdapter.Fill(objDataSet);
			dgsast.DataSource=objDataSet;
			dgsast.DataBind();
			sqlConnection1.Close();
			cmd.Dispose();
			sqlConnection1.Dispose();
		}
		/// <summary>
		/// Fills dgshareholding through ViewShareholdingPatternApproveList_Corp_sp with the same
		/// steps.
		/// </summary>
		public void showDataShareHoldingPattern()
		{
			SqlConnection sqlConnection1 = new SqlConnection(this.ConnectionString);
			SqlCommand cmd = new SqlCommand("ViewShareholdingPatternApproveList_Corp_sp", sqlConnection1);
			cmd.CommandType = CommandType.StoredProcedure;
			SqlParameter myParm = null; 
			myParm = new SqlParameter("@SCRIP_ID", SqlDbType.Int,32);
			myParm.Direction = ParameterDirection.Input;
			myParm.Value = Convert.ToInt32(Session["SCRIPID"]);
			cmd.Parameters.Add(myParm);
			sqlConnection1.Open();
			SqlDataAdapter objDataAdapter = new SqlDataAdapter(cmd);
			DataSet objDataSet = new DataSet();
			objDataAdapter.Fill(objDataSet);
			dgshareholding.DataSource=objDataSet;
			dgshareholding.DataBind();
			sqlConnection1.Close();
			cmd.Dispose();
			sqlConnection1.Dispose();
		}
		/// <summary>
		/// Fills dgcompliancereport through ViewComplianceReportApproveList_Corp_sp with the same
		/// steps.
		/// </summary>
		public void showDataGridComplianceReport()
		{
			SqlConnection sqlConnection1 = new SqlConnection(this.ConnectionString);
			SqlCommand cmd = new SqlCommand("ViewComplianceReportApproveList_Corp_sp", sqlConnection1);
			cmd.CommandType = CommandType.StoredProcedure;
			SqlParameter myParm = null; 
			myParm = new SqlParameter("@SCRIP_ID", SqlDbType.Int,32);
			myParm.Direction = ParameterDirection.Input;
			myParm.Value = Convert.ToInt32(Session["SCRIPID"]);
			cmd.Parameters.Add(myParm);
			sqlConnection1.Open();
			SqlDataAdapter objDataAdapter = new SqlDataAdapter(cmd);
			DataSet objDataSet = new DataSet();
			objDataAdapter.Fill(objDataSet);
			dgcompliancereport.DataSource=objDataSet;
			dgcompliancereport.DataBind();
			sqlConnection1.Close();
			cmd.Dispose();
			sqlConnection1.Dispose();
		}
		/// <summary>
		/// Fills dGridApproveList through ApproveList_ShowCompanyFiling_Corp_sp; Page_Load calls it
		/// first among the seven.
		/// </summary>
		public void showDataGridApproveList()
		{
			SqlConnection sqlConnection1 = new SqlConnection(this.ConnectionString);
			SqlCommand cmd = new SqlCommand("ApproveList_ShowCompanyFiling_Corp_sp", sqlConnection1);
			cmd.CommandType = CommandType.StoredProcedure;
			SqlParameter myParm = null; 
			myParm = new SqlParameter("@SCRIP_ID", SqlDbType.Int,32);
			myParm.Direction = ParameterDirection.Input;
			myParm.Value = Convert.ToInt32(Session["SCRIPID"]);
			cmd.Parameters.Add(myParm);
			sqlConnection1.Open();
			SqlDataAdapter objDataAdapter = new SqlDataAdapter(cmd);
			DataSet objDataSet = new DataSet();
			objDataAdapter.Fill(objDataSet);
			dGridApproveList.DataSource=objDataSet;
			dGridApproveList.DataBind();
			sqlConnection1.Close();
			cmd.Dispose();
			sqlConnection1.Dispose();
		}

		/// <summary>
		/// Fills dgcompanyfactsheet through ViewCompanyFactsheetApproveList_Corp_sp with the same
		/// steps.
		/// </summary>
		public void showDataGridFactsheet()
		{
			SqlConnection sqlConnection1 = new SqlConnection(this.ConnectionString);
			SqlCommand cmd = new SqlCommand("ViewCompanyFactsheetApproveList_Corp_sp", sqlConnection1);
			cmd.CommandType = CommandType.StoredProcedure;
			SqlParameter myParm = null; 
			myParm = new SqlParameter("@SCRIP_ID", SqlDbType.Int,32);
			myParm.Direction = ParameterDirection.Input;
			myParm.Value = Convert.ToInt32(Session["SCRIPID"]);
			cmd.Parameters.Add(myParm);
			sqlConnection1.Open();
			SqlDataAdapter objDataAdapter = new SqlDataAdapter(cmd);
			DataSet objDataSet = new DataSet();
			objDataAdapter.Fill(objDataSet);
			dgcompanyfactsheet.DataSource=objDataSet;
			dgcompanyfactsheet.DataBind();
			sqlConnection1.Close();
			cmd.Dispose();
			sqlConnection1.Dispose();
		}
		/// <summary>
		/// Fills dgcorpannouncement through ViewAnnouncementApproveList_Corp_sp with the same
		/// steps.
		/// </summary>
		public void showDataGridAnnouncemet()
		{
			SqlConnection sqlConnection1 = new SqlConnection(this.ConnectionString);
			SqlCommand cmd = new SqlCommand("ViewAnnouncementApproveList_Corp_sp", sqlConnection1);
			cmd.CommandType = CommandType.StoredProcedure;
			SqlParameter myParm = null; 
			myParm = new SqlParameter("@SCRIP_ID", SqlDbType.Int,32);
			myParm.Direction = ParameterDirection.Input;
			myParm.Value = Convert.ToInt32(Session["SCRIPID"]);
			cmd.Parameters.Add(myParm);
			sqlConnection1.Open();
			SqlDataAdapter objDataAdapter = new SqlDataAdapter(cmd);
			DataSet objDataSet = new DataSet();
			objDataAdapter.Fill(objDataSet);
			dgcorpannouncement.DataSource=objDataSet;
			dgcorpannouncement.DataBind();
			sqlConnection1.Close();
			cmd.Dispose();
			sqlConnection1.Dispose();
		}
		/// <summary>
		/// The new index must be set before rebinding, because DataBind renders the page held in
		/// CurrentPageIndex. Each paging handler below follows this order for its own grid and show
		/// method.
		/// </summary>
		private void dGridApproveList_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dGridApproveList.CurrentPageIndex = e.NewPageIndex;
			showDataGridApproveList();
		}

		private void dgcorpannouncement_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgcorpannouncement.CurrentPageIndex = e.NewPageIndex;
			showDataGridAnnouncemet();
		}

		private void dgcompanyfactsheet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgcompanyfactsheet.CurrentPageIndex = e.NewPageIndex;
			showDataGridFactsheet();	
		}

		private void dgcompliancereport_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgcompliancereport.CurrentPageIndex = e.NewPageIndex;
			showDataGridComplianceReport();		
		}

		private void dgshareholding_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgshareholding.CurrentPageIndex = e.NewPageIndex;
			showDataShareHoldingPattern();		
		}

		/// <summary>
		/// InitializeComponent attaches this handler to dgsast's SelectedIndexChanged; selecting a
		/// row there performs no action.
		/// </summary>
		private void Datagrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void dgsast_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgsast.CurrentPageIndex = e.NewPageIndex;
			showDataSast();		
		}

		private void dginsidertrading_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dginsidertrading.CurrentPageIndex = e.NewPageIndex;
			showDataInsidertrading();		
		}
	}
}
