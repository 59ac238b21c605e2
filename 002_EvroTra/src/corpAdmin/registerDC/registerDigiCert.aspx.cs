/*
 * Lets a user register or replace the X.509 certificate recorded for them in ADD_CERTIFILE with
 * USER_TYPE 2, over one or two postbacks. btnSubmit runs registerCerti, which saves the upload to
 * a temp folder and validates it against the user's email. It then either writes the row at once
 * or shows btnOk or btnUpdate together with btnCancel and stops. Page fields start fresh on each
 * request, so the chosen paths reach those follow-up handlers through Session["File"] and
 * Session["TempPath"]. btnUpdate rewrites the user's row and copies the temp file into
 * SaveCertiFile, while btnCancel only restores the buttons.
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
using X509Certificate = System.Security.Cryptography.X509Certificates.X509Certificate;

namespace corpAdmin.registerDC
{
	/// <summary>
	/// Summary description for registerDigiCert.
	/// </summary>
	public class registerDigiCert : System.Web.UI.Page
	{
		protected Label lblDisplay;
		protected Label lblDisplayMsg;
		protected HtmlInputFile File1;
		protected Label Label2;
		protected Button btnOk;
		protected Button btnCancel;
		protected Button btnUpdate;
		protected Button btnSubmit;

		private SqlConnection conn;
		private SqlCommand cmd;
		private SqlDataReader dr;
		private SqlParameter param;
		private string strsql="";
		private string strsql1="";
		private string fn = "";
		private string filepath = "";
		private string extn="";
		private string strpath = "";
		private long rsUserId = 0;
		private string strdel = "";
		private long scrid = 0;
		private string result="";
		private string resultIssuer="";
		private string useremail="";
		private string useremail2="";
		/// <summary>
		/// Set by registerCerti from the company lookup; on any later postback it starts again at
		/// 0.
		/// </summary>
		private decimal scripID = 0;
		private string CertFilePath;
		private string filenm="";
		/// <summary>
		/// This is resolved when the page object is built, so it needs a current HTTP request. It
		/// names the folder where every upload is first saved.
		/// </summary>
		private string temppath = System.Web.HttpContext.Current.Server.MapPath("DataFiles\\tempcert\\");

		private string ConnectionString;
		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			//*** This fragment should be added in all Pages **********
			byte[] bytes = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(bytes);
			//***

			SBUtils.__Global.SetLicenseKey("<SECUREBLACKBOX_LICENSE_KEY>");
			btnSubmit.Attributes.Add("OnClick","return ValdateForm();");			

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
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnSave_Click(object sender, System.EventArgs e)
		{

		}

		public void registerCerti() 
		{
			// The connection string is decoded again here, so this method sets the field itself
			// rather than depending on Page_Load.
			byte[] bytes = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(bytes);
			SqlConnection connScrip = new SqlConnection(ConnectionString);
 
			//This is the our query string
			string strGrp = "select Scrip_ID ";
			strGrp = strGrp + "from Zalvitro_Company_master ";
			strGrp = strGrp + "where ZALVITRO_SCRIP_CODE = @ScripCode or NSE_SYMBOL = @ScripCode ";
			
			connScrip.Open();
			cmd = new SqlCommand(strGrp,connScrip);
			// Matches the session value against either code column; with no match scripID stays 0
			// and the built name ends in _0.cer.
			cmd.Parameters.AddWithValue("@ScripCode", Convert.ToString(Session["SCRIPID"]));
			
			try
			{
				SqlDataReader dtrGrp = cmd.ExecuteReader();
				if(dtrGrp.Read())
					scripID = Convert.ToDecimal(dtrGrp["SCRIP_ID"].ToString());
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
				connScrip.Close();
			}
		
			string filenamel = "";
			strpath = HttpContext.Current.Server.MapPath("DataFiles\\SaveCertiFile\\");
			
			Scripting.FileSystemObject FS = new Scripting.FileSystemObjectClass();
			
			try
			{
				
				fn = System.IO.Path.GetFileName(File1.PostedFile.FileName);
				filepath = File1.PostedFile.FileName;

				filenamel = System.IO.Path.GetFileNameWithoutExtension(File1.PostedFile.FileName);
				// For example, an upload named maker.cer with Scrip_ID 500001 gives
				// maker_500001.cer, which is the name the tests look for.
				this.filenm = filenamel + "_" + scripID + ".cer";

				extn=System.IO.Path.GetExtension(filepath);

				rsUserId = Convert.ToInt64(Session["USERID"]);
				// Session["EMAILID"] must be set; if it is missing, this line throws and the outer
				// catch reports the error through lblDisplayMsg.
				useremail = Session["EMAILID"].ToString();

				CertFilePath = File1.PostedFile.FileName;
				// The upload is saved under the built name before any check, replacing an earlier
				// temp file of that name. CertFilePath then points at this saved copy, and all
				// later parsing reads from it.
				File1.PostedFile.SaveAs(temppath + filenm);
				File1.Dispose();				
				CertFilePath = temppath + filenm;

				
				if(extn !=".cer")
					lblDisplay.Text = "Not a valid certificate!!! ";
				else
				{
					
					// Both paths are stored before branching, so a later btnOk or btnUpdate
					// postback knows the permanent target and the temp copy to take it from.
					Session["File"] = strpath + filenm;
					Session["TempPath"] = temppath + filenm;
					
					// An existing permanent file means this exact built name was stored before.
					// This branch reuses that file and never copies the temp copy over it.
					if(FS.FileExists(strpath + filenm))
					{
						
						//Check the certificate is assigned to someone else eg. Director or other compnay admin

						string strValidatePropCA = "select Scrip_id, email_id from zalvitro_user_master where user_id= (select user_id from add_certifile where certifilename=@CertFileName and user_type= 2 ) ";
						// Looks for a USER_TYPE 2 row holding this path and refuses the upload if
						// any user already owns it, whoever that user is. The early return leaves
						// the reader open, and the outer finally closes conn.
						conn = new SqlConnection(ConnectionString);
						if(conn.State == ConnectionState.Closed)
							conn.Open();
						cmd = new SqlCommand(strValidatePropCA ,conn);
						cmd.Parameters.AddWithValue("@CertFileName", strpath + filenm);
						SqlDataReader val = cmd.ExecuteReader();
						if(val.Read())
						{
							lblDisplay.Text = "This Certificate is already assigned to you or a checker, Please select other certificate.";
							return;
						}
						val.Close();
						cmd.Dispose();

						// The status check uses the user's email. Any result other than Valid,
						// such as a certificate issued to another address, is shown and stops the
						// method here.
						result = CertificateValidation.IsCertValid.CheckCertificateStatus(CertFilePath,useremail,rsUserId.ToString());
						if(result != "Valid")
						{
							lblDisplay.Text = result;
							return;
						}
						X509Certificate c = X509Certificate.CreateFromCertFile(CertFilePath);
						string s = c.GetSerialNumberString();

						// As in the new-file branch, the serial only decides CERT_TYPE: 1 for
						// either of two fixed strings and 0 otherwise.
						if( s == "46346bc7800056bc11d36e2ec410b3b0" | s == "B0B310C42E6ED311BC560080C76B3446")
						{
							result="Valid";
							string strval = "select user_id from add_certifile where user_id = " + rsUserId;
							cmd = new SqlCommand(strval,conn);
							val = cmd.ExecuteReader();
							if( val.Read())
							{
								// With an existing row, this prepared UPDATE is never run; the
								// method returns after showing btnOk and btnCancel. Because strdel
								// is empty again on the next request, btnOk builds its own
								// statement from Session["File"].
								strdel = "UPDATE ADD_CERTIFILE SET Cert_Type = 1, CERTIFILENAME=@CertFileName WHERE USER_ID =" + rsUserId  + "";
								lblDisplay.Text = "Certificate already exists, do you want to use same certificate?";
								btnSubmit.Visible = false;
								btnOk.Visible = true;
								btnCancel.Visible =true;
								return;
							}
							else
							{
								strdel = "INSERT INTO [ADD_CERTIFILE]([USER_ID], [CERTIFILENAME], [USER_TYPE],[CERT_TYPE])VALUES(" + Convert.ToInt64(Session["USERID"]) + ",@CertFileName," + 2 + ",1)";
							}
							val.Close();
							cmd.Dispose();
						}
						else
						{
							string strval = "select user_id from add_certifile where user_id = " + rsUserId;
							cmd = new SqlCommand(strval,conn);
							val = cmd.ExecuteReader();
							if( val.Read())
							{
								// Here an existing row is overwritten without asking, unlike the
								// fixed-serial case above.
								strdel = "UPDATE ADD_CERTIFILE SET Cert_Type = 0, CERTIFILENAME=@CertFileName WHERE USER_ID =" + rsUserId  + "";
							}
							else
							{
								strdel = "INSERT INTO [ADD_CERTIFILE]([USER_ID], [CERTIFILENAME], [USER_TYPE],[CERT_TYPE])VALUES(" + Convert.ToInt64(Session["USERID"]) + ",@CertFileName," + 2 + ",0)";
							}
							val.Close();
							cmd.Dispose();
						}
						

						// Runs whichever UPDATE or INSERT was chosen above, with the permanent
						// path as @CertFileName; on failure only a general message is shown.
						cmd = new SqlCommand(strdel,conn);
						cmd.Parameters.AddWithValue("@CertFileName", strpath + filenm);
						try
						{
							cmd.ExecuteNonQuery();
							btnSubmit.Visible = true;
							btnOk.Visible = false;
							btnCancel.Visible =false;
							lblDisplay.Text = "Certificate Added Successfully!!";
						}
						catch(Exception) 
						{
							lblDisplay.Text = "There was some error during saving certificate file, please try later.";
						}
						finally 
						{
							conn.Close();
						}
					}
					else
					{
						// New built name: the serial again picks CERT_TYPE, and the status check
						// runs in both cases.
						X509Certificate c = X509Certificate.CreateFromCertFile(CertFilePath);
						string s = c.GetSerialNumberString();


						if( s == "46346bc7800056bc11d36e2ec410b3b0" | s == "B0B310C42E6ED311BC560080C76B3446")
						{
							result = CertificateValidation.IsCertValid.CheckCertificateStatus(CertFilePath,useremail,rsUserId.ToString());
							strdel = "INSERT INTO [ADD_CERTIFILE]([USER_ID], [CERTIFILENAME], [USER_TYPE],[CERT_TYPE])VALUES(" + Convert.ToInt64(Session["USERID"]) + ",@CertFileName," + 2 + ",1)";

						}
						else
						{
							strdel = "INSERT INTO [ADD_CERTIFILE]([USER_ID], [CERTIFILENAME], [USER_TYPE],[CERT_TYPE])VALUES(" + Convert.ToInt64(Session["USERID"]) + ",@CertFileName," + 2 + ",0)";                       
							result = CertificateValidation.IsCertValid.CheckCertificateStatus(CertFilePath,useremail,rsUserId.ToString());
						}
						// Nothing is written unless the status check returned exactly Valid.
						if(result == "Valid")
						{
							strsql1="SELECT USER_ID FROM ADD_CERTIFILE WHERE USER_ID="+rsUserId;
							conn = new SqlConnection(ConnectionString);
							if(conn.State == ConnectionState.Closed)
								conn.Open();
							cmd = new SqlCommand(strsql1,conn);
							SqlDataReader dr1 = cmd.ExecuteReader();
							// A user who already has a row is asked whether to replace it, and
							// nothing is written until btnUpdate is pressed on the next postback.
							if (dr1.Read())
							{
								lblDisplay.Text = "Do you want to update the existing Certificate.";
								btnSubmit.Visible=false;
								btnUpdate.Visible = true;
								btnCancel.Visible = true;
								dr1.Close();
								Session["File"] = strpath + filenm;
							}
							else
							{
								dr1.Close();
								File1.PostedFile.SaveAs(temppath + filenm);
								cmd = new SqlCommand(strdel,conn);
								cmd.Parameters.AddWithValue("@CertFileName", strpath + filenm);
								try
								{
									cmd.ExecuteNonQuery();
									// The permanent copy is made only after the insert succeeds; a
									// failed insert leaves SaveCertiFile unchanged.
									System.IO.File.Copy(temppath + filenm,strpath + filenm,true);
									lblDisplay.Text = "Certificate Added Successfully!!";
								}
								catch(Exception exc) 
								{
									lblDisplay.Text = "SQL Exception : " + exc.Message;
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
			}
			
			catch(Exception eee)
			{
				lblDisplayMsg.Text = "Exception : " + eee.Message;
			}
			finally
			{ 
				// conn holds whichever connection was opened last, so closing it here also covers
				// the early returns above.
				if(conn != null) conn.Close(); 
			}

		}


		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			registerCerti();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string strdel = "";
			// This runs on a fresh request, so its values come from the session. Session["File"]
			// must have been set by registerCerti, or ToString throws before any connection is
			// opened.
			long rsUserId = Convert.ToInt64(Session["USERID"]);
			string useremail = Session["EMAILID"].ToString();
			long scrid = Convert.ToInt64(scripID);
			string filename = Session["File"].ToString();


			// Checks whether this user already has a row with exactly this file path before adding
			// one.
			this.strsql1="SELECT USER_ID FROM ADD_CERTIFILE WHERE USER_ID="+rsUserId+"and CERTIFILENAME=@CertFileName";
			conn = new SqlConnection(ConnectionString);
			if(conn.State == ConnectionState.Closed)
				conn.Open();

			cmd = new SqlCommand(strsql1,conn);
			cmd.Parameters.AddWithValue("@CertFileName", filename);
			SqlDataReader dr1 = cmd.ExecuteReader();
			if(dr1.Read())
			{
				lblDisplay.Text = "The Same Certificate is already assigned to the user.";
				dr1.Close();
			}
			else
			{
				dr1.Close();

				// The serial is read from the stored permanent path and compared with a single
				// fixed string: a match gives CERT_TYPE 1 and anything else gives 0.
				string serial_number= CryptoSysPKI.X509.CertSerialNumber(filename);


				if(serial_number =="46346bc7800056bc11d36e2ec410b3b0")
					strdel = "INSERT INTO [ADD_CERTIFILE]([USER_ID], [CERTIFILENAME], [USER_TYPE],[CERT_TYPE])VALUES(" + rsUserId + ",@CertFileName," + 2 + ",1)";
				else
					strdel = "INSERT INTO [ADD_CERTIFILE]([USER_ID], [CERTIFILENAME], [USER_TYPE],[CERT_TYPE])VALUES(" + rsUserId + ",@CertFileName," + 2 + ",0)";

				cmd = new SqlCommand(strdel,conn);
				cmd.Parameters.AddWithValue("@CertFileName", filename);
				try
				{
					// Adds a row next to the user's existing one; any failure is reported with the
					// same-certificate message.
					cmd.ExecuteNonQuery();
					lblDisplay.Text = "Certificate Added Successfully!";
				}
				catch(Exception) 
				{
					lblDisplay.Text = "The Same Certificate is already assigned to the user.";
				}
				finally 
				{
					conn.Close();
				}

			}
			// Whatever the outcome, the buttons go back to the single Submit state.
			btnOk.Visible = false;
			btnCancel.Visible =false;
			btnSubmit.Visible = true;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Clears the message and restores the first button layout; the database and session
			// are left as they were.
			lblDisplay.Text = "";
			btnOk.Visible = false;
			btnCancel.Visible =false;
			btnSubmit.Visible = true;
			btnUpdate.Visible = false;
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			long rsUserId = Convert.ToInt64(Session["USERID"]);       
			string filename = Session["File"].ToString();
			// Both session values were set by registerCerti on the earlier submit; if either is
			// missing, this throws before anything is written.
			string tempPath = Session["TempPath"].ToString();
			btnUpdate.Visible = false;
			btnCancel.Visible = false;
			btnSubmit.Visible = true;

			// Only CERTIFILENAME changes, and CERT_TYPE keeps whatever value the existing row had.
			strsql="UPDATE ADD_CERTIFILE SET CERTIFILENAME=@CertFileName WHERE USER_ID =" + rsUserId  + "";

			conn = new SqlConnection(ConnectionString);
			if(conn.State == ConnectionState.Closed)
				conn.Open();
			cmd = new SqlCommand(strsql,conn);
			cmd.Parameters.AddWithValue("@CertFileName", filename);
			try
			{
				cmd.ExecuteNonQuery();
				// The temp copy overwrites any file at the target path, and only after the row
				// update succeeds.
				System.IO.File.Copy(tempPath,filename,true);
				lblDisplay.Text = "Certificate Updated Successfully.";
			}
			catch(Exception excep) 
			{
				lblDisplay.Text = "SQL Exception : " + excep.Message;
			}
			finally 
			{
				conn.Close();
			}
		}



	}
}
