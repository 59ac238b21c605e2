using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Resources;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace EvroTra.home
{
	/// <summary>
	/// Summary description for index.
	/// </summary>
	public class index : System.Web.UI.Page
	{
		protected SqlConnection Conn;
		protected SqlCommand Comm;
		protected SqlDataReader dr;
		protected SqlDataAdapter dap;
		protected DataSet ds ;
		// connection settings
		private string ConnectionString;
		private string strAdminID;
		protected System.Web.HttpCookie cookie;

		/// <summary>
		/// A missing USERID, or a cookie that is not the uppercase MD5 hex of the session salt,
		/// sends the user to login.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(System.Web.HttpContext.Current.Session["USERID"]==null)
			{
				System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
			}
			else
			{
				string val1=Session["saltvalue"].ToString();

				CryptoSysAPI.Md5 objNative=CryptoSysAPI.Md5.Instance();
				objNative.Init();

				objNative.AddData(val1);
				string uservalue=objNative.HexDigest().ToUpper();

				cookie=Request.Cookies["testvalue"];
				string testval=cookie == null ? null : cookie.Value;

				if(!uservalue.Equals(testval))
				{
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
				}
				else
				{
					// On a match the salt is rotated, so each response carries a new cookie that
					// only the next request can use.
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
					// Activity 59 is recorded only after the cookie check passes.
					logUtility.IcerslogUtility objIcerslogUtility=new logUtility.IcerslogUtility(); 
					objIcerslogUtility.Activity(59);
				}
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
