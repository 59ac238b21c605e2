using System;
using System.ComponentModel;
using System.Web;
using System.Resources;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace corpAdmin.help
{
	/// <summary>
	/// Summary description for help.
	/// </summary>
	public class help : System.Web.UI.Page
	{
		/// <summary>
		/// Records activity 54 on every load of the help page, postbacks included.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility objIcerslogUtility=new logUtility.IcerslogUtility(); 
			objIcerslogUtility.Activity(54);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent wires Page_Load; without it the activity is never recorded.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		public help()
		{
		}

	}

}
