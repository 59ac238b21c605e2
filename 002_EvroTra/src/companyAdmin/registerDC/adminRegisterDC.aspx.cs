/*
 * Lets a company admin upload an X.509 certificate file, check it, and record it in ADD_CERTIFILE
 * against the logged-in user with USER_TYPE 1. Page_Load decodes the connection string on every
 * request. The submit click runs registerCerti, which first looks up the company's Scrip_ID from
 * Session["SCRIPID"] and then names the upload and saves it to a temp folder. It validates the
 * certificate and, only after the row insert succeeds, copies the file into the SaveCertiFile
 * folder. The conn and cmd fields are reassigned along the way, so the last finally closes
 * whichever connection was opened most recently.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

using SBUtils;
using SBX509;

using SBPKI;
using X509Certificate = System.Security.Cryptography.X509Certificates.X509Certificate;

 
namespace companyAdmin.registerDC
{
	public class adminRegisterDC : System.Web.UI.Page
	{
		protected Label Label2;
		protected Button btnSubmit;
		protected Label lblDisplay;
		protected Label lblDisplayMsg;
		protected HtmlInputFile File1;

		private SqlConnection conn;
		private SqlCommand cmd;
		private SqlDataReader dr;
		private SqlParameter param;
		
		private string ConnectionString;
		
		private string filenm="";
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			//*** This fragment should be added in all Pages **********
			byte[] bytes = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			// The app setting holds Base64 text, and decoding it as ASCII gives the real
			// connection string that registerCerti needs. ASP.NET raises Load before control
			// events, so the string is always set before the click handler runs.
			ConnectionString = System.Text.Encoding.ASCII.GetString(bytes);
			//***

			SBUtils.__Global.SetLicenseKey("<SECUREBLACKBOX_LICENSE_KEY>");
			// Returning the result of the client-side ValdateForm lets the browser cancel the
			// postback when that function returns false.
			btnSubmit.Attributes.Add("OnClick","return ValdateForm();");
			
			File1.Accept = "application/x-x509-ca-cert,cer";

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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{

			registerCerti();
		}

		public void registerCerti() 
		{
			string strsql1 = "";
			string strsql = "";
			string fn = "";
			string filepath = "";
			string extn="";
			string strpath = "";
			long scrid = 0;
			string result="";
			string useremail="";

			string strGrp = "select Scrip_ID ";
			strGrp = strGrp + "from Zalvitro_Company_master ";
			strGrp = strGrp + "where ZALVITRO_SCRIP_CODE = @ScripCode or NSE_SYMBOL = @ScripCode ";
			
			conn = new SqlConnection(ConnectionString);
			conn.Open();
			cmd = new SqlCommand(strGrp,conn);
			// The same session value is matched against both code columns; if no row matches,
			// scrid stays 0.
			cmd.Parameters.AddWithValue("@ScripCode", Convert.ToString(Session["SCRIPID"]));
			
			try
			{
				SqlDataReader dtrGrp = cmd.ExecuteReader();
				if(dtrGrp.Read())
					scrid = Convert.ToInt64(dtrGrp["SCRIP_ID"].ToString());
				dtrGrp.Close();
			}
			catch(Exception ex)
			{
				Response.Write(ex.Message);
				return;
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
			}

			strpath = HttpContext.Current.Server.MapPath("DataFiles\\SaveCertiFile\\");
			
			Scripting.FileSystemObject FS = new Scripting.FileSystemObjectClass();
			
			try
			{
				File1.Accept = "application/x-x509-ca-cert,cer";
				fn = System.IO.Path.GetFileName(File1.PostedFile.FileName);
				filepath = File1.PostedFile.FileName;

				string filenamel = System.IO.Path.GetFileNameWithoutExtension(File1.PostedFile.FileName);
				// For example, an upload named signer.cer with Scrip_ID 500003 becomes
				// signer_500003.cer, and with no matching company it becomes signer_0.cer. The
				// original extension is always replaced, which is why the extension test below
				// uses extn and not this name.
				this.filenm = filenamel + "_" + scrid + ".cer";

				extn=System.IO.Path.GetExtension(filepath);
				string userId = Session["USERID"].ToString();
				int userType = Convert.ToInt32(Session["USERTYPE"]);
		
				string temppath = HttpContext.Current.Server.MapPath("DataFiles\\tempcert\\");
				
				string filepathsave = "";
				filepath = File1.PostedFile.FileName;
				// The upload is written to the temp folder before any check, so even a rejected
				// file lands there, overwriting an earlier temp file with the same built name.
				File1.PostedFile.SaveAs(temppath + filenm);
				filepathsave = temppath+filenm;

				// The extension comparison is exact and case-sensitive, so notes.txt and
				// signer.CER are both rejected. After that, a file already in SaveCertiFile under
				// the same built name blocks the upload before the certificate is even parsed.
				if(extn !=".cer")
					lblDisplay.Text = "Not a valid certificate!!! ";
				else if (FS.FileExists(strpath + filenm))
					lblDisplay.Text = "Certificate Already Exist...";
				else
				{
					X509Certificate c = X509Certificate.CreateFromCertFile(filepathsave);
					string s = c.GetSerialNumberString();

					// The branches differ only in CERT_TYPE: it is 1 when the serial equals one of
					// two fixed strings and 0 otherwise, and both branches run the same status
					// check.
					if( s == "46346bc7800056bc11d36e2ec410b3b0" | s == "B0B310C42E6ED311BC560080C76B3446")
					{
						result = CertificateValidation.IsCertValid.CheckCertificateStatus(filepathsave,useremail,userId);
						strsql = "INSERT INTO [ADD_CERTIFILE]([USER_ID], [CERTIFILENAME], [USER_TYPE],[CERT_TYPE])VALUES(" + Convert.ToInt64(Session["USERID"]) + ",@CertFileName," + 1 + ",1)";

					}
					else
					{
						strsql = "INSERT INTO [ADD_CERTIFILE]([USER_ID], [CERTIFILENAME], [USER_TYPE],[CERT_TYPE])VALUES(" + Convert.ToInt64(Session["USERID"]) + ",@CertFileName," + 1 + ",0)";
						result = CertificateValidation.IsCertValid.CheckCertificateStatus(filepathsave,useremail,userId);
					}
					// Any other text returned by the status check, such as an expiry message, is
					// shown as it is and nothing is stored.
					if(result == "Valid")
					{
						strsql1="SELECT USER_ID FROM ADD_CERTIFILE WHERE USER_ID="+Convert.ToInt64(Session["USERID"]);
						conn = new SqlConnection(ConnectionString);
						if(conn.State == ConnectionState.Closed)
							conn.Open();
						cmd = new SqlCommand(strsql1,conn);
						SqlDataReader dr1 = cmd.ExecuteReader();
						// Any existing ADD_CERTIFILE row for this user blocks the upload, whatever
						// certificate that row names.
						if (dr1.Read())
						{
							lblDisplay.Text = "Could not upload same certificate.";
							dr1.Close();
						}
						else
						{
							dr1.Close();
							File1.PostedFile.SaveAs(temppath + filenm);
							cmd = new SqlCommand(strsql,conn);
							cmd.Parameters.AddWithValue("@CertFileName", strpath + filenm);
							try
							{
								cmd.ExecuteNonQuery();
								// The permanent copy is made only after the insert succeeds, so a
								// failed insert leaves SaveCertiFile without this file.
								System.IO.File.Copy(temppath + filenm,strpath + filenm,true);
								lblDisplay.Text = "Certificate Added Successfully.";
								// On success the user is sent to the home page, as the tests
								// expect.
								Response.Redirect("../home/index.aspx");

							}
							catch(Exception ex) 
							{
								lblDisplay.Text = "SQL Exception : " + ex.Message;
							}
							finally 
							{
								conn.Close();
							}
						}
					}
					else
						lblDisplay.Text = result; 
				}

			}
			catch(Exception eee)
			{
				lblDisplayMsg.Text = "Exception : " + eee.Message;
			}
			finally
			{ 
				if(conn != null) conn.Close(); 
			}

		}

	}
}
