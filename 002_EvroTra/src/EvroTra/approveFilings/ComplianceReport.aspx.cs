namespace EvroTra.approveFilings
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Mail;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class Login_Details_QCR
    {
        public string loginID;
        public string loginPassword;
        public long scripID;
        public long userID;

        public Login_Details_QCR()
        {
            this.userID = 0L;
            this.scripID = 0L;
            this.loginID = "";
            this.loginPassword = "";
        }
    }

    public class Compliance_Items_WS
    {
        public bool complianceYesNo;
        public string clause;
        public bool isActive;
        public long itemRank;
        public long itemID;
        public bool isHeading;
        public string itemDescription;
        public bool isMandatory;
        public long errorCode;
        public string errorDescription;
        public string remarks;
        public bool isDisplayed;
        public string displayPosition;
        public string date_stam;
        public string qurter_filingfor;
        public string XBRLTag;

        public Compliance_Items_WS()
        {
            this.itemID = 0L;
            this.itemDescription = "";
            this.isHeading = false;
            this.isMandatory = false;
            this.clause = "";
            this.isActive = false;
            this.itemRank = 0L;
            this.errorCode = 0L;
            this.errorDescription = "";
            this.complianceYesNo = false;
            this.remarks = "";
            this.isDisplayed = false;
            this.displayPosition = "";
            this.date_stam = "";
            this.qurter_filingfor = "";
            this.XBRLTag = "";
        }
    }

    public class ComplianceItemsList
    {
        public Compliance_Items_WS[] complItemList;
        public string companyName;
        public long errorCode;
        public string errorDescription;
        public long numItems;
        public string userName;

        public ComplianceItemsList()
        {
            this.complItemList = new Compliance_Items_WS[] { new Compliance_Items_WS() };
            this.errorCode = 0L;
            this.errorDescription = "";
            this.companyName = "";
            this.userName = "";
            this.numItems = 0L;
        }

        public ComplianceItemsList(long numComplItems)
        {
            this.complItemList = new Compliance_Items_WS[(int) numComplItems];
            this.errorCode = 0L;
            this.errorDescription = "";
            this.companyName = "";
            this.userName = "";
            this.numItems = 0L;
        }
    }

    public class ComplianceItemsListV
    {
        public Compliance_Items_WS[] complItemList;
        public string companyName;
        public long errorCode;
        public string errorDescription;
        public long numItems;
        public long scripID;
        public string userName;
        public long complianceID;

        public ComplianceItemsListV()
        {
            this.complItemList = new Compliance_Items_WS[] { new Compliance_Items_WS() };
            this.errorCode = 0L;
            this.errorDescription = "";
            this.scripID = 0L;
            this.companyName = "";
            this.complianceID = 0L;
            this.userName = "";
            this.numItems = 0L;
        }

        public ComplianceItemsListV(long numComplItems)
        {
            this.complItemList = new Compliance_Items_WS[(int) numComplItems];
            this.errorCode = 0L;
            this.errorDescription = "";
            this.companyName = "";
            this.userName = "";
            this.numItems = 0L;
        }
    }

    public class Error_DetailsComp
    {
        public long errCode;
        public string errDesc;

        public Error_DetailsComp()
        {
            this.errCode = 0L;
            this.errDesc = "";
        }
    }

    public class Verify_DetailsComp
    {
        public bool is_verify;
        public string verify_comments;

        public Verify_DetailsComp()
        {
            this.verify_comments = "";
            this.is_verify = false;
        }
    }

    public class ComplianceReport : Page
    {
        private string ConnectionString = "";
        private DataSet dsCompliance = new DataSet();
        protected Label errLabel;
        private int intComplianceID = 0;
        protected Label lblmsg;
        private long scripID = 0L;
        private string scripName = "";
        private string strType = "";
        private string strFileName = "";
        private bool boolIsLiveServer = false;
        private DateTime dat;
        public string dtDate;
        public string dtFileDate;
        protected TextBox txtComment;
        private string Connection = "";
        private SqlConnection Conn;
        private SqlCommand scmdCompliance;
        private SqlDataReader drCompliance;
        protected DataGrid dgComplianceReport;
        protected Button cmdApprove;
        protected Button cmdReject;
        private HttpCookie cookie;

        private void Page_Load(object sender, EventArgs e)
        {
            if (this.Session["USERID"] == null)
            {
                HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
            }
            else
            {
                string str = this.Session["saltvalue"].ToString();
                CryptoSysAPI.Md5 cryptMd5 = CryptoSysAPI.Md5.Instance();
                cryptMd5.Init();
                cryptMd5.AddData(str);
                string str2 = cryptMd5.HexDigest().ToUpper();
                this.cookie = base.Request.Cookies["testvalue"];
                string str3 = this.cookie == null ? null : this.cookie.Value;
                if (!str2.Equals(str3))
                {
                    this.Session.Abandon();
                    HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
                }
                else
                {
                    GeneratingSaltlb.generatingsalt salt = new GeneratingSaltlb.generatingsalt();
                    string str4 = salt.returnrandomstring();
                    this.Session["saltvalue"] = str4;
                    cryptMd5 = CryptoSysAPI.Md5.Instance();
                    cryptMd5.Init();
                    cryptMd5.AddData(str4);
                    string str5 = cryptMd5.HexDigest().ToUpper();
                    this.cookie = new HttpCookie("testvalue");
                    this.cookie.Value = str5;
                    base.Response.Cookies.Add(this.cookie);
                }
            }
            byte[] bytes = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
            this.Connection = Encoding.ASCII.GetString(bytes);
            this.Conn = new SqlConnection(this.Connection);
            if (!this.IsPostBack)
            {
                this.bindCompliancegrid();
            }
            this.cmdReject.Attributes.Add("onclick", "msgBoxReject()");
            this.cmdApprove.Attributes.Add("onclick", "msgBoxApprove()");
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.cmdApprove.Click += new EventHandler(this.cmdApprove_Click);
            this.cmdReject.Click += new EventHandler(this.cmdReject_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        public void bindCompliancegrid()
        {
            this.intComplianceID = Convert.ToInt32(base.Request.QueryString["ComplianceID"]);
            ComplianceItemsListV v = new ComplianceItemsListV();
            v = this.getlatestComplianceRep(this.intComplianceID);
            this.scripID = v.scripID;
            this.Conn.Open();
            try
            {
                this.ConnectionString = "";
                this.ConnectionString = "SELECT SCRIP_ID FROM ZALVITRO_USER_MASTER WHERE USER_ID IN (SELECT USER_ID FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER WHERE COMPLIANCE_ID =" + this.intComplianceID + ")";
                this.scmdCompliance = new SqlCommand(this.ConnectionString, this.Conn);
                SqlDataReader reader = this.scmdCompliance.ExecuteReader();
                if (reader.Read())
                {
                    this.scripID = (long) (decimal) reader.GetSqlDecimal(0);
                }
                reader.Close();
                this.ConnectionString = "";
                this.ConnectionString = "select scrip_name from zalvitro_company_master where scrip_id=" + this.scripID;
                this.scmdCompliance = new SqlCommand(this.ConnectionString, this.Conn);
                SqlDataReader reader2 = this.scmdCompliance.ExecuteReader();
                if (reader2.Read())
                {
                    this.scripName = reader2.GetString(0);
                }
                reader2.Close();
                this.errLabel.Text = this.scripName;
                this.ConnectionString = "";
                this.ConnectionString = " select a.ITEM_ID,a.DESCRIPTION,a.IS_HEADING,a.MANDATORY,a.CLAUSE,b.COMPL_YES_NO,b.REMARKS from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER as a inner join ZALVITRO_" + this.scripID + "_QTRLY_COMPL as b on a.ITEM_ID=b.ITEM_ID and a.IS_ACTIVE=1 and b.COMPL_ID=" + this.intComplianceID;
                SqlDataAdapter adapter = new SqlDataAdapter(this.ConnectionString, this.Conn);
                adapter.Fill(this.dsCompliance);
                this.dgComplianceReport.DataSource = this.dsCompliance;
                this.dgComplianceReport.DataBind();
            }
            finally
            {
                this.Conn.Close();
            }
        }

        private void cmdApprove_Click(object sender, EventArgs e)
        {
            logUtility.IcerslogUtility utility = new logUtility.IcerslogUtility();
            utility.Activity(0x4aL);
            this.strType = "approved";
            this.intComplianceID = Convert.ToInt32(base.Request.QueryString["ComplianceID"]);
            string cmdText = "update  ZALVITRO_QTRLY_COMPLIANCE_MASTER  set IS_VERIFIED = 1 where  COMPLIANCE_ID=" + this.intComplianceID;
            try
            {
                this.Conn.Open();
                long scripID = 0L;
                this.scmdCompliance = new SqlCommand(cmdText, this.Conn);
                this.scmdCompliance.ExecuteNonQuery();
                this.ConnectionString = "";
                this.ConnectionString = "select scrip_id from ZALVITRO_USER_MASTER where user_id in (select user_id from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + this.intComplianceID + ")";
                this.scmdCompliance = new SqlCommand(this.ConnectionString, this.Conn);
                SqlDataReader reader = this.scmdCompliance.ExecuteReader();
                if (reader.Read())
                {
                    scripID = (long) (decimal) reader.GetSqlDecimal(0);
                }
                reader.Close();
                this.scmdCompliance.Dispose();
                this.Conn.Close();
                this.cmdApprove.Enabled = false;
                this.cmdReject.Enabled = false;
                this.CreateXML(this.intComplianceID, scripID);
                this.sendMailToMakerAndChecker(1, scripID);
                string path = @"c:\\XMLFiles\" + this.strFileName;
                string path2 = @"c:\\XMLFiles\ApprovedFiles\" + this.strFileName;
                this.moveXML(path, path2);
                this.Conn.Open();
                string str4 = "update ZALVITRO_QTRLY_COMPLIANCE_MASTER set XML_FILE_NAME = '" + this.strFileName + "'  where COMPLIANCE_ID=" + this.intComplianceID;
                SqlCommand command2 = new SqlCommand(str4, this.Conn);
                command2.ExecuteNonQuery();
                command2.Dispose();
                this.Conn.Close();
            }
            catch (Exception exception)
            {
                Message.MessageBox.Show(exception.Message + exception.StackTrace);
            }
            finally
            {
                this.Conn.Close();
            }
        }

        private void cmdReject_Click(object sender, EventArgs e)
        {
            logUtility.IcerslogUtility utility = new logUtility.IcerslogUtility();
            utility.Activity(0x4bL);
            this.strType = "rejected";
            this.intComplianceID = Convert.ToInt32(base.Request.QueryString["ComplianceID"]);
            string cmdText = "update ZALVITRO_QTRLY_COMPLIANCE_MASTER set IS_REJECTED = 1,ZALVITRO_COMMENTS =@comments where  COMPLIANCE_ID=" + this.intComplianceID;
            try
            {
                long scripID = 0L;
                this.Conn.Open();
                this.scmdCompliance = new SqlCommand(cmdText, this.Conn);
                this.scmdCompliance.Parameters.Add("@comments", SqlDbType.VarChar).Value = this.txtComment.Text;
                this.scmdCompliance.ExecuteNonQuery();
                this.ConnectionString = "";
                this.ConnectionString = "select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + this.intComplianceID + ")";
                this.scmdCompliance = new SqlCommand(this.ConnectionString, this.Conn);
                SqlDataReader reader = this.scmdCompliance.ExecuteReader();
                if (reader.Read())
                {
                    scripID = (long) (decimal) reader.GetSqlDecimal(0);
                }
                reader.Close();
                this.scmdCompliance.Dispose();
                this.cmdApprove.Enabled = false;
                this.cmdReject.Enabled = false;
                this.sendMailToMakerAndChecker(0, scripID);
            }
            catch (Exception exception)
            {
                Message.MessageBox.Show(exception.Message.ToString());
            }
            finally
            {
                this.Conn.Close();
            }
        }

        public ComplianceItemsListV getlatestComplianceRep(int compliance_ID)
        {
            ComplianceItemsListV v = new ComplianceItemsListV();
            string cmdText = "";
            int num3 = 0;
            try
            {
                this.Conn.Open();
                this.ConnectionString = "";
                this.ConnectionString = "select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + this.intComplianceID + ")";
                this.scmdCompliance = new SqlCommand(this.ConnectionString, this.Conn);
                SqlDataReader reader = this.scmdCompliance.ExecuteReader();
                if (reader.Read() && !reader.IsDBNull(0))
                {
                    v.scripID = (long) (decimal) reader.GetSqlDecimal(0);
                }
                reader.Close();
                this.ConnectionString = "";
                this.ConnectionString = "select scrip_name from zalvitro_company_master where scrip_id = " + v.scripID;
                this.scmdCompliance = new SqlCommand(this.ConnectionString, this.Conn);
                SqlDataReader reader2 = this.scmdCompliance.ExecuteReader();
                if (reader2.Read() && !reader2.IsDBNull(0))
                {
                    v.companyName = reader2.GetString(0);
                }
                reader2.Close();
                string str2 = "select quarter_filing_for from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + compliance_ID;
                this.scmdCompliance = new SqlCommand(str2, this.Conn);
                SqlDataReader reader3 = this.scmdCompliance.ExecuteReader();
                string str3 = "";
                if (reader3.Read())
                {
                    if (!reader3.IsDBNull(0))
                    {
                        this.dat = reader3.GetDateTime(0);
                        str3 = this.dat.ToString();
                    }
                    reader3.Close();
                    cmdText = "select count(ITEM_ID)from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER where IS_ACTIVE=1";
                    this.scmdCompliance = new SqlCommand(cmdText, this.Conn);
                    SqlDataReader reader4 = this.scmdCompliance.ExecuteReader();
                    if (reader4.Read() && !reader4.IsDBNull(0))
                    {
                        num3 = reader4.GetInt32(0);
                    }
                    reader4.Close();
                    if (num3 > 0)
                    {
                        v.complItemList = new Compliance_Items_WS[num3];
                        string str4 = string.Concat(new object[] {
                            "select a.ITEM_ID,a.DESCRIPTION,a.IS_HEADING,a.MANDATORY,a.CLAUSE,b.COMPL_YES_NO,b.REMARKS, a.XBRL_TAG from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER as a inner join ZALVITRO_", v.scripID, "_QTRLY_COMPL as b on a.ITEM_ID=b.ITEM_ID and a.IS_ACTIVE=1 and b.COMPL_ID='", compliance_ID, "'"
                         	});
                        this.scmdCompliance = new SqlCommand(str4, this.Conn);
                        SqlDataReader reader5 = this.scmdCompliance.ExecuteReader();
                        int num4 = 0;
                        while (reader5.Read())
                        {
                            v.complItemList[num4] = new Compliance_Items_WS();
                            if (!reader5.IsDBNull(0))
                            {
                                v.complItemList[num4].itemID = (long) (decimal) reader5.GetSqlDecimal(0);
                            }
                            if (!reader5.IsDBNull(1))
                            {
                                v.complItemList[num4].itemDescription = reader5.GetString(1).ToString();
                            }
                            if (!reader5.IsDBNull(2))
                            {
                                v.complItemList[num4].isHeading = reader5.GetBoolean(2);
                            }
                            if (!reader5.IsDBNull(3))
                            {
                                v.complItemList[num4].isMandatory = reader5.GetBoolean(3);
                            }
                            if (!reader5.IsDBNull(4))
                            {
                                v.complItemList[num4].clause = reader5.GetString(4).ToString();
                            }
                            if (!reader5.IsDBNull(5))
                            {
                                v.complItemList[num4].complianceYesNo = reader5.GetBoolean(5);
                            }
                            if (!reader5.IsDBNull(6))
                            {
                                v.complItemList[num4].remarks = reader5.GetString(6).ToString();
                            }
                            if (!reader5.IsDBNull(7))
                            {
                                v.complItemList[num4].XBRLTag = reader5.GetString(7).ToString();
                            }
                            num4++;
                        }
                        Array.Resize(ref v.complItemList, num4); // a report holds no answer for an item added after it was filed
                        v.complItemList[0].qurter_filingfor = str3;
                        v.errorCode = 0L;
                        reader5.Close();
                    }
                    else
                    {
                        v.complItemList = new Compliance_Items_WS[] { new Compliance_Items_WS() };
                    }
                }
                else
                {
                    v.errorCode = 0x65L;
                    v.errorDescription = "No Previous unverified Compliance Report exists.";
                }
            }
            catch (Exception exception)
            {
                v.errorCode = 0x3e8L;
                v.errorDescription = exception.Message + exception.StackTrace;
            }
            finally
            {
                this.Conn.Close();
            }
            return v;
        }

        public void CreateXML(int Complianceid, long scripid)
        {
            DateTime now = new DateTime();
            now = DateTime.Now;
            int day = now.Day;
            int month = now.Month;
            int hour = now.Hour;
            int minute = now.Minute;
            int second = now.Second;
            string str = now.Day.ToString();
            if (day <= 9)
            {
                str = "0" + str;
            }
            string str2 = now.Month.ToString();
            if (month <= 9)
            {
                str2 = "0" + str2;
            }
            string strYear = now.Year.ToString();
            string strHour = now.Hour.ToString();
            if (hour <= 9)
            {
                strHour = "0" + strHour;
            }
            string strMinute = now.Minute.ToString();
            if (minute <= 9)
            {
                strMinute = "0" + strMinute;
            }
            string strSecond = now.Second.ToString();
            if (second <= 9)
            {
                strSecond = "0" + strSecond;
            }
            string[] textArray1 = new string[] { str, "-", str2, "-", strYear, " ", strHour, ":", strMinute, ":", strSecond };
            this.dtDate = string.Concat(textArray1);
            string[] textArray2 = new string[] { str, str2, strYear.Substring(2, 2), strHour, strMinute };
            this.dtFileDate = string.Concat(textArray2);
            ComplianceItemsListV listv = this.getlatestComplianceRep(Complianceid);
            if (listv.errorCode != 0L)
            {
                throw new Exception(listv.errorDescription);
            }
            string str3 = this.dat.ToString("dd-MM-yyyy");
            string xmlString = "";
            xmlString = xmlString + "<?xml version='1.0' encoding='utf-8' ?> ";
            xmlString = xmlString + "<ComplianceReport>";
            xmlString = xmlString + "<Identifiers>";
            xmlString = xmlString + "<ScripCode>" + listv.scripID + "</ScripCode>";
            xmlString = xmlString + "<CompanyName>";
            xmlString = xmlString + "<![CDATA[" + listv.companyName + "]]>";
            xmlString = xmlString + "</CompanyName>";
            xmlString = xmlString + "<QuarterEnd>" + str3 + "</QuarterEnd>";
            xmlString = xmlString + "<SystemDatetime>" + this.dtDate + "</SystemDatetime>";
            xmlString = xmlString + "</Identifiers>";
            xmlString = xmlString + "<Particulars>";
            for (int i = 0; i < listv.complItemList.Length; i++)
            {
                xmlString = xmlString + " <" + this.xmlReplace(listv.complItemList[i].XBRLTag.Trim()) + ">";
                xmlString = xmlString + "<Label>";
                xmlString = xmlString + "<![CDATA[" + listv.complItemList[i].itemDescription + "]]>";
                xmlString = xmlString + "</Label>";
                xmlString = xmlString + "<ClauseOfListingAgreement>";
                xmlString = xmlString + "<![CDATA[" + listv.complItemList[i].clause + "]]>";
                xmlString = xmlString + "</ClauseOfListingAgreement>";
                xmlString = xmlString + "<ComplianceStatus>";
                xmlString = xmlString + "<![CDATA[" + this.xmlReplaceWithYESNO(listv.complItemList[i].complianceYesNo.ToString()) + "]]>";
                xmlString = xmlString + "</ComplianceStatus>";
                xmlString = xmlString + "<Remarks>";
                xmlString = xmlString + "<![CDATA[" + listv.complItemList[i].remarks + "]]>";
                xmlString = xmlString + "</Remarks>";
                xmlString = xmlString + " </" + this.xmlReplace(listv.complItemList[i].XBRLTag.Trim()) + ">";
            }
            xmlString = xmlString + "</Particulars>";
            xmlString = xmlString + "</ComplianceReport>";
            this.scripID = listv.scripID;
            this.createXMLFile(xmlString);
        }

        public void moveXML(string path, string path2)
        {
            try
            {
                if (!File.Exists(path))
                {
                    FileStream stream = File.Create(path);
                    stream.Close();
                }
                if (File.Exists(path2))
                {
                    File.Delete(path2);
                }
                File.Move(path, path2);
            }
            catch (Exception exception)
            {
                base.Response.Write(exception.Message);
            }
        }

        public string xmlReplace(string myStr)
        {
            return myStr.Replace("&", "&amp;");
        }

        public string xmlReplaceWithYESNO(string myStr)
        {
            myStr = myStr.Replace("True", "Yes");
            myStr = myStr.Replace("False", "No");
            return myStr.Replace("NA", "No");
        }

        public void createXMLFile(string xmlString)
        {
            if (this.scripID < 500000L)
            {
                this.strFileName = "Cmr_" + (this.scripID + 400000L) + "_" + this.dtFileDate + ".xml";
                this.boolIsLiveServer = false;
            }
            else
            {
                this.strFileName = "Cmr_" + this.scripID + "_" + this.dtFileDate + ".xml";
                this.boolIsLiveServer = true;
            }
            try
            {
                StreamWriter writer = new StreamWriter(@"c:\XMLFiles\" + this.strFileName);
                writer.WriteLine(xmlString);
                writer.Close();
                Message.MessageBox.Show("Compliance Report Approved. File Created Successfully");
            }
            catch (Exception)
            {
                throw; // cmdApprove_Click shows the error and neither mails, moves nor records a file
            }
        }

        public void SendMailAdmin()
        {
            string to = this.Session["zalvitroEmailID"].ToString();
            string subject = "CorpFiling Admin - Approve Filing.";
            string body = "";
            body = body + "Dear Admin ,<br>";
            body = body + "Following Compliance Report has been " + this.strType.ToString() + "  for display on Excfhange site.<br>";
            body = body + "The details are as follows.<br><br>";
            body = body + "Company Name : " + this.errLabel.Text + "<br>";
            body = body + "Date : " + DateTime.Now + "<br><br>";
            body = body + " Regards<br>";
            body = body + " Admin<br>";
            this.SendMail(to, subject, body);
        }

        public int SendMail(string to, string subject, string body)
        {
            try
            {
                System.Web.Mail.MailMessage message = new System.Web.Mail.MailMessage();
                System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
                message.From = "feedback@filings.example";
                message.To = to;
                message.Subject = subject;
                message.Body = body;
                message.Priority = System.Web.Mail.MailPriority.High;
                message.BodyFormat = System.Web.Mail.MailFormat.Html;
                System.Web.Mail.SmtpMail.Send(message);
                return 1;
            }
            catch (Exception exception)
            {
                base.Response.Write("Exception Occured while sending mails : " + exception.StackTrace.ToString());
                return 0;
            }
        }

        public void sendMailToMakerAndChecker(int intStatus, long scrip_ID)
        {
            string cmdText = "SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE IS_ACTIVE=1 AND SCRIP_ID=" + scrip_ID;
            SqlConnection connection = new SqlConnection(this.Connection);
            SqlCommand command = new SqlCommand(cmdText, connection);
            connection.Open();
            SqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                string strUserName = reader["NAME"].ToString();
                string strEmailID = reader["EMAIL_ID"].ToString();
                int intStatus2 = intStatus;
                this.sendMail(strUserName, strEmailID, intStatus2);
            }
            reader.Close();
            connection.Close();
        }

        public void sendMail(string strUserName, string strEmailID, int intStatus)
        {
            string str = strUserName;
            string str2 = strEmailID;
            string str3 = "";
            string str4 = "";
            if (intStatus == 1)
            {
                str3 = str3 + "Dear " + str + ",<br><br>";
                str3 = str3 + "The compliance report filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange Site <br>";
                str3 = str3 + "Regards<br>";
                str3 = str3 + "Admin<br><br>";
                str4 = "CorpFiling Admin - Verification of Compliance Report";
            }
            else
            {
                str3 = str3 + "Dear " + str + ",<br><br>";
                str3 = str3 + "The compliance report filed by you has been rejected by Exchange Administrator. <br>Please refile the same.<br>";
                str3 = str3 + "Reason for rejection :" + HttpUtility.HtmlEncode(this.txtComment.Text.ToString()) + "<br>";
                str3 = str3 + "Regards<br>";
                str3 = str3 + "Admin<br><br>";
                str4 = "CorpFiling Admin - Rejection of Compliance Report";
            }
            try
            {
                System.Web.Mail.MailMessage message = new System.Web.Mail.MailMessage();
                System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
                message.From = "feedback@filings.example";
                message.To = str2;
                message.Subject = str4;
                message.Body = str3;
                message.Priority = System.Web.Mail.MailPriority.High;
                message.BodyFormat = System.Web.Mail.MailFormat.Html;
                System.Web.Mail.SmtpMail.Send(message);
            }
            catch (Exception exception)
            {
                base.Response.Write(exception.Message);
            }
        }
    }
}
