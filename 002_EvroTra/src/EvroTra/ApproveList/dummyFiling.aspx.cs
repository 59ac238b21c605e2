/*
 * Shows one submitted results filing to an administrator and lets them approve or reject it. On
 * every request it checks a rotating session token against a cookie. getPrevFiling then reads the
 * filing, its result periods, their line-item values and the segment breakup into a Filing_Details
 * object, which Page_Load pivots into a grid with one column per period. Approving marks the
 * filing verified, reloads it through getPrevFiling inside CreateXML, writes it as an XML file,
 * moves that file into an approved folder, stores its name and mails the company's active users.
 * Rejecting marks the filing rejected, queues a refiling row and mails the same users. Page_Load
 * must run first in each request because it creates the shared connection and, through
 * getPrevFiling, sets the scrip id that the mail and file-name code rely on.
 */
namespace EvroTra.ApproveList
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using EvroTra.approveList;
    using GeneratingSaltlb;
    /// <summary>
    /// Code-behind for the approval page. The protected control fields are bound by name to the
    /// controls with the same ids in the page markup.
    /// </summary>
    public class dummyFiling : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected System.Web.UI.WebControls.Label errLabel;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox notesRes;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox notesSeg;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label filingPlace;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label filingFor;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label designation;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label filingDate;
        private long intFilingid;
        /// <summary>
        /// Ten-digit stamp built in CreateXML from day, month, the last two digits of the year,
        /// hour and minute, each zero-padded. createXMLFile reads it to name the file, so CreateXML
        /// must set it before the file is written.
        /// </summary>
        private string dtFileDate;

        /// <summary>
        /// Static, so one value is shared by every request in the application. The button handlers
        /// set it to "approved" or "rejected", and SendMailAdmin reads it to word its message.
        /// </summary>
        public static string strType = "";
        /// <summary>
        /// Plain connection string, decoded from the Base64 ConnectionString app setting by
        /// Page_Load, getPrevFiling and getQtrCode. sendMailToMakerAndChecker relies on one of them
        /// having filled it earlier in the same request.
        /// </summary>
        private string ConnectionString = "";
        /// <summary>
        /// Static like strType. Page_Load stores the company name here for SendMailAdmin.
        /// </summary>
        public static string strcompName = "";
        protected System.Web.UI.WebControls.Button cmdApprove;
        protected System.Web.UI.WebControls.Button cmdReject;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.Label lblmsg;
        /// <summary>
        /// Scrip id of the user who made the filing, set by getPrevFiling. It chooses the
        /// recipients of the result mails and the ScripCode and file name of the XML.
        /// </summary>
        private long lngScripId = 0;
        /// <summary>
        /// Filing being shown. It is parsed from the first query-string value on every load and
        /// used in every update and lookup.
        /// </summary>
        private long filingID = 0;
        /// <summary>
        /// Set by createXMLFile from the same 500000 threshold that picks the file-name prefix.
        /// </summary>
        bool boolIsLiveServer = false;
        /// <summary>
        /// Last quarter code found by getQtrCode. It starts at 0 and keeps its old value when a
        /// lookup finds no row.
        /// </summary>
        double qtrCode = 0;
        /// <summary>
        /// 1 or 0, copied from the filing's boolean REGROUP column into the XML ReGroup element.
        /// </summary>
        int reGroupStatus = 0;

        /// <summary>
        /// Pivot table bound to DataGrid1. Column 0 holds the row labels and each further column
        /// holds one period of the filing.
        /// </summary>
        private System.Data.DataTable dtTable = new DataTable("ViewFilingDet");

        /// <summary>
        /// XML file name chosen by createXMLFile. cmdApprove_Click then uses it to move the file
        /// and to store the name on the filing row.
        /// </summary>
        public string strFileName ;
        /// <summary>
        /// Created by Page_Load, opened by the approve or reject handler and disposed at the end of
        /// that handler.
        /// </summary>
        private System.Data.SqlClient.SqlConnection Conn;

        /// <summary>
        /// Holds the token cookie read from the request, then the replacement cookie written to the
        /// response.
        /// </summary>
        protected System.Web.HttpCookie cookie;
        /// <summary>
        /// Runs on every request, postbacks included. The grid and the filing fields are therefore
        /// rebuilt before any button handler fires.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // A request without a logged-in user id is sent to the login page. Response.Redirect
            // ends the response there, so nothing below runs.
            if (System.Web.HttpContext.Current.Session["USERID"] == null)
                System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
            else
            {
                String strtchksession;
                // Token check: the upper-case MD5 hex digest of the session's current salt must
                // equal the testvalue cookie set by the previous response.
                strtchksession = Session["saltvalue"].ToString();
                CryptoSysAPI.Md5 obchksession = CryptoSysAPI.Md5.Instance();
                obchksession.Init();
                obchksession.AddData(strtchksession);
                String strvalue;
                strvalue = obchksession.HexDigest().ToUpper();
                string str;
                cookie = Request.Cookies["testvalue"];
                // A missing cookie gives null, and Equals against null is false, so a request
                // without the cookie takes the rejection branch.
                str = cookie != null ? cookie.Value : null;
                if (!strvalue.Equals(str))
                {
                    // On a mismatch the whole session is dropped before redirecting, so the user
                    // has to log in again.
                    Session.Abandon();
                    System.Web.HttpContext.Current.Response.Redirect("../login/LogincompanyUser.aspx");
                }
                else
                {
                    // On a match the salt is rotated. A new random string goes into the session
                    // and its upper-case MD5 digest goes out as the new cookie. Each request must
                    // therefore carry the cookie from the response just before it, and an older
                    // cookie no longer matches.
                    generatingsalt generating = new generatingsalt();
                    String newSalt = generating.returnrandomstring();
                    Session["saltvalue"] = newSalt;
                    CryptoSysAPI.Md5 ob = CryptoSysAPI.Md5.Instance();
                    ob.Init();
                    ob.AddData(newSalt);
                    String strhexvalue;
                    strhexvalue = ob.HexDigest().ToUpper();
                    // A new cookie of the same name replaces the browser's previous testvalue.
                    cookie = new HttpCookie("testvalue");
                    cookie.Value = strhexvalue;
                    Response.Cookies.Add(cookie);
                }
            }
            byte[] data;
            // The app setting holds the connection string Base64-encoded, and its bytes are read
            // back as ASCII text.
            data = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.Encoding.ASCII.GetString(data);
            Conn = new System.Data.SqlClient.SqlConnection(ConnectionString);
            intFilingid = Convert.ToInt32(Request.QueryString["Filingid"]);
            // The filing id is taken by position from the first query-string value, whatever its
            // key. Convert.ToInt64 throws if that value is not a whole number.
            filingID = Convert.ToInt64(Request.QueryString[0].ToString());
            Filing_Details objFilingDet = new Filing_Details();
            // getPrevFiling returns a fully built object, so the one created on the line above is
            // replaced.
            objFilingDet = getPrevFiling(filingID);
            // errorCode 0 means every query succeeded. Any other code shows only errorDescription
            // in errLabel and leaves the grid unbound.
            if (objFilingDet.errorCode == 0)
            {
                errLabel.Text = objFilingDet.cmpDet.companyName;
                strcompName = objFilingDet.cmpDet.companyName;

                // Rrlen and Srlen count the result periods and segment periods. ERlen and ESlen
                // count the entities of the first period of each, and these decide how many
                // line-item rows the grid gets.
                long Rrlen = objFilingDet.recDet.Length;
                long Srlen = objFilingDet.segDet.Length;
                // getPrevFiling always gives each period at least one entry (a placeholder when it
                // has no values), so entyDet[0] exists for any period that exists.
                long ERlen = objFilingDet.recDet[0].entyDet.Length;
                long ESlen = objFilingDet.segDet[0].entyDet.Length;


                // Builds Rrlen+1 columns: a label column named with a single space, then one
                // column per period. Three periods give " ", "Period 1", "Period 2" and "Period
                // 3".
                for (int i = 0; i <= Rrlen; i++)
                {
                    if (i == 0)
                    {
                        DataColumn dtCol1 = new DataColumn(" ");
                        dtTable.Columns.Add(dtCol1);
                    }
                    else
                    {
                        DataColumn dtColI = new DataColumn("Period " + i);
                        dtTable.Columns.Add(dtColI);
                    }
                }

                // Header rows, one per period attribute. The label cell holds HTML bold-italic
                // markup.
                DataRow dtrow000 = dtTable.NewRow();
                dtrow000[0] = "<b><i>Result Status</i></b>";
                for (int c = 0; c < Rrlen; c++)
                    dtrow000[c + 1] = objFilingDet.recDet[c].resultStatus;
                dtTable.Rows.Add(dtrow000);

                DataRow dtrow00 = dtTable.NewRow();
                dtrow00[0] = "<b><i>Result Type</i></b>";
                for (int c = 0; c < Rrlen; c++)
                    dtrow00[c + 1] = objFilingDet.recDet[c].record_result_type;
                dtTable.Rows.Add(dtrow00);

                DataRow dtrow1 = dtTable.NewRow();
                dtrow1[0] = "<b><i>Date From</i></b>";
                for (int c = 0; c < Rrlen; c++)
                    dtrow1[c + 1] = objFilingDet.recDet[c].dateFrom;
                dtTable.Rows.Add(dtrow1);

                DataRow dtrow2 = dtTable.NewRow();
                dtrow2[0] = "<b><i>Date To</i></b>";
                for (int c = 0; c < Rrlen; c++)
                    dtrow2[c + 1] = objFilingDet.recDet[c].dateTo;
                dtTable.Rows.Add(dtrow2);

                DataRow dtrow3 = dtTable.NewRow();
                dtrow3[0] = "<b><i>Period</i></b>";
                for (int c = 0; c < Rrlen; c++)
                    dtrow3[c + 1] = objFilingDet.recDet[c].periodAsOn;
                dtTable.Rows.Add(dtrow3);

                DataRow dtrow4 = dtTable.NewRow();
                dtrow4[0] = "<b><i>Units</i></b>";
                for (int c = 0; c < Rrlen; c++)
                    dtrow4[c + 1] = objFilingDet.recDet[c].units;
                dtTable.Rows.Add(dtrow4);

                DataRow dtrow5 = dtTable.NewRow();
                dtrow5[0] = "<b><i>Currency</i></b>";
                for (int c = 0; c < Rrlen; c++)
                    dtrow5[c + 1] = objFilingDet.recDet[c].currdesc;
                dtTable.Rows.Add(dtrow5);


                System.Data.DataRow dtrow = dtTable.NewRow();
                // Blank spacer row. Every cell is set, including the label.
                for (int c = 0; c <= Rrlen; c++)
                    dtrow[c] = "";
                dtTable.Rows.Add(dtrow);

                System.Data.DataRow dtrow01 = dtTable.NewRow();
                // Heading for the result line items, with blank period cells.
                dtrow01[0] = "<b><font color=Red>Particulars</font></b>";
                for (int c = 1; c <= Rrlen; c++)
                    dtrow01[c] = "";
                dtTable.Rows.Add(dtrow01);

                System.Data.DataRow dtrow10 = dtTable.NewRow();
                for (int c = 0; c <= Rrlen; c++)
                    dtrow10[c] = "";
                dtTable.Rows.Add(dtrow10);

                int recnum = 0; // to find the correct the index of array objFilingDet.rec

                // One row per entity of the first period, labelled with that period's entity name.
                // The value at the same index c is read from every period, so periods are matched
                // by position. This relies on getPrevFiling ordering each period's entities by
                // entity id.
                for (int c = 0; c < ERlen; c++)
                {
                    DataRow dtrow10c = dtTable.NewRow();
                    dtrow10c[0] = objFilingDet.recDet[0].entyDet[c].entityName;
                    recnum = 0;
                    for (int i = 0; i < Rrlen; i++)
                    {
                        // A period with fewer entities than the first shows the rest as empty.
                        if (c >= objFilingDet.recDet[recnum].entyDet.Length || objFilingDet.recDet[recnum].entyDet[c].isNull)
                            dtrow10c[i + 1] = " ";
                        else
                            dtrow10c[i + 1] = objFilingDet.recDet[recnum].entyDet[c].entityValue;
                        // recnum advances together with i, so inside this loop it always equals i.
                        recnum++;
                    }
                    dtTable.Rows.Add(dtrow10c);
                }
                // Two blank spacer rows separate the result items from the segment section.
                System.Data.DataRow dtrow06 = dtTable.NewRow();
                for (int c = 0; c <= Rrlen; c++)
                    dtrow06[c] = "";
                dtTable.Rows.Add(dtrow06);

                System.Data.DataRow dtrow007 = dtTable.NewRow();
                for (int c = 0; c <= Rrlen; c++)
                    dtrow007[c] = "";
                dtTable.Rows.Add(dtrow007);

                System.Data.DataRow dtrow8 = dtTable.NewRow();
                // Heading for the segment line items.
                dtrow8[0] = "<b><font color=Red>Segment Breakup</font></b>";
                for (int c = 1; c <= Rrlen; c++)
                    dtrow8[c] = "";
                dtTable.Rows.Add(dtrow8);

                // Segment items follow the same pattern, with values spanning the Srlen segment
                // periods. Segment period i lands in the column "Period i+1", the same column used
                // for result period i.
                for (int c = 0; c < ESlen; c++)
                {
                    DataRow dtrow10c = dtTable.NewRow();
                    // The row label comes from the first segment period's entity names.
                    dtrow10c[0] = objFilingDet.segDet[0].entyDet[c].entityName;
                    recnum = 0;
                    for (int i = 0; i < Srlen; i++)
                    {
                        if (c >= objFilingDet.segDet[recnum].entyDet.Length || objFilingDet.segDet[recnum].entyDet[c].isNull)
                            dtrow10c[i + 1] = " ";
                        else
                            dtrow10c[i + 1] = objFilingDet.segDet[recnum].entyDet[c].entityValue;
                        recnum++;
                    }
                    dtTable.Rows.Add(dtrow10c);
                }

                // Binding happens on every load, so the grid always shows the database state
                // rather than view state.
                DataGrid1.DataSource = dtTable;
                DataGrid1.DataBind();

                // Notes and filing metadata are copied as given. Fields that were NULL in the
                // database were never assigned by getPrevFiling.
                notesRes.Text = objFilingDet.notes;
                notesSeg.Text = objFilingDet.seg_notes;
                filingDate.Text = objFilingDet.dateOfFiling;
                filingFor.Text = objFilingDet.for1;
                filingPlace.Text = objFilingDet.place;
                designation.Text = objFilingDet.designation;
            }
            else
                errLabel.Text = objFilingDet.errorDescription;

        }


        /// <summary>
        /// Loads a whole filing by id over one connection with many sequential queries, in this
        /// order: master row, the filer's company, notes, result periods with their lookups and
        /// entity values, segment notes, and segment periods with theirs. Every outcome is
        /// returned, never thrown: errorCode 0 on success, 109 if the filing row is missing, and
        /// 1000 with message and stack trace on any exception.
        /// </summary>
        public Filing_Details getPrevFiling(long filingID)
        {
            //To create array of segment objects inside Filing_Details
            Filing_Details objFilingDet = new Filing_Details();
            Error_Details objErrDet = new Error_Details();
            System.Data.SqlClient.SqlConnection Con;
            System.Data.SqlClient.SqlCommand SqlCom;
            System.Data.SqlClient.SqlDataReader Dr;
            System.Data.SqlClient.SqlDataReader Dr1;
            System.Data.SqlClient.SqlDataReader Dr2;
            string strQuery = "";
            string notes = "";
            int total_records = 0;
            int total_entities = 0;
            int i = 0; int j = 0;
            int total_segrecords = 0;
            int count = 0;
            byte[] data;
            // Also sets the ConnectionString field, so later code in the request can use it even
            // if Page_Load did not set it.
            data = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.Encoding.ASCII.GetString(data);

            Con = new System.Data.SqlClient.SqlConnection(ConnectionString);
            try
            {
                // Each reader is closed before the next command runs, because a SqlConnection
                // carries only one open reader at a time unless multiple active result sets are
                // enabled.
                Con.Open();
                strQuery = "select FILING_ID,REGROUP,DATE_OF_FILING,FILING_FOR,PLACE_OF_FILING,DESIGNATION from ZALVITRO_FILING_MASTER where filing_id=" + filingID + "";
                SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                // Everything else is loaded only when this master row exists.
                Dr = SqlCom.ExecuteReader();
                if (Dr.Read())
                {
                    // Numeric columns are read as SqlDecimal and cast to long, so any fractional
                    // part is dropped.
                    objFilingDet.filingID = (long)Dr.GetSqlDecimal(0);
                    // REGROUP is read without a NULL check, so the column is expected to hold a
                    // value.
                    objFilingDet.reGroup = Dr.GetBoolean(1);
                    if (!Dr.IsDBNull(2))
                        if (!Dr.IsDBNull(2))
                            objFilingDet.dateOfFiling = Dr.GetSqlString(2).ToString();
                        else
                            objFilingDet.dateOfFiling = "";
                    // Text columns that are NULL leave the matching field unassigned.
                    if (!Dr.IsDBNull(3))
                        objFilingDet.for1 = Dr.GetString(3);
                    if (!Dr.IsDBNull(4))
                        objFilingDet.place = Dr.GetString(4);
                    if (!Dr.IsDBNull(5))
                        objFilingDet.designation = Dr.GetString(5);

                    Dr.Close();

                    long scripId = 0;
                    string company = "";

                    // Finds the company through the user who made the filing. The scrip id found
                    // here is kept in lngScripId for the mails and the XML, and in a local
                    // variable for naming the per-company value tables.
                    strQuery = "select a.scrip_id,scrip_name from zalvitro_user_master a,zalvitro_company_master b where a.scrip_id=b.scrip_id and a.user_id=(select user_id from zalvitro_filing_master where filing_id='" + objFilingDet.filingID + "')";
                    SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                    Dr = SqlCom.ExecuteReader();
                    if (Dr.Read())
                    {
                        if (!Dr.IsDBNull(0))
                        {
                            scripId = (long)Dr.GetSqlDecimal(0);
                            lngScripId = scripId;
                        }
                        if (!Dr.IsDBNull(1))
                            company = Dr.GetString(1);
                        // companyName is assigned only when the join returns a row. With no row it
                        // is never set and Page_Load shows whatever the object already holds.
                        objFilingDet.cmpDet.companyName = company;
                    }
                    Dr.Close();

                    //Notes

                    strQuery = "select FILING_ID,NOTES_1,NOTES_2,NOTES_3,NOTES_4,NOTES_5 from zalvitro_notes where filing_id='" + objFilingDet.filingID + "'";
                    SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                    Dr = SqlCom.ExecuteReader();
                    // The notes are split across five columns. They are joined in order, and
                    // joining stops at the first NULL: a NULL in NOTES_2 leaves out NOTES_3 to
                    // NOTES_5 even if they hold text.
                    if (Dr.Read())
                    {
                        if (!Dr.IsDBNull(1))
                        {
                            notes = Dr.GetString(1);
                            if (!Dr.IsDBNull(2))
                            {
                                notes += Dr.GetString(2);
                                if (!Dr.IsDBNull(3))
                                {
                                    notes += Dr.GetString(3);
                                    if (!Dr.IsDBNull(4))
                                    {
                                        notes += Dr.GetString(4);
                                        if (!Dr.IsDBNull(5))
                                            notes += Dr.GetString(5);
                                    }
                                }
                            }
                        }
                    }
                    // A filing with no notes row gets an empty string.
                    objFilingDet.notes = notes;
                    Dr.Close();

                    //Records
                    //The filing ID is obtained

                    //Query to get no of records
                    strQuery = "select count(record_id) from zalvitro_filing_record_master where filing_id='" + objFilingDet.filingID + "'";
                    // The count sizes the array before the ids are read, so it has to agree with
                    // the number of rows the next query returns.
                    SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                    Dr = SqlCom.ExecuteReader();
                    if (Dr.Read())
                        total_records = Dr.GetInt32(0);
                    Dr.Close();

                    //Query to get the record ID's
                    strQuery = "select record_id from zalvitro_filing_record_master where filing_id='" + objFilingDet.filingID + "'";
                    SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                    // These record ids are not ordered by the query, so the period order follows
                    // whatever order the server returns.
                    Dr = SqlCom.ExecuteReader();

                    //Now get the record id's /set them in the records array
                    objFilingDet.recDet = new Record_Details[total_records];
                    count = 0;
                    if (total_records != 0)
                    {
                        // Each slot gets a new Record_Details holding only its id. The other
                        // fields are filled in the loop below.
                        while (Dr.Read())
                        {
                            objFilingDet.recDet[count] = new Record_Details();
                            objFilingDet.recDet[count].recID = (long)Dr.GetSqlDecimal(0);
                            count++;
                        }
                    }
                    else
                    {
                        objFilingDet.recDet[0].errorCode = 301;
                        objFilingDet.recDet[0].errorDescription = "No record items found.";
                    }
                    Dr.Close();



                    //each record ID we get the corresponding columns
                    for (i = 0; i < total_records; i++)
                    {
                        // Per period, loads the main attributes. The dates are formatted with SQL
                        // Server style 106 (dd mon yyyy), then the spaces are replaced so the text
                        // reads dd-mon-yyyy.
                        strQuery = "select RECORD_ID,RESULT_TYPE_ID,PERIOD, Replace(CONVERT(VARCHAR, DATE_FROM , 106) , ' ' , '-') As DATE_FROM ,Replace(CONVERT(VARCHAR, DATE_TO , 106) , ' ' , '-') As  DATE_TO , CURRENCY_ID,UNITS_ID,RESULT_STAT_ID,COMMENTS,RECORD_RANK from zalvitro_record_master where record_id='" + objFilingDet.recDet[i].recID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr = SqlCom.ExecuteReader();
                        if (Dr.Read())
                        {
                            // Columns are read by their position in the select list. A NULL id
                            // leaves the field at 0, and the lookups below then search for id 0.
                            if (!Dr.IsDBNull(8))
                                objFilingDet.recDet[i].comments = Dr.GetString(8);
                            if (!Dr.IsDBNull(5))
                                objFilingDet.recDet[i].currencyID = (long)Dr.GetSqlDecimal(5);
                            if (!Dr.IsDBNull(3))
                                objFilingDet.recDet[i].dateFrom = Dr.GetString(3);
                            if (!Dr.IsDBNull(4))
                                objFilingDet.recDet[i].dateTo = Dr.GetString(4);
                            if (!Dr.IsDBNull(2))
                                objFilingDet.recDet[i].periodAsOn = (long)Dr.GetSqlDecimal(2);
                            if (!Dr.IsDBNull(0))
                                objFilingDet.recDet[i].recID = (long)Dr.GetSqlDecimal(0);
                            if (!Dr.IsDBNull(1))
                                objFilingDet.recDet[i].recordResultID = (long)Dr.GetSqlDecimal(1);
                            if (!Dr.IsDBNull(9))
                                objFilingDet.recDet[i].recRank = (long)Dr.GetSqlDecimal(9);
                            if (!Dr.IsDBNull(7))
                                objFilingDet.recDet[i].resultStatusID = (long)Dr.GetSqlDecimal(7);
                            if (!Dr.IsDBNull(6))
                                objFilingDet.recDet[i].unitsID = (long)Dr.GetSqlDecimal(6);

                        }
                        Dr.Close();

                        //resultTypeName
                        strQuery = "select result_type_desc from ZALVITRO_RESULT_TYPE_MASTER where result_type_id = '" + objFilingDet.recDet[i].recordResultID + "'";
                        // Result type, status, units and currency ids are each turned into their
                        // description text, because the grid and the XML show text rather than
                        // ids.
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr = SqlCom.ExecuteReader();
                        if (Dr.Read())
                        {
                            if (!Dr.IsDBNull(0))
                                objFilingDet.recDet[i].record_result_type = Dr.GetString(0);
                        }
                        Dr.Close();

                        //ResultStatusName
                        strQuery = "select result_stat_desc from ZALVITRO_RESULT_STAT_MASTER where result_stat_id='" + objFilingDet.recDet[i].resultStatusID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        // Separate reader variables are used here, but each reader is still closed
                        // before the next command is executed.
                        Dr1 = SqlCom.ExecuteReader();
                        if (Dr1.Read())
                        {
                            if (!Dr1.IsDBNull(0))
                                objFilingDet.recDet[i].resultStatus = Dr1.GetString(0);
                        }
                        Dr1.Close();

                        //Unitsname
                        strQuery = "select units_desc from ZALVITRO_UNITS_MASTER where units_id='" + objFilingDet.recDet[i].unitsID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr2 = SqlCom.ExecuteReader();
                        if (Dr2.Read())
                            objFilingDet.recDet[i].units = Dr2.GetString(0);
                        Dr2.Close();


                        //currencydesc
                        strQuery = "select currency_desc from ZALVITRO_CURRENCY_MASTER where currency_id='" + objFilingDet.recDet[i].currencyID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr2 = SqlCom.ExecuteReader();
                        if (Dr2.Read())
                            objFilingDet.recDet[i].currdesc = Dr2.GetString(0);
                        Dr2.Close();

                        // Entity values live in a per-company table whose name is a fixed prefix
                        // plus the scrip id, so a scrip id of 0 names a table ending in _0.
                        strQuery = "select count(entity_id) from zalvitro_" + scripId + " where record_id='" + objFilingDet.recDet[i].recID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr = SqlCom.ExecuteReader();
                        if (Dr.Read())
                            total_entities = Dr.GetInt32(0);
                        Dr.Close();

                        // Ordered by entity id so that index c means the same line item in every
                        // period, which Page_Load and CreateXML depend on.
                        strQuery = "select ENTITY_ID,ENTITY_VALUE,RECORD_ID,COMMENTS from zalvitro_" + scripId + " where record_id='" + objFilingDet.recDet[i].recID + "' order by entity_id";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr1 = SqlCom.ExecuteReader();
                        count = 0;
                        // The array is sized from the count query, and the rows of the second
                        // query fill it from index 0.
                        if (total_entities != 0)
                        {
                            objFilingDet.recDet[i].entyDet = new Entity_Details[total_entities];
                            while (Dr1.Read())
                            {
                                objFilingDet.recDet[i].entyDet[count] = new Entity_Details();
                                objFilingDet.recDet[i].entyDet[count].entityID = (long)Dr1.GetSqlDecimal(0);
                                // A NULL value sets isNull instead of storing a number. The grid
                                // then shows a blank and the XML an empty attribute.
                                if (Dr1.IsDBNull(1))
                                    objFilingDet.recDet[i].entyDet[count].isNull = true;
                                else
                                    objFilingDet.recDet[i].entyDet[count].entityValue = Dr1.GetDouble(1);
                                if (!Dr1.IsDBNull(3))
                                    objFilingDet.recDet[i].entyDet[count].entityValueComments = Dr1.GetString(3);
                                count++;
                            }
                        }
                        else
                        {
                            // A period with no values gets a single placeholder entity flagged
                            // isNull, with error code 201. entyDet is therefore never empty and
                            // index 0 is always valid.
                            objFilingDet.recDet[i].entyDet = new Entity_Details[1];
                            objFilingDet.recDet[i].entyDet[0] = new Entity_Details();
                            objFilingDet.recDet[i].entyDet[0].isNull = true;
                            objFilingDet.recDet[i].entyDet[0].errorCode = 201;
                            objFilingDet.recDet[i].entyDet[0].errorDescription = "No Entity items found.";
                        }
                        Dr1.Close();

                        // Looks up each entity's name, tag, rank and comments in the entity
                        // master. It runs only for real entities, because total_entities is 0 when
                        // the placeholder was stored.
                        for (j = 0; j < total_entities; j++)
                        {
                            strQuery = "select ENTITY_NAME,ENTITY_RANK,COMMENTS,XBRL_TAG from zalvitro_entity_master where entity_id='" + objFilingDet.recDet[i].entyDet[j].entityID + "'";
                            SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                            Dr2 = SqlCom.ExecuteReader();
                            if (Dr2.Read())
                            {
                                objFilingDet.recDet[i].entyDet[j].entityName = Dr2.GetString(0);
                                objFilingDet.recDet[i].entyDet[j].XBRLtag = Dr2.GetString(3);
                                if (!Dr2.IsDBNull(1))
                                    objFilingDet.recDet[i].entyDet[j].entityRank = (long)Dr2.GetSqlDecimal(1);
                                if (!Dr2.IsDBNull(2))
                                    objFilingDet.recDet[i].entyDet[j].entityComments = Dr2.GetString(2);
                            }
                            Dr2.Close();
                        }
                    }
                    //Notes

                    notes = "";
                    // Segment notes are joined in the same way as the main notes, stopping at the
                    // first NULL column.
                    strQuery = "select FILING_ID,NOTES_1,NOTES_2,NOTES_3,NOTES_4,NOTES_5 from zalvitro_segment_notes where filing_id='" + objFilingDet.filingID + "'";
                    SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                    Dr = SqlCom.ExecuteReader();
                    if (Dr.Read())
                    {
                        if (!Dr.IsDBNull(1))
                        {
                            notes = Dr.GetString(1);
                            if (!Dr.IsDBNull(2))
                            {
                                notes += Dr.GetString(2);
                                if (!Dr.IsDBNull(3))
                                {
                                    notes += Dr.GetString(3);
                                    if (!Dr.IsDBNull(4))
                                    {
                                        notes += Dr.GetString(4);
                                        if (!Dr.IsDBNull(5))
                                            notes += Dr.GetString(5);
                                    }
                                }
                            }
                        }
                    }
                    objFilingDet.seg_notes = notes;
                    Dr.Close();

                    //Segment
                    //Query to get no of records

                    strQuery = "select count(record_seg_id) from ZALVITRO_FILING_REC_SEG_MASTER where filing_id='" + objFilingDet.filingID + "'";
                    // Segment periods use the same count-then-read pattern as result periods.
                    SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                    Dr = SqlCom.ExecuteReader();
                    if (Dr.Read())
                        total_segrecords = Dr.GetInt32(0);
                    Dr.Close();

                    // Unlike the result ids, segment ids are ordered, so segDet follows
                    // record_seg_id order.
                    strQuery = "select record_seg_id from ZALVITRO_FILING_REC_SEG_MASTER where filing_id='" + objFilingDet.filingID + "' order by record_seg_id";
                    SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                    Dr = SqlCom.ExecuteReader();
                    count = 0;

                    //Now get the segment id's /set them in the records array
                    objFilingDet.segDet = new Record_Details[total_segrecords];

                    if (total_segrecords != 0)
                    {
                        while (Dr.Read())
                        {
                            // A NULL segment id leaves recID at 0, and the lookups for that slot
                            // then search for id 0.
                            objFilingDet.segDet[count] = new Record_Details();
                            if (!Dr.IsDBNull(0))
                                objFilingDet.segDet[count].recID = (long)Dr.GetSqlDecimal(0);
                            count++;
                        }
                    }
                    else
                    {
                        objFilingDet.segDet[0].errorCode = 302;
                        objFilingDet.segDet[0].errorDescription = "No segment records found.";
                    }
                    Dr.Close();


                    //each record ID we get the corresponding columns
                    for (i = 0; i < total_segrecords; i++)
                    {
                        // Loads the same attributes as for result periods, from the segment record
                        // table, with the same date formatting.
                        strQuery = "select  RECORD_SEG_ID,RESULT_TYPE_SEG_ID,PERIOD_SEG , Replace(CONVERT(VARCHAR, DATE_FROM_SEG , 106) , ' ' , '-') As DATE_FROM_SEG ,Replace(CONVERT(VARCHAR, DATE_TO_SEG , 106) , ' ' , '-') As DATE_TO_SEG , CURRENCY_ID_SEG,UNITS_ID_SEG,RESULT_STAT_ID_SEG,COMMENTS_SEG,RECORD_SEG_RANK from zalvitro_segment_rec_master where record_seg_id='" + objFilingDet.segDet[i].recID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr = SqlCom.ExecuteReader();
                        if (Dr.Read())
                        {
                            if (!Dr.IsDBNull(8))
                                objFilingDet.segDet[i].comments = Dr.GetString(8);
                            if (!Dr.IsDBNull(5))
                                objFilingDet.segDet[i].currencyID = (long)Dr.GetSqlDecimal(5);
                            if (!Dr.IsDBNull(3))
                                objFilingDet.segDet[i].dateFrom = Dr.GetString(3);
                            if (!Dr.IsDBNull(4))
                                objFilingDet.segDet[i].dateTo = Dr.GetString(4);
                            if (!Dr.IsDBNull(2))
                                objFilingDet.segDet[i].periodAsOn = (long)Dr.GetSqlDecimal(2);
                            if (!Dr.IsDBNull(0))
                                objFilingDet.segDet[i].recID = (long)Dr.GetSqlDecimal(0);
                            if (!Dr.IsDBNull(1))
                                objFilingDet.segDet[i].recordResultID = (long)Dr.GetSqlDecimal(1);
                            if (!Dr.IsDBNull(9))
                                objFilingDet.segDet[i].recRank = (long)Dr.GetSqlDecimal(9);
                            if (!Dr.IsDBNull(7))
                                objFilingDet.segDet[i].resultStatusID = (long)Dr.GetSqlDecimal(7);
                            if (!Dr.IsDBNull(6))
                                objFilingDet.segDet[i].unitsID = (long)Dr.GetSqlDecimal(6);

                        }
                        Dr.Close();

                        //resultTypeName
                        strQuery = "select result_type_desc from ZALVITRO_RESULT_TYPE_MASTER where result_type_id = '" + objFilingDet.segDet[i].recordResultID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr = SqlCom.ExecuteReader();
                        if (Dr.Read())
                        {
                            if (!Dr.IsDBNull(0))
                                objFilingDet.segDet[i].record_result_type = Dr.GetString(0);
                        }
                        Dr.Close();

                        //ResultStatusName
                        strQuery = "select result_stat_desc from ZALVITRO_RESULT_STAT_MASTER where result_stat_id='" + objFilingDet.segDet[i].resultStatusID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr1 = SqlCom.ExecuteReader();
                        if (Dr1.Read())
                        {
                            if (!Dr1.IsDBNull(0))
                                objFilingDet.segDet[i].resultStatus = Dr1.GetString(0);
                        }
                        Dr1.Close();

                        //Unitsname
                        strQuery = "select units_desc from ZALVITRO_UNITS_MASTER where units_id='" + objFilingDet.segDet[i].unitsID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr2 = SqlCom.ExecuteReader();
                        if (Dr2.Read())
                            objFilingDet.segDet[i].units = Dr2.GetString(0);
                        Dr2.Close();


                        //currencydesc
                        strQuery = "select currency_desc from ZALVITRO_CURRENCY_MASTER where currency_id='" + objFilingDet.segDet[i].currencyID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr2 = SqlCom.ExecuteReader();
                        if (Dr2.Read())
                            objFilingDet.segDet[i].currdesc = Dr2.GetString(0);
                        Dr2.Close();


                        // Segment values come from the per-company table with a _segment suffix.
                        strQuery = "select count(segment_entity_id) from zalvitro_" + scripId + "_segment where record_seg_id='" + objFilingDet.segDet[i].recID + "'";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr = SqlCom.ExecuteReader();
                        if (Dr.Read())
                            total_entities = Dr.GetInt32(0);
                        Dr.Close();

                        // Ordered by segment entity id so that index positions line up across
                        // segment periods.
                        strQuery = "select SEGMENT_ENTITY_ID,SEGMENT_ENTITY_VALUE,COMMENTS from zalvitro_" + scripId + "_segment where record_seg_id='" + objFilingDet.segDet[i].recID + "'order by segment_entity_id";
                        SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                        Dr1 = SqlCom.ExecuteReader();
                        count = 0;
                        if (total_entities != 0)
                        {
                            objFilingDet.segDet[i].entyDet = new Entity_Details[total_entities];
                            while (Dr1.Read())
                            {
                                objFilingDet.segDet[i].entyDet[count] = new Entity_Details();
                                objFilingDet.segDet[i].entyDet[count].entityID = (long)Dr1.GetSqlDecimal(0);
                                if (Dr1.IsDBNull(1))
                                    objFilingDet.segDet[i].entyDet[count].isNull = true;
                                else
                                    objFilingDet.segDet[i].entyDet[count].entityValue = Dr1.GetDouble(1);
                                if (!Dr1.IsDBNull(2))
                                    objFilingDet.segDet[i].entyDet[count].entityValueComments = Dr1.GetString(2);

                                count++;
                            }
                        }
                        else
                        {
                            // Segment periods with no values get a placeholder with error code
                            // 202.
                            objFilingDet.segDet[i].entyDet = new Entity_Details[1];
                            objFilingDet.segDet[i].entyDet[0] = new Entity_Details();
                            objFilingDet.segDet[i].entyDet[0].isNull = true;
                            objFilingDet.segDet[i].entyDet[0].errorCode = 202;
                            objFilingDet.segDet[i].entyDet[0].errorDescription = "No segment entity items found.";
                        }
                        Dr1.Close();

                        for (j = 0; j < total_entities; j++)
                        {
                            // Segment names and ranks come from one shared segment master rather
                            // than a per-company table.
                            strQuery = "select SEGMENT_ENTITY_DESC,COMMENTS,SEGMENT_ENTITY_RANK from zalvitro_segment_master where segment_entity_id='" + objFilingDet.segDet[i].entyDet[j].entityID + "'";
                            SqlCom = new System.Data.SqlClient.SqlCommand(strQuery, Con);
                            Dr2 = SqlCom.ExecuteReader();
                            if (Dr2.Read())
                            {
                                if (!Dr2.IsDBNull(1))
                                    objFilingDet.segDet[i].entyDet[j].entityComments = Dr2.GetString(1);
                                if (!Dr2.IsDBNull(0))
                                    objFilingDet.segDet[i].entyDet[j].entityName = Dr2.GetString(0);
                                // SEGMENT_ENTITY_RANK is read without a NULL check, so the column
                                // is expected to hold a value.
                                objFilingDet.segDet[i].entyDet[j].entityRank = (long)Dr2.GetSqlDecimal(2);
                            }
                            Dr2.Close();
                        }
                    }
                    // Success is recorded only after both the result and the segment sections have
                    // loaded without an exception.
                    objFilingDet.errorCode = 0;
                    objFilingDet.errorDescription = "You have successfully fetched the Previous Filing.";

                }
                else
                {
                    // A missing filing row sets errorCode 109 without touching any period data.
                    objFilingDet.errorCode = 109;
                    objFilingDet.errorDescription = "No Previous Filing found.";
                }
                Con.Close();
            }
            catch (System.Exception e1)
            {
                objFilingDet.errorCode = 1000;
                // The exception message and stack trace go into errorDescription, which Page_Load
                // shows in errLabel.
                objFilingDet.errorDescription = "In chkuser try-catch." + "An exception has occurred at the application level,please click here for details" + e1.StackTrace + ";" + e1.Message;
            }
            finally
            {
                // Closing in finally also covers the exception path. Calling Close on a
                // SqlConnection that is already closed is allowed.
                Con.Close();
            }
            return objFilingDet;


        }
        /// <summary>
        /// Handlers are wired before base.OnInit, so Load and the button clicks reach this class's
        /// methods.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);

        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
            this.cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        /// <summary>
        /// ASP.NET runs Page_Load before click handlers, so Conn, filingID, lngScripId and
        /// ConnectionString are already set when this starts.
        /// </summary>
        private void cmdApprove_Click(object sender, System.EventArgs e)
        {
            logUtility.IcerslogUtility IconLogObj = new logUtility.IcerslogUtility();
            // Logs activity code 66 through the logging utility before any change is made.
            IconLogObj.Activity(66);
            Conn.Open();
            strType = "approved";

            // The comments go in as a parameter. The filing id is the number parsed in Page_Load.
            string sqlStmt1 = "update ZALVITRO_FILING_MASTER set VERIFIED=1, ZALVITRO_COMMENTS=@comments" + "   where  FILING_ID=" + filingID;
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sqlStmt1, Conn);
            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@comments", txtComment.Text));
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            Message.MessageBox.Show("Result has been approved successfully");
            // Both buttons are disabled in the page that is sent back, so it offers no second
            // decision.
            cmdApprove.Enabled = false;
            cmdReject.Enabled = false;

            // CreateXML must run before the move and the second update, because it sets
            // strFileName and dtFileDate. It calls getPrevFiling again, so the file reflects the
            // data stored after the update above.
            CreateXML();
            // Status 1 selects the verification mail to every active user of the company.
            sendMailToMakerAndChecker(1);
            String strSource;
            String strDestination;
            // The file written by createXMLFile under XMLFiles is moved into the ApprovedFiles
            // subfolder under the same name.
            strSource = "C:\\\\XMLFiles\\" + strFileName;
            strDestination = "C:\\\\XMLFiles\\ApprovedFiles\\" + strFileName;
            moveXML(strSource, strDestination);
            // Records the generated file name on the filing row over the same connection, which is
            // still open.
            string sqlStmt2 = "update ZALVITRO_FILING_MASTER set XML_FILE_NAME = '" + strFileName + "'" + "   where  FILING_ID=" + filingID;
            System.Data.SqlClient.SqlCommand cmd1 = new System.Data.SqlClient.SqlCommand(sqlStmt2, Conn);
            cmd1.ExecuteNonQuery();
            cmd1.Dispose();
            // Conn is disposed here and is not used again in this request.
            Conn.Dispose();
        }

        /// <summary>
        /// Returns the quarter code whose begin and end dates match the given strings, passing both
        /// as parameters. A null date is sent as an empty string. The result is stored in the
        /// qtrCode field and the field is returned, so when no row matches, the value from an
        /// earlier lookup comes back.
        /// </summary>
        public double getQtrCode(string startDate, string endDate)
        {
            string strQtrCode = "";
            byte[] data;
            strQtrCode = "select QtrCode from ZALVITRO_QTR_CODES where Date_bgn =@startDate and Date_end =@endDate";
            data = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.Encoding.ASCII.GetString(data);

            System.Data.SqlClient.SqlConnection strqtrConn = new System.Data.SqlClient.SqlConnection(ConnectionString);
            try
            {
                strqtrConn.Open();
                System.Data.SqlClient.SqlCommand cmdqtrCode = new System.Data.SqlClient.SqlCommand(strQtrCode, strqtrConn);
                cmdqtrCode.Parameters.Add(new System.Data.SqlClient.SqlParameter("@startDate", startDate ?? ""));
                cmdqtrCode.Parameters.Add(new System.Data.SqlClient.SqlParameter("@endDate", endDate ?? ""));
                System.Data.SqlClient.SqlDataReader Dr1 = cmdqtrCode.ExecuteReader();
                if (Dr1.Read())
                    qtrCode = (Double)Dr1.GetSqlDouble(0);
                Dr1.Close();
            }
            catch (Exception ex)
            {
                // On failure the error text is written into the page response and the current
                // field value is returned.
                Response.Write(ex.Message + ex.StackTrace);
            }
            finally
            {
                strqtrConn.Close();
            }
            return qtrCode;
        }
        /// <summary>
        /// Rejection inserts a refiling row with is_refile 1, then sets REJECTED and stores the
        /// administrator's comments, both over one connection, before mailing the users.
        /// </summary>
        private void cmdReject_Click(object sender, System.EventArgs e)
        {
            logUtility.IcerslogUtility IconLogObj = new logUtility.IcerslogUtility();
            // Logs activity code 67 before any change is made.
            IconLogObj.Activity(67);
            strType = "rejected";

            string sqlStmt1 = "update ZALVITRO_FILING_MASTER set REJECTED=1, ZALVITRO_COMMENTS=@comments" + "  where FILING_ID=" + filingID;
            // The refiling row is inserted before the filing is marked rejected.
            string insStmt = "Insert into ZALVITRO_REFILING_MASTER (filing_id,is_refile)values('" + filingID + "',1 )";
            Conn.Open();
            System.Data.SqlClient.SqlCommand cmd1 = new System.Data.SqlClient.SqlCommand(insStmt, Conn);
            cmd1.ExecuteNonQuery();
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sqlStmt1, Conn);
            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@comments", txtComment.Text));
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            cmd1.Dispose();
            Conn.Dispose();
            // Status 0 selects the rejection mail, which quotes txtComment as the reason.
            sendMailToMakerAndChecker(0);
            Message.MessageBox.Show("Result has been rejected");
            cmdApprove.Enabled = false;
            cmdReject.Enabled = false;
        }

        /// <summary>
        /// Moves path to path2, replacing any file already at path2. Errors are written to the
        /// response rather than thrown.
        /// </summary>
        public void moveXML(string path, string path2)
        {
            try
            {
                if (!System.IO.File.Exists(path))
                {
                    // If the source is missing, an empty file is created and immediately closed,
                    // so the move still produces a destination file.
                    using (System.IO.File.Create(path))
                    {
                    }
                }
                if (System.IO.File.Exists(path2))
                    System.IO.File.Delete(path2);
                System.IO.File.Move(path, path2);
            }
            catch (Exception te)
            {
                Response.Write(te.Message);
            }

        }

        /// <summary>
        /// Mails every active user with the filing's scrip id, one message each through sendMail.
        /// It needs lngScripId and ConnectionString from earlier in the request. With lngScripId
        /// still 0, it queries for scrip id 0.
        /// </summary>
        public void sendMailToMakerAndChecker(int intResultStatus)
        {
            System.Data.SqlClient.SqlConnection tempConn;
            System.Data.SqlClient.SqlCommand tempCmd;
            System.Data.SqlClient.SqlDataReader tempDr;
            string tempQuery, strUserName, strEmailID;
            tempQuery = "SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE  IS_ACTIVE=1 AND SCRIP_ID=" + lngScripId;

            tempConn = new System.Data.SqlClient.SqlConnection(ConnectionString);
            tempCmd = new System.Data.SqlClient.SqlCommand(tempQuery, tempConn);
            tempConn.Open();
            tempDr = tempCmd.ExecuteReader();
            while (tempDr.Read())
            {
                // Values are read by column name. A NULL name or e-mail becomes an empty string
                // through DBNull's ToString.
                strUserName = tempDr["NAME"].ToString();
                strEmailID = tempDr["EMAIL_ID"].ToString();
                sendMail(strUserName, strEmailID, intResultStatus);
            }
            tempDr.Close();
            tempConn.Close();
        }


        /// <summary>
        /// Builds an HTML body for one recipient. Status 1 gives the verification text; any other
        /// value gives the rejection text with the administrator's comment.
        /// </summary>
        public void sendMail(string strUserName, string strEmailID, int intResultStatus)
        {
            string bodytext, emailsubject;
            if (intResultStatus == 1)
            {
                bodytext = "Dear " + strUserName + ",<br><br>";
                bodytext += "The result filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange Site <br>";
                bodytext += "Regards<br>";
                bodytext += "Admin<br><br>";
                emailsubject = "CorpFiling Admin - Verification of result";

            }
            else
            {
                bodytext = "Dear " + strUserName + ",<br><br>";
                bodytext += "The result filed by you has been rejected by Exchange Administrator. <br>Please refile the same. <br>";
                // The comment is HTML-encoded because the body is sent as HTML.
                bodytext = bodytext + "Reason for rejection :" + System.Web.HttpUtility.HtmlEncode(txtComment.Text) + "<br>";
                bodytext += "Regards<br>";
                bodytext += "Admin<br><br>";
                emailsubject = "CorpFiling Admin - Rejection of result";
            }
            try
            {
                // The SMTP server is read from the SMTPSERVER app setting on every send.
                System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
                System.Web.Mail.MailMessage msgMail = new System.Web.Mail.MailMessage();
                msgMail.From = "feedback@corpfiling.example";
                msgMail.To = strEmailID;
                msgMail.Subject = emailsubject;
                msgMail.Body = bodytext;
                msgMail.Priority = System.Web.Mail.MailPriority.High;
                msgMail.BodyFormat = System.Web.Mail.MailFormat.Html;
                System.Web.Mail.SmtpMail.Send(msgMail);
            }
            catch (Exception ex)
            {
                // A failed send is written to the response, and the caller's loop goes on to the
                // next user.
                Response.Write(ex.Message);
            }

        }


        /// <summary>
        /// Reloads the filing and builds one XML string in this order: identifiers, period headers,
        /// result rows split into standalone and consolidated, the same split for segments, then
        /// notes. Each section has its own try/catch that writes the stack trace to the response,
        /// so a failure leaves that section partly filled while the later sections are still
        /// written. No file is written when getPrevFiling reports an error.
        /// </summary>
        public void CreateXML()
        {
            string strXMLString = "";
            Filing_Details objFilingDet = getPrevFiling(filingID);
            System.DateTime DateTime;
            // The clock is read once so that both timestamps come from the same moment.
            DateTime = System.DateTime.Now;
            int mday = DateTime.Day;
            int mmonth = DateTime.Month;
            int myear = DateTime.Year;
            int mHr = DateTime.Hour;
            int mMin = DateTime.Minute;
            int mSec = DateTime.Second;
            string stringmDay = DateTime.Day.ToString();
            // Each part is zero-padded to two digits, so day 5 becomes "05" and minute 7 becomes
            // "07".
            if (mday <= 9)
                stringmDay = "0" + stringmDay;
            string stringmMonth = DateTime.Month.ToString();
            if (mmonth <= 9)
                stringmMonth = "0" + stringmMonth;
            string stringmYear = DateTime.Year.ToString();
            string stringmHr = DateTime.Hour.ToString();
            if (mHr <= 9)
                stringmHr = "0" + stringmHr;
            string stringmMin = DateTime.Minute.ToString();
            if (mMin <= 9)
                stringmMin = "0" + stringmMin;
            string stringmSec = DateTime.Second.ToString();
            if (mSec <= 9)
                stringmSec = "0" + stringmSec;
            // dtSystemDate is the dd-MM-yyyy HH:mm:ss form placed in the XML. dtFileDate packs
            // day, month, the year's last two digits, hour and minute into ten digits for the file
            // name.
            string dtSystemDate = stringmDay + "-" + stringmMonth + "-" + stringmYear + " " + stringmHr + ":" + stringmMin + ":" + stringmSec;
            dtFileDate = stringmDay + stringmMonth + stringmYear.Substring(2, 2) + stringmHr + stringmMin;

            if (objFilingDet.errorCode == 0)
            {
                errLabel.Text = objFilingDet.cmpDet.companyName;
                long Rrlen = objFilingDet.recDet.Length;
                long Srlen = objFilingDet.segDet.Length;
                long ERlen = objFilingDet.recDet[0].entyDet.Length;
                long ESlen = objFilingDet.segDet[0].entyDet.Length;
                int i;

                i = 0;
                // The XML is built by plain string concatenation, so every value not escaped or
                // wrapped in CDATA is written exactly as stored.
                strXMLString += "<?xml version='1.0' encoding='utf-8' ?> ";
                strXMLString += "<Results>";
                strXMLString += "<Identifiers>";
                // Scrip ids below 500000 are written with 400000 added, so 1234 becomes 401234.
                // Ids of 500000 or more are written unchanged. createXMLFile applies the same rule
                // to the file name.
                if (lngScripId < 500000)
                    strXMLString += " <ScripCode>" + (lngScripId + 400000) + "</ScripCode> ";
                else
                    strXMLString += " <ScripCode>" + lngScripId + "</ScripCode> ";
                strXMLString += " <CompanyName> ";
                // Wrapping the company name in CDATA lets characters such as & or < pass without
                // escaping.
                strXMLString += "<![CDATA[" + objFilingDet.cmpDet.companyName + "]]>";
                strXMLString += "</CompanyName> ";
                // Type is taken from the first period's result status.
                strXMLString += "<Type>" + objFilingDet.recDet[0].resultStatus + "</Type>";
                strXMLString += "<Type>" + objFilingDet.recDet[0].resultStatus + "</Type>";

                // Looks up a quarter code for each period in turn. Afterwards qtrCode holds the
                // result of the last lookup that found a row, and that value becomes QtrCode.
                for (int c = 0; c < Rrlen; c++)
                    qtrCode = getQtrCode(objFilingDet.recDet[c].dateFrom, objFilingDet.recDet[c].dateTo);

                if (objFilingDet.reGroup)
                    reGroupStatus = 1;
                else
                    reGroupStatus = 0;
                strXMLString += "<QtrCode>" + qtrCode + "</QtrCode>";
                strXMLString += "<ReGroup>" + reGroupStatus + "</ReGroup>";
                // SystemDatetime uses the readable timestamp built above.
                strXMLString += "<SystemDatetime>" + dtSystemDate + "</SystemDatetime> ";
                strXMLString += " </Identifiers>";

                strXMLString += "<Header>";

                // The header lists the periods whose result type equals "standalone", compared
                // after trimming and lower-casing, then those equal to "consolidated". Periods of
                // any other type appear in neither list.
                strXMLString += "<PeriodStandalone>";
                try
                {
                    for (i = 0; i < Rrlen; i++)
                    {
                        if (objFilingDet.recDet[i].record_result_type.ToString().ToLower().Trim().Equals("standalone"))
                        {
                            strXMLString += "<Period>";
                            strXMLString = strXMLString + "<Status>" + objFilingDet.recDet[i].resultStatus + "</Status>";
                            strXMLString = strXMLString + "<Group>" + objFilingDet.recDet[i].record_result_type + "</Group>";
                            // The resultType element carries periodAsOn, the PERIOD column, not
                            // the result type text.
                            strXMLString += "<resultType>" + objFilingDet.recDet[i].periodAsOn + "</resultType>";
                            strXMLString = strXMLString + "<startDate>" + objFilingDet.recDet[i].dateFrom + "</startDate>";
                            strXMLString = strXMLString + "<endDate>" + objFilingDet.recDet[i].dateTo + "</endDate>";
                            strXMLString = strXMLString + "<currency>" + objFilingDet.recDet[i].currdesc + "</currency>";
                            strXMLString = strXMLString + "<measure>" + objFilingDet.recDet[i].units + "</measure>";
                            // Only the comments are escaped; the other header values are written
                            // exactly as stored.
                            strXMLString = strXMLString + "<Comments>" + replaceInvalidCharsFromXML(objFilingDet.recDet[i].comments) + "</Comments>";
                            strXMLString += "</Period>";
                        }
                    }
                }
                catch (System.Exception pex)
                {
                    Response.Write("Exception Standalone :" + pex.StackTrace);
                }

                strXMLString += "</PeriodStandalone>";
                strXMLString += "<PeriodConsolidated>";
                try
                {
                    // Same period block as above, selecting the consolidated periods.
                    for (i = 0; i < Rrlen; i++)
                    {
                        if (objFilingDet.recDet[i].record_result_type.ToString().ToLower().Trim().Equals("consolidated"))
                        {
                            strXMLString += "<Period>";
                            strXMLString = strXMLString + "<Status>" + objFilingDet.recDet[i].resultStatus + "</Status>";
                            strXMLString = strXMLString + "<Group>" + objFilingDet.recDet[i].record_result_type + "</Group>";
                            strXMLString += "<resultType>" + objFilingDet.recDet[i].periodAsOn + "</resultType>";
                            strXMLString = strXMLString + "<startDate>" + objFilingDet.recDet[i].dateFrom + "</startDate>";
                            strXMLString = strXMLString + "<endDate>" + objFilingDet.recDet[i].dateTo + "</endDate>";
                            strXMLString = strXMLString + "<currency>" + objFilingDet.recDet[i].currdesc + "</currency>";
                            strXMLString = strXMLString + "<measure>" + objFilingDet.recDet[i].units + "</measure>";
                            strXMLString = strXMLString + "<Comments>" + replaceInvalidCharsFromXML(objFilingDet.recDet[i].comments) + "</Comments>";
                            strXMLString += "</Period>";
                        }
                    }
                }
                catch (System.Exception cex)
                {
                    Response.Write("Exception Consolidated : " + cex.StackTrace);
                }

                strXMLString += "</PeriodConsolidated>";
                strXMLString += "</Header>";
                strXMLString += "<StandaloneResult>";

                try
                {
                    // For each entity index i, the j loop finds the first standalone period and
                    // takes the row label from its entity i. The row then gets one PeriodN
                    // attribute per standalone period, numbered among standalone periods only.
                    // Types standalone, consolidated, standalone give Period1 from recDet[0] and
                    // Period2 from recDet[2].
                    for (i = 0; i < ERlen; i++)
                    {
                        bool sflag = false;
                        for (int j = 0; j < Rrlen; j++)
                        {
                            int recnum = 0;
                            if (objFilingDet.recDet[j].record_result_type.ToString().ToLower().Trim().Equals("standalone"))
                            {
                                // The label sits in a single-quoted attribute, so it is escaped;
                                // an apostrophe becomes &apos;.
                                strXMLString = strXMLString + "<Row Label='" + replaceInvalidCharsFromXML(objFilingDet.recDet[j].entyDet[i].entityName) + "' ";
                                for (int c = 0; c < Rrlen; c++)
                                {
                                    if (objFilingDet.recDet[c].record_result_type.ToString().ToLower().Trim().Equals("standalone"))
                                    {
                                        recnum++;
                                        // A NULL value is written as an empty attribute,
                                        // Period2='' for example.
                                        if (!objFilingDet.recDet[c].entyDet[i].isNull)
                                            strXMLString = strXMLString + "Period" + recnum + "='" + objFilingDet.recDet[c].entyDet[i].entityValue + "' ";
                                        else
                                            strXMLString = strXMLString + "Period" + recnum + "=''    ";
                                        sflag = true;
                                    }
                                }
                                // Closes the Row element after all standalone period attributes.
                                strXMLString += "/>";
                                if (sflag)
                                {
                                    // The break leaves the j loop after the first standalone
                                    // period, so each entity yields at most one Row.
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception sfex)
                {
                    Response.Write("Exception Standalone result : " + sfex.StackTrace);
                }
                // End of Standalone result

                strXMLString += "</StandaloneResult>";
                // Consolidated rows use the same scheme, counting only the consolidated periods.
                strXMLString += "<ConsolidatedResult>";

                try
                {
                    // consolidated result
                    for (i = 0; i < ERlen; i++)
                    {
                        bool cflag = false;
                        for (int j = 0; j < Rrlen; j++)
                        {
                            int recnum = 0;
                            if (objFilingDet.recDet[j].record_result_type.ToString().ToLower().Trim().Equals("consolidated"))
                            {
                                strXMLString = strXMLString + "<Row Label='" + replaceInvalidCharsFromXML(objFilingDet.recDet[j].entyDet[i].entityName) + "'  ";
                                for (int c = 0; c < Rrlen; c++)
                                {
                                    if (objFilingDet.recDet[c].record_result_type.ToString().ToLower().Trim().Equals("consolidated"))
                                    {
                                        recnum++;
                                        if (!objFilingDet.recDet[c].entyDet[i].isNull)
                                            strXMLString = strXMLString + "Period" + recnum + "='" + objFilingDet.recDet[c].entyDet[i].entityValue + "'  ";
                                        else
                                            strXMLString = strXMLString + "Period" + recnum + "=''    ";
                                        cflag = true;
                                    }
                                }
                                strXMLString += "/>";
                                if (cflag)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception cfex)
                {
                    Response.Write("Exception   Consolidated result :" + cfex.StackTrace);
                }
                // End of consolidated result

                strXMLString += "</ConsolidatedResult>";
                strXMLString += "<standaloneSegmentResult>";

                try
                {
                    // Segment sections are skipped when there are no segment periods or no segment
                    // entities. A segment period with no values still counts once, through its
                    // placeholder.
                    if (ESlen > 0 && Srlen > 0)
                    {
                        for (i = 0; i < ESlen; i++)
                        {
                            bool ssflag = false;
                            for (int j = 0; j < Srlen; j++)
                            {
                                int recnum = 0;
                                if (objFilingDet.segDet[j].record_result_type.ToString().ToLower().Trim().Equals("standalone"))
                                {
                                    // Same label-and-PeriodN scheme as the result rows, applied to
                                    // the segment periods.
                                    strXMLString = strXMLString + "<Row Label='" + replaceInvalidCharsFromXML(objFilingDet.segDet[j].entyDet[i].entityName.ToString()) + "'  ";
                                    for (int c = 0; c < Srlen; c++)
                                    {
                                        if (objFilingDet.segDet[c].record_result_type.ToString().ToLower().Trim().Equals("standalone"))
                                        {
                                            recnum++;
                                            if (!objFilingDet.segDet[c].entyDet[i].isNull)
                                                strXMLString = strXMLString + "Period" + recnum + "='" + objFilingDet.segDet[c].entyDet[i].entityValue + "'   ";
                                            else
                                                strXMLString = strXMLString + "Period" + recnum + "=''  ";
                                        }
                                        ssflag = true;
                                    }
                                    strXMLString += "/>";
                                    if (ssflag)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ssex)
                {
                    Response.Write(ssex.StackTrace);
                }

                strXMLString += "</standaloneSegmentResult>";
                strXMLString += "<consolidatedSegmentResult>";

                try
                {
                    if (ESlen > 0 && Srlen > 0)
                    {
                        for (i = 0; i < ESlen; i++)
                        {
                            bool csflag = false;
                            for (int j = 0; j < Srlen; j++)
                            {
                                int recnum = 0;
                                if (objFilingDet.segDet[j].record_result_type.ToString().ToLower().Trim().Equals("consolidated"))
                                {
                                    // Consolidated segment rows, built in the same way as the
                                    // standalone segment rows.
                                    strXMLString = strXMLString + "<Row Label='" + replaceInvalidCharsFromXML(objFilingDet.segDet[j].entyDet[i].entityName.ToString()) + "'  ";
                                    for (int c = 0; c < Srlen; c++)
                                    {
                                        if (objFilingDet.segDet[c].record_result_type.ToString().ToLower().Trim().Equals("consolidated"))
                                        {
                                            recnum++;
                                            if (!objFilingDet.segDet[c].entyDet[i].isNull)
                                                strXMLString = strXMLString + "Period" + recnum + "='" + objFilingDet.segDet[c].entyDet[i].entityValue + "'  ";
                                            else
                                                strXMLString = strXMLString + "Period" + recnum + "=''   ";
                                        }
                                        csflag = true;
                                    }
                                    strXMLString += "/>";
                                    if (csflag)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception csex)
                {
                    Response.Write(csex.StackTrace);
                }
                strXMLString += "</consolidatedSegmentResult>";


                // Both note texts go into CDATA sections without escaping.
                strXMLString += "<Notes>";
                strXMLString += "<MainNotes>";
                strXMLString += "<![CDATA[";
                strXMLString += objFilingDet.notes;
                strXMLString += "]]>";
                strXMLString += "</MainNotes>";
                strXMLString += "<SegmentNotes>";
                strXMLString += "<![CDATA[";
                strXMLString += objFilingDet.seg_notes;
                strXMLString += "]]>";
                strXMLString += "</SegmentNotes>";
                strXMLString += "</Notes>";
                strXMLString += "</Results>";


                // Hands the finished string to createXMLFile, which also chooses the file name.
                createXMLFile(strXMLString);
            }
        }

        /// <summary>
        /// Names the file from the scrip id and dtFileDate and writes the string into c:\XMLFiles.
        /// Ids below 500000 give "TRst_" plus the id with 400000 added; other ids give "Rst_" plus
        /// the id. Id 1234 gives TRst_401234_ followed by the ten timestamp digits and .xml.
        /// </summary>
        public void createXMLFile(string xmlString)
        {
            System.IO.StreamWriter outfile;
            if (lngScripId < 500000)
            {
                boolIsLiveServer = false;
                strFileName = "TRst_" + (lngScripId + 400000) + "_" + dtFileDate + ".xml";

            }
            else
            {
                strFileName = "Rst_" + lngScripId + "_" + dtFileDate + ".xml";
                boolIsLiveServer = true;
            }

            try
            {
                // A StreamWriter opened on a path overwrites any existing file with that name.
                outfile = new System.IO.StreamWriter(@"c:\XMLFiles\" + strFileName);
                outfile.WriteLine(xmlString);
                outfile.Close();
                Message.MessageBox.Show("Result Approved. File Created Successfully");

            }
            catch (Exception exp2)
            {
                // On failure the exception text is shown, but strFileName is already set, so
                // cmdApprove_Click still moves and records a file under that name.
                Message.MessageBox.Show(exp2.ToString());
            }

        }
        /// <summary>
        /// Trims the text and escapes the five XML special characters. "&amp;" is replaced first so
        /// the ampersands of the entities added afterwards are not escaped again: A&amp;B's becomes
        /// A&amp;amp;B&amp;apos;s.
        /// </summary>
        private string replaceInvalidCharsFromXML(string strXMLTag)
        {
            string strReplacedString = strXMLTag.Trim();

            strReplacedString = strReplacedString.Replace("&", "&amp;");
            strReplacedString = strReplacedString.Replace("\"", "&quot;");
            strReplacedString = strReplacedString.Replace("'", "&apos;");
            strReplacedString = strReplacedString.Replace("<", "&lt;");
            strReplacedString = strReplacedString.Replace(">", "&gt;");

            return strReplacedString;

        }//end of replaceInvalidCharsFromXML

        /// <summary>
        /// Mails the address held in the EMAILID session value, saying the result was approved or
        /// rejected according to strType and naming strcompName. Both are static fields, so they
        /// hold whatever value the most recent request in the application set.
        /// </summary>
        public void SendMailAdmin()
        {


            string to = Session["EMAILID"].ToString();
            // strType is inserted as is, so the subject reads "approved." or "rejected." only
            // after a button handler has run.
            string subject = "Corp Admin - Your Result has been " + strType + ".";
            string body = "";
            body += "Dear Admin ,<br>";
            body = body + "Following Result  has been " + strType + "  for display on Company site.<br>";
            body += "The details are as follows.<br><br>";
            body = body + "Company Name : " + strcompName + "<br>";
            body += "Date : " + System.DateTime.Now + "<br><br>";
            body += " Regards<br>";
            body += " Admin<br>";

            int r;

            r = SendMail(to, subject, body);
        }

        /// <summary>
        /// Sends one HTML mail through the server named in the SMTPSERVER app setting. Returns 1
        /// when Send completes and 0 when anything throws; the exception itself is not reported.
        /// </summary>
        public int SendMail(string to, string subject, string body)
        {
            try
            {
                System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["SMTPSERVER"];
                System.Web.Mail.MailMessage msgMail = new System.Web.Mail.MailMessage();
                msgMail.From = "feedback@corpfiling.example";
                msgMail.To = to;
                msgMail.Subject = subject;
                msgMail.Body = body;
                msgMail.Priority = System.Web.Mail.MailPriority.High;
                msgMail.BodyFormat = System.Web.Mail.MailFormat.Html;
                System.Web.Mail.SmtpMail.Send(msgMail);
                return 1;

            }
            catch
            {
                return 0;
            }
        }
    }
}
