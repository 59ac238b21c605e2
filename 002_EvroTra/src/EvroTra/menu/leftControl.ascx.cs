/*
 * Left menu control that shows one of three link panels according to the user type and role the
 * login page stored in the session. It reads the session on every load and needs those keys to be
 * present.
 */
namespace EvroTra.menu
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	/// <summary>
	///		Summary description for left.
	/// </summary>
	public abstract class left : System.Web.UI.UserControl
	{
		// For setting links as per user type
		protected System.Web.UI.WebControls.Panel SuperUser;
		protected System.Web.UI.WebControls.Panel MakerUser;
		protected System.Web.UI.WebControls.Panel CheckerUser;
		protected System.Web.UI.WebControls.Panel User;

		/// <summary>
		/// Handles the Load event of the Page control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// USERTYPE 1 wins over any role; otherwise ROLE_ID 2 selects CheckerUser and every
			// other role MakerUser, so USERTYPE 2 with ROLE_ID 1 shows MakerUser. A missing
			// session key makes ToString throw, so the control only works after login.
			if(System.Web.HttpContext.Current.Session["USERTYPE"].ToString() == "1") //	Super Users
			{
				SuperUser.Visible = true;
				MakerUser.Visible = false;
				CheckerUser.Visible = false;
			}
			else if(!System.Web.HttpContext.Current.Session["ROLE_ID"].ToString().Equals("2")) // Corporate: User
			{
				SuperUser.Visible = false;
				MakerUser.Visible = true;
				CheckerUser.Visible = false;
			}
			else if(System.Web.HttpContext.Current.Session["ROLE_ID"].ToString() == "2") //	Corporate:Admin
			{
				SuperUser.Visible = false;
				MakerUser.Visible = false;
				CheckerUser.Visible = true;
			}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
