/*
 * Company search pop-up that matches the entered text anywhere in SCRIP_NAME and binds the
 * matching ZALVITRO scrip codes, NSE symbols and names to a paged grid. Page_Load decodes the
 * connection string on every request. The submit and page-change handlers run after Load and reach
 * the database through FillGrid, which uses that string. The cancel and submit buttons also run
 * client script before posting back.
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
using System.Configuration;
using System.Text;
using Message;
using Filterlb;

namespace corpAdmin
{
	/// <summary>
	/// Summary description for popupCompany.
	/// </summary>
	public class popupCompany : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.Label Label1; 
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.DataGrid dgcompany;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Data.SqlClient.SqlConnection Conn;
		protected System.Data.SqlClient.SqlCommand cmd;
		private System.Data.SqlClient.SqlDataAdapter damp;
		protected System.Web.UI.WebControls.Label lblMSG;

		private string ConnectionString;

		private void Page_Load(object sender, System.EventArgs e)
		{
			btnCancel.Attributes.Add("OnClick","return ChildWinClose();");
			btnSubmit.Attributes.Add("OnClick","return Validation();");
			byte[] connectionBytes = System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(connectionBytes);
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
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.dgcompany.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcompany_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// An input of just an underscore is refused because in LIKE it matches any single
		/// character, so the pattern would list every company with a non-empty name.
		/// </summary>
		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			
			if(txtCompanyName.Text == "_")
				MessageBox.Show("Only Underscore is not allowed. Please enter valid search criteria.");
			else
				FillGrid();
		}

		/// <summary>
		/// Changing page reruns the search with whatever is in the text box now and rebinds at the
		/// new index.
		/// </summary>
		private void dgcompany_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgcompany.CurrentPageIndex = e.NewPageIndex;
			FillGrid();
		}

		public void FillGrid()
		{
			Filterlb.filter fobj=new Filterlb.filter();
			
			Conn = new SqlConnection(ConnectionString);

			string strquery="select Zalvitro_Scrip_Code as ZalvitroCompanyCode, Nse_Symbol as CompanyCode,SCRIP_NAME as CompanyName from ZALVITRO_COMPANY_MASTER where SCRIP_NAME Like @SCRIP_NAME11";

				SqlParameter scrip;
				scrip = null;
				cmd = new SqlCommand(strquery, Conn);
  				// The text is wrapped in % on both sides, so an empty box becomes %% and matches
  				// every row.
  				scrip = cmd.Parameters.Add("@SCRIP_NAME11",string.Format("%{0}%",txtCompanyName.Text));
			
			try
			{
				
				// The adapter opens the closed connection itself for Fill and closes it again, so
				// after a normal run Conn.Close in finally has nothing left to close.
				damp=new SqlDataAdapter(cmd);
				DataSet dscom = new DataSet();

				damp.Fill(dscom);
				
				// With no rows the grid is hidden rather than bound to an empty set.
				if (dscom.Tables[0].Rows.Count>0)
				{
					dgcompany.Visible=true;
					dgcompany.DataSource=dscom;
					dgcompany.DataBind();
					lblMSG.Text = " You can use either ZALVITRO Scrip Code Or NSE Symbol";
				}
				else
				{
					dgcompany.Visible=false;
					lblMSG.Text="Sorry could not find any company for the search criteria.";
				}
			}
			catch(Exception f)
			{
				// Any failure is reported through the label instead of the error page.
				lblMSG.Text=f.Message; 
			}
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}

		/// <summary>
		/// Does no server work; the button relies on ChildWinClose, attached in Page_Load.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
		
		}

	}
}
