/*
 * Guards an administrator page for financial-year dates. Each request checks the session and the
 * rotating salt cookie, then resolves SCRIP_ID from result_quater_master using the value in
 * Session["SCRIPID"]. The date text boxes and regular-expression validators are declared as
 * controls, but InitializeComponent wires only Page_Load, so no submit handler is attached in this
 * class.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
using CryptoSysAPI;

namespace companyAdmin.UpdateFinancialYear {
    public class updateFinanceYear : System.Web.UI.Page {
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Button btnSubmit;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.TextBox txtPtoDate;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox txtCfromDate;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.TextBox txtCtoDate;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected RegularExpressionValidator RegularExpressionValidator4;
        protected RegularExpressionValidator RegularExpressionValidator3;
        protected System.Web.UI.WebControls.TextBox txtPfromDate;
        private string ConnectionString;
        protected System.Web.HttpCookie cookie;
        /// <summary>
        /// Stays 0 when no result_quater_master row matches Session["SCRIPID"].
        /// </summary>
        private decimal SCRIP_ID;

        private void Page_Load(object sender, System.EventArgs e) {
            // A missing USERID sends the user to login; Redirect ends the response there, so the
            // code below does not run.
            if (System.Web.HttpContext.Current.Session["USERID"] == null)
                System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
            else {
                //cookie management
                String strSaltValue = Session["saltvalue"].ToString();
                // Session["saltvalue"] must already be set, otherwise ToString throws. Its
                // uppercase hex Md5 digest is the value the "testvalue" cookie must carry.
                Md5 Md5;
                Md5 = Md5.Instance(); //create instance of MD5 algorithm
                Md5.Init();
                Md5.AddData(strSaltValue);
                String strTemp = Md5.HexDigest().ToUpper();
                cookie = Request.Cookies["testvalue"];
                String cookievalue = cookie == null ? null : cookie.Value;
                // A missing cookie yields null and fails the comparison; on failure the session is
                // abandoned before redirecting.
                if (!strTemp.Equals(cookievalue)) {
                    Session.Abandon();
                    System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
                } else {
                    // After a match, a new salt is stored and the cookie is reissued with its
                    // digest, so each cookie value passes only once.
                    GeneratingSaltlb.generatingsalt obj = new GeneratingSaltlb.generatingsalt();
                    strSaltValue = obj.returnrandomstring();
                    Session["saltvalue"] = strSaltValue;
                    Md5 = Md5.Instance(); //create instance of MD5 algorithm
                    Md5.Init();
                    Md5.AddData(strSaltValue);
                    String strCookievalue = Md5.HexDigest().ToUpper();            // get hash value
                    cookie = new HttpCookie("testvalue");
                    cookie.Value = strCookievalue;
                    Response.Cookies.Add(cookie);
                }
            }

            string sqlstr = "";
            // Decoded on every request from Base64 text in appSettings, read as ASCII.
            byte[] byteConnectString = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.Encoding.ASCII.GetString(byteConnectString);

            // Either the id or the quarter symbol may match the session value; only the first
            // row's rst_scrip_id is taken.
            string strSql = "select rst_scrip_id from result_quater_master where rst_scrip_id= @ScripCode or rst_quater_symbol = @ScripCode ";
            SqlConnection thisConnection1 = new SqlConnection(ConnectionString);
            thisConnection1.Open();
            // The finally block closes the connection even if the query or GetDecimal throws.
            try {
                SqlCommand thisCommand1 = new SqlCommand(strSql, thisConnection1);
                thisCommand1.Parameters.AddWithValue("@ScripCode", Convert.ToString(Session["SCRIPID"]));
                SqlDataReader thisreader1 = thisCommand1.ExecuteReader();
                // GetDecimal requires a decimal column; any other column type makes it throw.
                if ((thisreader1.Read()))
                    SCRIP_ID = thisreader1.GetDecimal(0);
                thisreader1.Close();
            } finally {
                thisConnection1.Close();
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {
            this.ID = "updateFinanceYear";
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
