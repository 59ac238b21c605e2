/*
 * Shows one filed quarterly compliance report so an administrator can approve or reject it. The
 * page checks a rotating session token, loads the report's items into a grid, and on a button
 * click marks the report in the database and mails every active user of the filing scrip. Approval
 * also builds an XML file from the same item query, writes it, moves it into an approved folder
 * and stores its file name. All database work shares one connection field that each method opens
 * and closes itself, so no method may be entered while it is still open.
 */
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

    /// <summary>
    /// Plain holder for a login; every field starts at zero or an empty string.
    /// </summary>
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

    /// <summary>
    /// One checklist item of a compliance report together with the answer filed for it;
    /// getlatestComplianceRep fills ID, description, heading and mandatory flags, clause, answer,
    /// remarks and XBRL tag, and every other field keeps its constructor default.
    /// </summary>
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
        /// <summary>
        /// Set on the first list element only, to the quarter date read for the report.
        /// </summary>
        public string qurter_filingfor;
        /// <summary>
        /// Written out as the XML element name wrapping the item, after xmlReplace.
        /// </summary>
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

    /// <summary>
    /// A list of compliance items plus company, user and error details, with no scrip or report ID.
    /// </summary>
    public class ComplianceItemsList
    {
        public Compliance_Items_WS[] complItemList;
        public string companyName;
        public long errorCode;
        public string errorDescription;
        public long numItems;
        public string userName;

        /// <summary>
        /// The default list holds one blank item rather than none, so code reading element 0 finds
        /// an object.
        /// </summary>
        public ComplianceItemsList()
        {
            this.complItemList = new Compliance_Items_WS[] { new Compliance_Items_WS() };
            this.errorCode = 0L;
            this.errorDescription = "";
            this.companyName = "";
            this.userName = "";
            this.numItems = 0L;
        }

        /// <summary>
        /// Every slot of the sized array starts null, and the caller must fill each one before it
        /// is read.
        /// </summary>
        public ComplianceItemsList(long numComplItems)
        {
            this.complItemList = new Compliance_Items_WS[numComplItems];
            this.errorCode = 0L;
            this.errorDescription = "";
            this.companyName = "";
            this.userName = "";
            this.numItems = 0L;
        }
    }

    /// <summary>
    /// The report shape getlatestComplianceRep returns: the item list plus the scrip, company name
    /// and an error code, where 0 means success, 101 no report row and 1000 an exception.
    /// </summary>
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

        /// <summary>
        /// As with ComplianceItemsList, a single blank item stands in for an empty list.
        /// </summary>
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

        /// <summary>
        /// Leaves scripID and complianceID at 0 and the array slots null.
        /// </summary>
        public ComplianceItemsListV(long numComplItems)
        {
            this.complItemList = new Compliance_Items_WS[numComplItems];
            this.errorCode = 0L;
            this.errorDescription = "";
            this.companyName = "";
            this.userName = "";
            this.numItems = 0L;
        }
    }

    /// <summary>
    /// Simple error code and text pair, both starting empty.
    /// </summary>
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

    /// <summary>
    /// Verification flag and comment pair, starting unverified with no comment.
    /// </summary>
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
        /// <summary>
        /// Holds the most recent SQL text; each query step overwrites it.
        /// </summary>
        private string strQuery = "";
        /// <summary>
        /// Grid source, filled once by bindCompliancegrid on the first request.
        /// </summary>
        private DataSet dsCompliance = new DataSet();
        protected Label errLabel;
        /// <summary>
        /// Compliance ID read from the ComplianceID query string; Convert.ToInt32 turns a missing
        /// value into 0.
        /// </summary>
        private int intComplianceID = 0;
        protected Label lblmsg;
        /// <summary>
        /// Scrip of the report; createXMLFile reads it to choose the file name, so CreateXML sets
        /// it before calling that method.
        /// </summary>
        private long scripID = 0L;
        private string scripName = "";
        /// <summary>
        /// Either approved or rejected, set by the click handlers and placed in the admin mail
        /// text.
        /// </summary>
        private string strType = "";
        /// <summary>
        /// File name chosen by createXMLFile, then used by cmdApprove_Click to move the file and
        /// store its name.
        /// </summary>
        private string strFileName = "";
        private bool boolIsLiveServer = false;
        /// <summary>
        /// Quarter date left here as a side effect of getlatestComplianceRep and formatted by
        /// CreateXML, so it is valid only after that call.
        /// </summary>
        private DateTime dat;
        public string dtDate;
        public string dtFileDate;
        protected TextBox txtComment;
        /// <summary>
        /// Connection string decoded in Page_Load; sendMailToMakerAndChecker opens its own
        /// connection with it.
        /// </summary>
        private string Connection = "";
        /// <summary>
        /// Shared by every query method; opening it while it is already open throws, which is why
        /// callers close it before calling a method that opens it.
        /// </summary>
        private SqlConnection Conn;
        private SqlCommand scmdCompliance;
        private SqlDataReader drCompliance;
        protected DataGrid dgComplianceReport;
        protected Button cmdApprove;
        protected Button cmdReject;
        private HttpCookie cookie;

        /// <summary>
        /// Runs on every request: checks the session and cookie token, builds the connection, binds
        /// the grid on first load and attaches client-side click scripts to both buttons.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // With no logged-in user the request is redirected, and Redirect ends the response, so
            // nothing below runs.
            if (this.Session["USERID"] == null)
            {
                HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
            }
            else
            {
                // A missing saltvalue entry makes ToString throw here.
                string saltValue = this.Session["saltvalue"].ToString();
                CryptoSysAPI.Md5 cryptMd5 = CryptoSysAPI.Md5.Instance();
                cryptMd5.Init();
                cryptMd5.AddData(saltValue);
                string saltHash = cryptMd5.HexDigest().ToUpper();
                // The testvalue cookie must hold the uppercase hex MD5 of the current session
                // salt; a missing cookie gives null, which never equals the hash.
                this.cookie = this.Request.Cookies["testvalue"];
                string cookieValue = this.cookie == null ? null : this.cookie.Value;
                if (!saltHash.Equals(cookieValue))
                {
                    // A mismatch ends the session and sends the user back to login.
                    this.Session.Abandon();
                    HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
                }
                else
                {
                    // On a match a new salt is drawn and its hash sent back as the cookie, so each
                    // response invalidates the token of the previous one.
                    GeneratingSaltlb.generatingsalt salt = new GeneratingSaltlb.generatingsalt();
                    string newSalt = salt.returnrandomstring();
                    this.Session["saltvalue"] = newSalt;
                    cryptMd5 = CryptoSysAPI.Md5.Instance();
                    cryptMd5.Init();
                    cryptMd5.AddData(newSalt);
                    string newSaltHash = cryptMd5.HexDigest().ToUpper();
                    this.cookie = new HttpCookie("testvalue");
                    this.cookie.Value = newSaltHash;
                    this.Response.Cookies.Add(this.cookie);
                }
            }
            // The config value is base64 of the ASCII connection string.
            byte[] bytes = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
            this.Connection = Encoding.ASCII.GetString(bytes);
            this.Conn = new SqlConnection(this.Connection);
            // Postbacks keep the grid from view state, so only the first load queries the
            // database.
            if (!this.IsPostBack)
            {
                this.bindCompliancegrid();
            }
            this.cmdReject.Attributes.Add("onclick", "msgBoxReject()");
            this.cmdApprove.Attributes.Add("onclick", "msgBoxApprove()");
        }

        /// <summary>
        /// Hooks the handlers before the base class raises Init, so Load and the button clicks
        /// reach this class.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.cmdApprove.Click += new EventHandler(this.cmdApprove_Click);
            this.cmdReject.Click += new EventHandler(this.cmdReject_Click);
            this.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Reads the report once through getlatestComplianceRep, which opens and closes Conn
        /// itself, then reopens Conn to find the scrip, show its name in errLabel and bind the item
        /// rows to the grid.
        /// </summary>
        public void bindCompliancegrid()
        {
            this.intComplianceID = Convert.ToInt32(this.Request.QueryString["ComplianceID"]);
            ComplianceItemsListV report = this.getlatestComplianceRep(this.intComplianceID);
            this.scripID = report.scripID;
            this.Conn.Open();
            try
            {
                // The scrip is read again from the user who filed the report and replaces the
                // value taken from the report.
                this.strQuery = "SELECT SCRIP_ID FROM ZALVITRO_USER_MASTER WHERE USER_ID IN (SELECT USER_ID FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER WHERE COMPLIANCE_ID =" + this.intComplianceID + ")";
                this.scmdCompliance = new SqlCommand(this.strQuery, this.Conn);
                SqlDataReader reader = this.scmdCompliance.ExecuteReader();
                if (reader.Read())
                {
                    this.scripID = (long) reader.GetSqlDecimal(0);
                }
                reader.Close();
                // The scrip name shown in errLabel is later reused by SendMailAdmin as the company
                // name.
                this.strQuery = "select scrip_name from zalvitro_company_master where scrip_id=" + this.scripID;
                this.scmdCompliance = new SqlCommand(this.strQuery, this.Conn);
                SqlDataReader reader2 = this.scmdCompliance.ExecuteReader();
                if (reader2.Read())
                {
                    this.scripName = reader2.GetString(0);
                }
                reader2.Close();
                this.errLabel.Text = this.scripName;
                // Answers live in a table per scrip whose name embeds the scrip ID, so scrip
                // 512345 reads the table with _512345_ in its name; only active master items that
                // have an answer row are listed.
                this.strQuery = " select a.ITEM_ID,a.DESCRIPTION,a.IS_HEADING,a.MANDATORY,a.CLAUSE,b.COMPL_YES_NO,b.REMARKS from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER as a inner join ZALVITRO_" + this.scripID + "_QTRLY_COMPL as b on a.ITEM_ID=b.ITEM_ID and a.IS_ACTIVE=1 and b.COMPL_ID=" + this.intComplianceID;
                SqlDataAdapter adapter = new SqlDataAdapter(this.strQuery, this.Conn);
                adapter.Fill(this.dsCompliance);
                this.dgComplianceReport.DataSource = this.dsCompliance;
                this.dgComplianceReport.DataBind();
            }
            finally
            {
                // Closing in finally leaves Conn ready for the next method even when a query
                // throws.
                this.Conn.Close();
            }
        }

        /// <summary>
        /// Approves the report: sets IS_VERIFIED, finds the scrip, builds and writes the XML, mails
        /// the scrip's users, moves the file and records its name; an exception at any step is
        /// shown in a message box and the steps after it are skipped.
        /// </summary>
        private void cmdApprove_Click(object sender, EventArgs e)
        {
            logUtility.IcerslogUtility utility = new logUtility.IcerslogUtility();
            // Logs activity code 74 for an approval.
            utility.Activity(74);
            this.strType = "approved";
            this.intComplianceID = Convert.ToInt32(this.Request.QueryString["ComplianceID"]);
            string cmdText = "update  ZALVITRO_QTRLY_COMPLIANCE_MASTER  set IS_VERIFIED = 1 where  COMPLIANCE_ID=" + this.intComplianceID;
            try
            {
                this.Conn.Open();
                long scripID = 0L;
                this.scmdCompliance = new SqlCommand(cmdText, this.Conn);
                this.scmdCompliance.ExecuteNonQuery();
                this.strQuery = "select scrip_id from ZALVITRO_USER_MASTER where user_id in (select user_id from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + this.intComplianceID + ")";
                this.scmdCompliance = new SqlCommand(this.strQuery, this.Conn);
                SqlDataReader reader = this.scmdCompliance.ExecuteReader();
                if (reader.Read())
                {
                    scripID = (long) reader.GetSqlDecimal(0);
                }
                // The reader must be closed before the same connection runs another command.
                reader.Close();
                this.scmdCompliance.Dispose();
                // Conn is closed here because CreateXML calls getlatestComplianceRep, which opens
                // Conn itself.
                this.Conn.Close();
                // Both buttons are disabled before the file work, so the rendered page offers no
                // second decision even if a later step fails.
                this.cmdApprove.Enabled = false;
                this.cmdReject.Enabled = false;
                // CreateXML sets strFileName, which the move and the final update below depend on.
                this.CreateXML(this.intComplianceID, scripID);
                // Status 1 selects the approval text in sendMail.
                this.sendMailToMakerAndChecker(1, scripID);
                string path = @"c:\\XMLFiles\" + this.strFileName;
                string path2 = @"c:\\XMLFiles\ApprovedFiles\" + this.strFileName;
                this.moveXML(path, path2);
                // Reopened only for the file-name update and closed again right after it.
                this.Conn.Open();
                string strStatus = "update ZALVITRO_QTRLY_COMPLIANCE_MASTER set XML_FILE_NAME = '" + this.strFileName + "'  where COMPLIANCE_ID=" + this.intComplianceID;
                SqlCommand cmdStatus = new SqlCommand(strStatus, this.Conn);
                cmdStatus.ExecuteNonQuery();
                cmdStatus.Dispose();
                this.Conn.Close();
            }
            catch (Exception exception)
            {
                Message.MessageBox.Show(exception.Message + exception.StackTrace);
            }
            finally
            {
                // Close on an already closed connection does nothing, so this is harmless after
                // the close in the try block.
                this.Conn.Close();
            }
        }

        /// <summary>
        /// Rejects the report: sets IS_REJECTED and stores the comment, finds the scrip, disables
        /// both buttons and mails its active users the rejection with the reason; no XML file is
        /// made.
        /// </summary>
        private void cmdReject_Click(object sender, EventArgs e)
        {
            logUtility.IcerslogUtility utility = new logUtility.IcerslogUtility();
            // Logs activity code 75 for a rejection.
            utility.Activity(75);
            this.strType = "rejected";
            this.intComplianceID = Convert.ToInt32(this.Request.QueryString["ComplianceID"]);
            string cmdText = "update ZALVITRO_QTRLY_COMPLIANCE_MASTER set IS_REJECTED = 1,ZALVITRO_COMMENTS =@comments where  COMPLIANCE_ID=" + this.intComplianceID;
            try
            {
                long scripID = 0L;
                this.Conn.Open();
                this.scmdCompliance = new SqlCommand(cmdText, this.Conn);
                // The comment goes in as a parameter, so quotes in it do not change the SQL text.
                this.scmdCompliance.Parameters.Add("@comments", SqlDbType.VarChar).Value = this.txtComment.Text;
                this.scmdCompliance.ExecuteNonQuery();
                this.strQuery = "select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + this.intComplianceID + ")";
                this.scmdCompliance = new SqlCommand(this.strQuery, this.Conn);
                SqlDataReader reader = this.scmdCompliance.ExecuteReader();
                if (reader.Read())
                {
                    scripID = (long) reader.GetSqlDecimal(0);
                }
                reader.Close();
                this.scmdCompliance.Dispose();
                this.cmdApprove.Enabled = false;
                this.cmdReject.Enabled = false;
                // Conn is still open here; sendMailToMakerAndChecker uses its own connection, so
                // the two do not clash.
                this.sendMailToMakerAndChecker(0, scripID);
            }
            catch (Exception exception)
            {
                Message.MessageBox.Show(exception.Message);
            }
            finally
            {
                this.Conn.Close();
            }
        }

        /// <summary>
        /// Builds the full report for one compliance ID: scrip, company name, quarter date and
        /// every answered active item. Errors come back in errorCode and errorDescription, never as
        /// an exception, and Conn is always closed on return.
        /// </summary>
        public ComplianceItemsListV getlatestComplianceRep(int compliance_ID)
        {
            ComplianceItemsListV report = new ComplianceItemsListV();
            string cmdText = "";
            int itemCount = 0;
            try
            {
                this.Conn.Open();
                // The scrip is found through the user who filed the report; with no row it stays
                // 0.
                this.strQuery = "select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + this.intComplianceID + ")";
                this.scmdCompliance = new SqlCommand(this.strQuery, this.Conn);
                SqlDataReader reader = this.scmdCompliance.ExecuteReader();
                if (reader.Read() && !reader.IsDBNull(0))
                {
                    report.scripID = (long) reader.GetSqlDecimal(0);
                }
                reader.Close();
                this.strQuery = "select scrip_name from zalvitro_company_master where scrip_id = " + report.scripID;
                this.scmdCompliance = new SqlCommand(this.strQuery, this.Conn);
                SqlDataReader nameReader = this.scmdCompliance.ExecuteReader();
                if (nameReader.Read() && !nameReader.IsDBNull(0))
                {
                    report.companyName = nameReader.GetString(0);
                }
                nameReader.Close();
                string quarterQuery = "select quarter_filing_for from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + compliance_ID;
                this.scmdCompliance = new SqlCommand(quarterQuery, this.Conn);
                SqlDataReader quarterReader = this.scmdCompliance.ExecuteReader();
                string quarterFilingFor = "";
                // A missing master row for this compliance ID leads to error 101 below.
                if (quarterReader.Read())
                {
                    if (!quarterReader.IsDBNull(0))
                    {
                        // The date is kept in the dat field, where CreateXML formats it as the
                        // quarter end.
                        this.dat = quarterReader.GetDateTime(0);
                        quarterFilingFor = this.dat.ToString();
                    }
                    quarterReader.Close();
                    // The count of active items is an upper bound for the joined rows, and it
                    // sizes the array before reading.
                    cmdText = "select count(ITEM_ID)from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER where IS_ACTIVE=1";
                    this.scmdCompliance = new SqlCommand(cmdText, this.Conn);
                    SqlDataReader countReader = this.scmdCompliance.ExecuteReader();
                    if (countReader.Read() && !countReader.IsDBNull(0))
                    {
                        itemCount = countReader.GetInt32(0);
                    }
                    countReader.Close();
                    // With no active items the list is one blank item, and errorCode stays 0.
                    if (itemCount > 0)
                    {
                        report.complItemList = new Compliance_Items_WS[itemCount];
                        // Same join as the grid query plus XBRL_TAG, which CreateXML needs as
                        // element names.
                        string itemsQuery = "select a.ITEM_ID,a.DESCRIPTION,a.IS_HEADING,a.MANDATORY,a.CLAUSE,b.COMPL_YES_NO,b.REMARKS, a.XBRL_TAG from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER as a inner join ZALVITRO_" + report.scripID + "_QTRLY_COMPL as b on a.ITEM_ID=b.ITEM_ID and a.IS_ACTIVE=1 and b.COMPL_ID='" + compliance_ID + "'";
                        this.scmdCompliance = new SqlCommand(itemsQuery, this.Conn);
                        SqlDataReader itemReader = this.scmdCompliance.ExecuteReader();
                        int itemIndex = 0;
                        // Each column is copied only when not NULL, so NULL leaves the constructor
                        // default in place.
                        while (itemReader.Read())
                        {
                            report.complItemList[itemIndex] = new Compliance_Items_WS();
                            if (!itemReader.IsDBNull(0))
                            {
                                report.complItemList[itemIndex].itemID = (long) itemReader.GetSqlDecimal(0);
                            }
                            if (!itemReader.IsDBNull(1))
                            {
                                report.complItemList[itemIndex].itemDescription = itemReader.GetString(1);
                            }
                            if (!itemReader.IsDBNull(2))
                            {
                                report.complItemList[itemIndex].isHeading = itemReader.GetBoolean(2);
                            }
                            if (!itemReader.IsDBNull(3))
                            {
                                report.complItemList[itemIndex].isMandatory = itemReader.GetBoolean(3);
                            }
                            if (!itemReader.IsDBNull(4))
                            {
                                report.complItemList[itemIndex].clause = itemReader.GetString(4);
                            }
                            if (!itemReader.IsDBNull(5))
                            {
                                report.complItemList[itemIndex].complianceYesNo = itemReader.GetBoolean(5);
                            }
                            if (!itemReader.IsDBNull(6))
                            {
                                report.complItemList[itemIndex].remarks = itemReader.GetString(6);
                            }
                            if (!itemReader.IsDBNull(7))
                            {
                                report.complItemList[itemIndex].XBRLTag = itemReader.GetString(7);
                            }
                            itemIndex++;
                        }
                        // With 40 active items and 37 joined rows, the array is trimmed from 40 to
                        // 37 slots.
                        Array.Resize(ref report.complItemList, itemIndex); // a report holds no answer for an item added after it was filed
                        report.complItemList[0].qurter_filingfor = quarterFilingFor;
                        report.errorCode = 0L;
                        itemReader.Close();
                    }
                    else
                    {
                        report.complItemList = new Compliance_Items_WS[] { new Compliance_Items_WS() };
                    }
                }
                else
                {
                    report.errorCode = 101;
                    report.errorDescription = "No Previous unverified Compliance Report exists.";
                }
            }
            catch (Exception exception)
            {
                // Any exception, including a bad per-scrip table name, becomes error 1000 carrying
                // message and stack trace.
                report.errorCode = 1000;
                report.errorDescription = exception.Message + exception.StackTrace;
            }
            finally
            {
                this.Conn.Close();
            }
            return report;
        }

        /// <summary>
        /// Builds the report XML as a string and writes it through createXMLFile. It fetches the
        /// report again, throws if its errorCode is not 0, and relies on getlatestComplianceRep
        /// having set the dat field.
        /// </summary>
        public void CreateXML(int Complianceid, long scripid)
        {
            DateTime now = DateTime.Now;
            string strDay = now.Day.ToString();
            // Each part below 10 gets a leading zero, so day 5, month 3, hour 9 and minute 7 give
            // 05, 03, 09 and 07.
            if (now.Day <= 9)
            {
                strDay = "0" + strDay;
            }
            string strMonth = now.Month.ToString();
            if (now.Month <= 9)
            {
                strMonth = "0" + strMonth;
            }
            string strYear = now.Year.ToString();
            string strHour = now.Hour.ToString();
            if (now.Hour <= 9)
            {
                strHour = "0" + strHour;
            }
            string strMinute = now.Minute.ToString();
            if (now.Minute <= 9)
            {
                strMinute = "0" + strMinute;
            }
            string strSecond = now.Second.ToString();
            if (now.Second <= 9)
            {
                strSecond = "0" + strSecond;
            }
            // Human-readable stamp written into the SystemDatetime element.
            this.dtDate = strDay + "-" + strMonth + "-" + strYear + " " + strHour + ":" + strMinute + ":" + strSecond;
            // The file stamp is day, month, two-digit year, hour and minute with no separators, so
            // two approvals for one scrip in the same minute get the same file name.
            this.dtFileDate = strDay + strMonth + strYear.Substring(2, 2) + strHour + strMinute;
            ComplianceItemsListV report = this.getlatestComplianceRep(Complianceid);
            if (report.errorCode != 0L)
            {
                throw new Exception(report.errorDescription);
            }
            string quarterEnd = this.dat.ToString("dd-MM-yyyy");
            string xmlString = "";
            xmlString = xmlString + "<?xml version='1.0' encoding='utf-8' ?> ";
            xmlString = xmlString + "<ComplianceReport>";
            xmlString = xmlString + "<Identifiers>";
            xmlString = xmlString + "<ScripCode>" + report.scripID + "</ScripCode>";
            xmlString = xmlString + "<CompanyName>";
            // Free text goes inside CDATA, so markup characters in names, descriptions or remarks
            // need no escaping.
            xmlString = xmlString + "<![CDATA[" + report.companyName + "]]>";
            xmlString = xmlString + "</CompanyName>";
            xmlString = xmlString + "<QuarterEnd>" + quarterEnd + "</QuarterEnd>";
            xmlString = xmlString + "<SystemDatetime>" + this.dtDate + "</SystemDatetime>";
            xmlString = xmlString + "</Identifiers>";
            xmlString = xmlString + "<Particulars>";
            // Each item becomes an element named by its XBRL tag, holding label, clause, Yes or No
            // status and remarks, in the order the item query returned them.
            for (int i = 0; i < report.complItemList.Length; i++)
            {
                xmlString = xmlString + " <" + this.xmlReplace(report.complItemList[i].XBRLTag.Trim()) + ">";
                xmlString = xmlString + "<Label>";
                xmlString = xmlString + "<![CDATA[" + report.complItemList[i].itemDescription + "]]>";
                xmlString = xmlString + "</Label>";
                xmlString = xmlString + "<ClauseOfListingAgreement>";
                xmlString = xmlString + "<![CDATA[" + report.complItemList[i].clause + "]]>";
                xmlString = xmlString + "</ClauseOfListingAgreement>";
                xmlString = xmlString + "<ComplianceStatus>";
                xmlString = xmlString + "<![CDATA[" + this.xmlReplaceWithYESNO(report.complItemList[i].complianceYesNo.ToString()) + "]]>";
                xmlString = xmlString + "</ComplianceStatus>";
                xmlString = xmlString + "<Remarks>";
                xmlString = xmlString + "<![CDATA[" + report.complItemList[i].remarks + "]]>";
                xmlString = xmlString + "</Remarks>";
                xmlString = xmlString + " </" + this.xmlReplace(report.complItemList[i].XBRLTag.Trim()) + ">";
            }
            xmlString = xmlString + "</Particulars>";
            xmlString = xmlString + "</ComplianceReport>";
            // createXMLFile chooses the file name from this field.
            this.scripID = report.scripID;
            this.createXMLFile(xmlString);
        }

        /// <summary>
        /// Moves the file at path to path2, first replacing an existing file at path2. If path is
        /// missing an empty file is created so the move still succeeds. Errors are written to the
        /// response rather than thrown.
        /// </summary>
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
                this.Response.Write(exception.Message);
            }
        }

        /// <summary>
        /// Escapes only the ampersand; other characters pass through unchanged.
        /// </summary>
        public string xmlReplace(string myStr)
        {
            return myStr.Replace("&", "&amp;");
        }

        /// <summary>
        /// Maps the text of a bool, True or False, to Yes or No; the NA case changes the string
        /// only when it holds that text.
        /// </summary>
        public string xmlReplaceWithYESNO(string myStr)
        {
            myStr = myStr.Replace("True", "Yes");
            myStr = myStr.Replace("False", "No");
            return myStr.Replace("NA", "No");
        }

        /// <summary>
        /// Chooses the file name from scripID and the dtFileDate stamp, then writes the XML into
        /// the XMLFiles folder, replacing any file of the same name.
        /// </summary>
        public void createXMLFile(string xmlString)
        {
            // Scrip IDs below 500000 get 400000 added in the name, so scrip 12345 gives
            // Cmr_412345_ plus the stamp, while 512345 stays Cmr_512345_ plus the stamp.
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
                // The message is shown only after the write succeeds.
                Message.MessageBox.Show("Compliance Report Approved. File Created Successfully");
            }
            catch (Exception)
            {
                throw; // cmdApprove_Click shows the error and neither mails, moves nor records a file
            }
        }

        /// <summary>
        /// Mails the address in the session's zalvitroEmailID entry, naming the scrip shown in
        /// errLabel and the approve or reject word from strType.
        /// </summary>
        public void SendMailAdmin()
        {
            // A missing session entry makes ToString throw.
            string to = this.Session["zalvitroEmailID"].ToString();
            string subject = "CorpFiling Admin - Approve Filing.";
            string body = "";
            body = body + "Dear Admin ,<br>";
            body = body + "Following Compliance Report has been " + this.strType + "  for display on Excfhange site.<br>";
            body = body + "The details are as follows.<br><br>";
            body = body + "Company Name : " + this.errLabel.Text + "<br>";
            body = body + "Date : " + DateTime.Now + "<br><br>";
            body = body + " Regards<br>";
            body = body + " Admin<br>";
            this.SendMail(to, subject, body);
        }

        /// <summary>
        /// Sends one high-priority HTML mail through the SMTP server named in config; it returns 1
        /// on success, and on failure writes the stack trace to the response and returns 0.
        /// </summary>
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
                this.Response.Write("Exception Occured while sending mails : " + exception.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// Sends one mail to each active user of the scrip, in reader order. It uses its own
        /// connection built from the decoded string, so it works whether or not Conn is open.
        /// </summary>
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
                // sendMail catches its own errors, so one bad address does not stop the loop.
                this.sendMail(strUserName, strEmailID, intStatus);
            }
            reader.Close();
            connection.Close();
        }

        /// <summary>
        /// A status of 1 gives the verified text; any other value gives the rejection text with the
        /// comment box as the reason.
        /// </summary>
        public void sendMail(string strUserName, string strEmailID, int intStatus)
        {
            string body = "";
            string subject = "";
            if (intStatus == 1)
            {
                body = body + "Dear " + strUserName + ",<br><br>";
                body = body + "The compliance report filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange Site <br>";
                body = body + "Regards<br>";
                body = body + "Admin<br><br>";
                subject = "CorpFiling Admin - Verification of Compliance Report";
            }
            else
            {
                body = body + "Dear " + strUserName + ",<br><br>";
                body = body + "The compliance report filed by you has been rejected by Exchange Administrator. <br>Please refile the same.<br>";
                // The reason is HTML-encoded because the body is sent as HTML.
                body = body + "Reason for rejection :" + HttpUtility.HtmlEncode(this.txtComment.Text) + "<br>";
                body = body + "Regards<br>";
                body = body + "Admin<br><br>";
                subject = "CorpFiling Admin - Rejection of Compliance Report";
            }
            try
            {
                System.Web.Mail.MailMessage message = new System.Web.Mail.MailMessage();
                System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
                message.From = "feedback@filings.example";
                message.To = strEmailID;
                message.Subject = subject;
                message.Body = body;
                message.Priority = System.Web.Mail.MailPriority.High;
                message.BodyFormat = System.Web.Mail.MailFormat.Html;
                System.Web.Mail.SmtpMail.Send(message);
            }
            catch (Exception exception)
            {
                // Failures are written to the response and not rethrown, so the caller continues
                // with the next recipient.
                this.Response.Write(exception.Message);
            }
        }
    }
}
