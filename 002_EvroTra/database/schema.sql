-- The site's database (T-SQL): tables, views and stored procedures. The SQL Server stand-in
-- (stubs/SqlServer) builds its database from this file and demo-data.sql at start.

CREATE TABLE ZALVITRO_COMPANY_MASTER (
  SCRIP_ID numeric(18,0) NOT NULL PRIMARY KEY,
  ZALVITRO_SCRIP_CODE varchar(20),
  NSE_SYMBOL varchar(20),
  SCRIP_NAME varchar(200),
  ISIN_NO varchar(20)
)
GO
CREATE TABLE ZALVITRO_USER_MASTER (
  USER_ID numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
  SCRIP_ID numeric(18,0),
  LOGIN_ID varchar(100),
  PASSWORD_1 varchar(100),
  NAME varchar(100),
  EMAIL_ID varchar(100),
  DESIGNATION varchar(100),
  ROLE_ID int,
  USERTYPE int,
  IS_ACTIVE bit,
  ISLOCKED_1 bit,
  ISLOCKED_2 bit,
  WRONG_PASSWORD_ATTEMPTS_1 int
)
GO
CREATE TABLE zalvitro_admin_login_master (
  ADMIN_ID numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
  LOGIN_ID varchar(100),
  NAME varchar(100),
  EMAIL_ID varchar(100),
  ROLE_ID int
)
GO
CREATE TABLE ADD_CERTIFILE (
  USER_ID numeric(18,0),
  CERTIFILENAME varchar(500),
  USER_TYPE int,
  CERT_TYPE int
)
GO
CREATE TABLE ZALVITRO_ADMIN_AUDIT_LOGS (
  ADMIN_ID varchar(50),
  ACTIVITY_ID numeric(18,0),
  ACTIVITY_DATE datetime,
  IP_ADDRESS varchar(50)
)
GO
-- Third wrong password: locks the user's account.
CREATE PROCEDURE updateSp_attstatu_BSEUSERLOGMST
  @LOGIN_ID varchar(100),
  @WRONG_PASSWORD_ATTEMPTS_1 int,
  @SCRIPID numeric(18,0),
  @ISLOCKED_1 bit
AS
  UPDATE ZALVITRO_USER_MASTER
     SET WRONG_PASSWORD_ATTEMPTS_1 = @WRONG_PASSWORD_ATTEMPTS_1, ISLOCKED_1 = @ISLOCKED_1
   WHERE LOGIN_ID = @LOGIN_ID AND SCRIP_ID = @SCRIPID;
GO
-- The filing kinds a user may work on (domain roles), and each user's grants of them.
CREATE TABLE zalvitro_admin_role_master (
  ROLE_ID numeric(18,0) NOT NULL PRIMARY KEY,
  ROLE varchar(100)
)
GO
CREATE TABLE ZALVITRO_USER_ROLE_DESCRIPTION (
  USER_ID numeric(18,0),
  Functional_Role_ID numeric(18,0),
  Domain_Role_ID numeric(18,0),
  IsActive bit
)
GO
CREATE VIEW ZALVITRO_User_Master_FunctionalRoleId_View AS
  SELECT USER_ID, LOGIN_ID, NAME, EMAIL_ID, ROLE_ID AS Functional_Role_ID, USERTYPE, SCRIP_ID,
         IS_ACTIVE, ISLOCKED_1, ISLOCKED_2
    FROM ZALVITRO_USER_MASTER
GO
-- Each company's result quarter settings, by scrip id or symbol.
CREATE TABLE result_quater_master (
  rst_scrip_id numeric(18,0),
  rst_quater_symbol varchar(20)
)
GO
-- Company factsheets: a filing, its item values and its directors.
CREATE TABLE ZALVITRO_COMPANY_FACTSHEET_test (
  FILING_ID numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
  SCRIP_ID numeric(18,0),
  USER_ID numeric(18,0),
  FILING_DATE datetime,
  IS_VERIFIED bit DEFAULT 0,
  IS_REJECTED bit DEFAULT 0,
  VERIFIED_BY numeric(18,0),
  XML_FILE_NAME varchar(200)
)
GO
-- The factsheet reject reads the filings under this name.
CREATE VIEW zalvitro_company_factsheet AS
  SELECT FILING_ID, SCRIP_ID FROM ZALVITRO_COMPANY_FACTSHEET_test
GO
CREATE TABLE ZALVITRO_CF_ITEMS_MASTER (
  ITEM_ID numeric(18,0) NOT NULL PRIMARY KEY,
  ITEM_NAME varchar(100),
  ITEM_DESCRIPTION varchar(200),
  ISMANDATORY bit,
  ISEDITABLE bit,
  ISHEADING bit,
  DORDER numeric(18,0),
  ITEMUNDER numeric(18,0),
  NUMBEROFITEMS numeric(18,0),
  ISDIRECTOR bit,
  IS_ACTIVE bit
)
GO
CREATE TABLE ZALVITRO_CF_ITEM_VALUES (
  FILING_ID numeric(18,0),
  ITEM_ID numeric(18,0),
  ITEM_VALUE varchar(500)
)
GO
CREATE TABLE zalvitro_director_masters (
  DIRECTOR_ID numeric(18,0) NOT NULL PRIMARY KEY,
  NAME varchar(100),
  DIN varchar(20),
  DIRECTOR_EMAIL varchar(100),
  ISACTIVE bit
)
GO
CREATE TABLE zalvitro_company_director (
  SCRIP_ID numeric(18,0),
  FILING_ID numeric(18,0),
  DIRECTOR_ID numeric(18,0),
  CATEGORY varchar(100)
)
GO
-- Financial results: a filing, its result and segment records, and each company's values in
-- zalvitro_<scrip id> and zalvitro_<scrip id>_segment.
CREATE TABLE ZALVITRO_FILING_MASTER (
  FILING_ID numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
  USER_ID numeric(18,0),
  SCRIP_ID numeric(18,0),
  REGROUP bit,
  DATE_OF_FILING varchar(30),
  FILING_FOR varchar(100),
  PLACE_OF_FILING varchar(100),
  DESIGNATION varchar(100),
  VERIFIED bit DEFAULT 0,
  REJECTED bit DEFAULT 0,
  VERIFIED_BY numeric(18,0),
  ZALVITRO_COMMENTS varchar(500),
  XML_FILE_NAME varchar(200)
)
GO
CREATE TABLE ZALVITRO_REFILING_MASTER (
  FILING_ID numeric(18,0),
  IS_REFILE bit
)
GO
CREATE TABLE zalvitro_notes (
  FILING_ID numeric(18,0),
  NOTES_1 varchar(4000),
  NOTES_2 varchar(4000),
  NOTES_3 varchar(4000),
  NOTES_4 varchar(4000),
  NOTES_5 varchar(4000)
)
GO
CREATE TABLE zalvitro_segment_notes (
  FILING_ID numeric(18,0),
  NOTES_1 varchar(4000),
  NOTES_2 varchar(4000),
  NOTES_3 varchar(4000),
  NOTES_4 varchar(4000),
  NOTES_5 varchar(4000)
)
GO
CREATE TABLE zalvitro_filing_record_master (
  FILING_ID numeric(18,0),
  RECORD_ID numeric(18,0)
)
GO
CREATE TABLE zalvitro_record_master (
  RECORD_ID numeric(18,0) NOT NULL PRIMARY KEY,
  RESULT_TYPE_ID numeric(18,0),
  PERIOD numeric(18,0),
  DATE_FROM datetime,
  DATE_TO datetime,
  CURRENCY_ID numeric(18,0),
  UNITS_ID numeric(18,0),
  RESULT_STAT_ID numeric(18,0),
  COMMENTS varchar(500),
  RECORD_RANK numeric(18,0)
)
GO
CREATE TABLE ZALVITRO_FILING_REC_SEG_MASTER (
  FILING_ID numeric(18,0),
  RECORD_SEG_ID numeric(18,0)
)
GO
CREATE TABLE zalvitro_segment_rec_master (
  RECORD_SEG_ID numeric(18,0) NOT NULL PRIMARY KEY,
  RESULT_TYPE_SEG_ID numeric(18,0),
  PERIOD_SEG numeric(18,0),
  DATE_FROM_SEG datetime,
  DATE_TO_SEG datetime,
  CURRENCY_ID_SEG numeric(18,0),
  UNITS_ID_SEG numeric(18,0),
  RESULT_STAT_ID_SEG numeric(18,0),
  COMMENTS_SEG varchar(500),
  RECORD_SEG_RANK numeric(18,0)
)
GO
CREATE TABLE ZALVITRO_RESULT_TYPE_MASTER (
  RESULT_TYPE_ID numeric(18,0) NOT NULL PRIMARY KEY,
  RESULT_TYPE_DESC varchar(50)
)
GO
CREATE TABLE ZALVITRO_RESULT_STAT_MASTER (
  RESULT_STAT_ID numeric(18,0) NOT NULL PRIMARY KEY,
  RESULT_STAT_DESC varchar(50)
)
GO
CREATE TABLE ZALVITRO_UNITS_MASTER (
  UNITS_ID numeric(18,0) NOT NULL PRIMARY KEY,
  UNITS_DESC varchar(50)
)
GO
CREATE TABLE ZALVITRO_CURRENCY_MASTER (
  CURRENCY_ID numeric(18,0) NOT NULL PRIMARY KEY,
  CURRENCY_DESC varchar(50)
)
GO
CREATE TABLE zalvitro_entity_master (
  ENTITY_ID numeric(18,0) NOT NULL PRIMARY KEY,
  ENTITY_NAME varchar(200),
  ENTITY_RANK numeric(18,0),
  COMMENTS varchar(200),
  XBRL_TAG varchar(100)
)
GO
CREATE TABLE zalvitro_segment_master (
  SEGMENT_ENTITY_ID numeric(18,0) NOT NULL PRIMARY KEY,
  SEGMENT_ENTITY_DESC varchar(200),
  COMMENTS varchar(200),
  SEGMENT_ENTITY_RANK numeric(18,0)
)
GO
CREATE TABLE zalvitro_500001 (
  RECORD_ID numeric(18,0),
  ENTITY_ID numeric(18,0),
  ENTITY_VALUE float,
  COMMENTS varchar(200)
)
GO
CREATE TABLE zalvitro_500001_segment (
  RECORD_SEG_ID numeric(18,0),
  SEGMENT_ENTITY_ID numeric(18,0),
  SEGMENT_ENTITY_VALUE float,
  COMMENTS varchar(200)
)
GO
CREATE TABLE ZALVITRO_QTR_CODES (
  QtrCode float,
  Date_bgn varchar(20),
  Date_end varchar(20)
)
GO
-- The approve list: each kind of filing of a company that awaits its checker.
CREATE PROCEDURE ApproveList_ShowCompanyFiling_Corp_sp @SCRIP_ID int AS
  SELECT FILING_ID, DATE_OF_FILING, FILING_FOR, PLACE_OF_FILING
    FROM ZALVITRO_FILING_MASTER
   WHERE SCRIP_ID = @SCRIP_ID AND ISNULL(VERIFIED, 0) = 0 AND ISNULL(REJECTED, 0) = 0
   ORDER BY FILING_ID;
GO
CREATE PROCEDURE ViewCompanyFactsheetApproveList_Corp_sp @SCRIP_ID int AS
  SELECT FILING_ID, CONVERT(varchar, FILING_DATE, 106) AS FILING_DATE
    FROM ZALVITRO_COMPANY_FACTSHEET_test
   WHERE SCRIP_ID = @SCRIP_ID AND ISNULL(IS_VERIFIED, 0) = 0 AND ISNULL(IS_REJECTED, 0) = 0
   ORDER BY FILING_ID;
GO
-- The other filing kinds' masters (their details are further below).
CREATE TABLE ZALVITRO_QTRLY_COMPLIANCE_MASTER (
  COMPLIANCE_ID numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
  USER_ID numeric(18,0),
  SCRIP_ID numeric(18,0),
  QUARTER_FILING_FOR datetime,
  FILING_DATE datetime,
  IS_VERIFIED bit DEFAULT 0,
  IS_REJECTED bit DEFAULT 0,
  VERIFIED_BY numeric(18,0),
  ZALVITRO_COMMENTS varchar(500),
  XML_FILE_NAME varchar(200)
)
GO
CREATE TABLE ZALVITRO_CORP_ANNOUNCEMENTS (
  Announcement_ID numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
  USER_ID numeric(18,0),
  Announcement_Type_ID numeric(18,0),
  Date_Of_Announcements datetime,
  Date_Of_Meeting datetime,
  Board_Meeting_Type_ID numeric(18,0),
  Is_Verified bit DEFAULT 0,
  Is_Rejected bit DEFAULT 0,
  VERIFIED_BY numeric(18,0),
  ZALVITRO_COMMENTS varchar(500),
  XML_FILE_NAME varchar(200)
)
GO
CREATE TABLE ZALVITRO_SHAREHOLDING_MASTER (
  FILLING_ID numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
  USER_ID numeric(18,0),
  SCRIP_ID numeric(18,0),
  Quarter_Ended datetime,
  FILING_DATE datetime,
  IsVerified bit DEFAULT 0,
  IsRejected bit DEFAULT 0,
  VERIFIED_BY numeric(18,0),
  ZALVITRO_COMMENTS varchar(500),
  XML_FILE_NAME varchar(200)
)
GO
CREATE TABLE ITF_FILING_MASTER (
  FILING_ID numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
  USER_ID numeric(18,0),
  SCRIP_ID numeric(18,0),
  FORM_ID numeric(18,0),
  Uploaded_Date datetime,
  IsVerified bit DEFAULT 0,
  IsRejected bit DEFAULT 0,
  VERIFIED_BY numeric(18,0),
  XML_FILE_NAME varchar(200)
)
GO
CREATE TABLE ZALVITRO_SAST_MASTER (
  FILING_ID numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
  USER_ID numeric(18,0),
  SCRIP_ID numeric(18,0),
  ACQUIRER_NAME varchar(200),
  FILING_DATE datetime,
  IS_VERIFIED bit DEFAULT 0,
  IS_REJECTED bit DEFAULT 0,
  VERIFIED_BY numeric(18,0)
)
GO
CREATE TABLE ZALVITRO_ANNOUNCEMENT_TYPE_MASTER (
  Announcement_Type_ID numeric(18,0) NOT NULL PRIMARY KEY,
  Description varchar(100)
)
GO
CREATE PROCEDURE ViewComplianceReportApproveList_Corp_sp @SCRIP_ID int AS
  SELECT COMPLIANCE_ID, CONVERT(varchar, QUARTER_FILING_FOR, 106) AS QUARTER_FILING_FOR, CONVERT(varchar, FILING_DATE, 106) AS FILING_DATE
    FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER
   WHERE SCRIP_ID = @SCRIP_ID AND ISNULL(IS_VERIFIED, 0) = 0 AND ISNULL(IS_REJECTED, 0) = 0
   ORDER BY COMPLIANCE_ID;
GO
CREATE PROCEDURE ViewAnnouncementApproveList_Corp_sp @SCRIP_ID int AS
  SELECT a.Announcement_ID, t.Description, CONVERT(varchar, a.Date_Of_Announcements, 106) AS Date_Of_Announcements,
         c.SCRIP_NAME, c.SCRIP_ID
    FROM ZALVITRO_CORP_ANNOUNCEMENTS a, ZALVITRO_ANNOUNCEMENT_TYPE_MASTER t, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
   WHERE a.Announcement_Type_ID = t.Announcement_Type_ID AND a.USER_ID = u.USER_ID AND u.SCRIP_ID = c.SCRIP_ID
     AND u.SCRIP_ID = @SCRIP_ID AND ISNULL(a.Is_Verified, 0) = 0 AND ISNULL(a.Is_Rejected, 0) = 0
   ORDER BY a.Announcement_ID;
GO
CREATE PROCEDURE ViewShareholdingPatternApproveList_Corp_sp @SCRIP_ID int AS
  SELECT FILLING_ID, CONVERT(varchar, Quarter_Ended, 106) AS Quarter_Ended, CONVERT(varchar, FILING_DATE, 106) AS FILING_DATE
    FROM ZALVITRO_SHAREHOLDING_MASTER
   WHERE SCRIP_ID = @SCRIP_ID AND ISNULL(IsVerified, 0) = 0 AND ISNULL(IsRejected, 0) = 0
   ORDER BY FILLING_ID;
GO
CREATE PROCEDURE ViewSastApproveList_Corp_sp @SCRIP_ID int AS
  SELECT FILING_ID, ACQUIRER_NAME, CONVERT(varchar, FILING_DATE, 106) AS FILING_DATE
    FROM ZALVITRO_SAST_MASTER
   WHERE SCRIP_ID = @SCRIP_ID AND ISNULL(IS_VERIFIED, 0) = 0 AND ISNULL(IS_REJECTED, 0) = 0
   ORDER BY FILING_ID;
GO
CREATE PROCEDURE ViewInsiderTradingApproveList_Corp_sp @SCRIP_ID int AS
  SELECT FILING_ID, FORM_ID, CONVERT(varchar, Uploaded_Date, 106) AS Uploaded_Date
    FROM ITF_FILING_MASTER
   WHERE SCRIP_ID = @SCRIP_ID AND ISNULL(IsVerified, 0) = 0 AND ISNULL(IsRejected, 0) = 0
   ORDER BY FILING_ID;
GO
-- Corporate announcements' masters and each company's agenda items (ZALVITRO_<scrip id>_CA).
CREATE TABLE ZALVITRO_BOARDMEETING_MASTER (
  Board_Meeting_Type_ID numeric(18,0) NOT NULL PRIMARY KEY,
  Description varchar(100)
)
GO
CREATE TABLE ZALVITRO_AGENDA_MASTER (
  Agenda_ID numeric(18,0) NOT NULL PRIMARY KEY,
  Description varchar(200)
)
GO
CREATE TABLE ZALVITRO_500001_CA (
  Announcement_ID numeric(18,0),
  Agenda_ID numeric(18,0),
  Agenda_Rank numeric(18,0),
  Agenda_Headline varchar(500),
  Agenda_Description varchar(4000)
)
GO
-- Quarterly compliance reports: the items, and each company's answers (ZALVITRO_<scrip id>_QTRLY_COMPL).
CREATE TABLE ZALVITRO_QTRLY_COMPL_ITEMS_MASTER (
  ITEM_ID numeric(18,0) NOT NULL PRIMARY KEY,
  DESCRIPTION varchar(500),
  IS_HEADING bit,
  MANDATORY bit,
  CLAUSE varchar(50),
  IS_ACTIVE bit,
  XBRL_TAG varchar(100)
)
GO
CREATE TABLE ZALVITRO_500001_QTRLY_COMPL (
  COMPL_ID numeric(18,0),
  ITEM_ID numeric(18,0),
  COMPL_YES_NO bit,
  REMARKS varchar(500)
)
GO
-- Insider trading forms: each form's records, and each form's filed values (ITF_<form id>_value).
CREATE TABLE ITF_FORM_MASTER (
  Form_ID numeric(18,0) NOT NULL PRIMARY KEY,
  Form_Name varchar(50),
  Form_Headline varchar(200),
  Form_Regulations varchar(200),
  SEBI_Act varchar(200)
)
GO
CREATE TABLE ITF_RECORD_MASTER (
  Record_ID numeric(18,0) NOT NULL PRIMARY KEY,
  Record_Name varchar(100),
  Record_Rank numeric(18,0),
  Record_Description varchar(200),
  IsActive bit
)
GO
CREATE TABLE ITF_RECORD_FORM_MASTER (
  Form_ID numeric(18,0),
  Record_ID numeric(18,0)
)
GO
CREATE TABLE ITF_1_value (
  Filing_ID numeric(18,0),
  Record_ID numeric(18,0),
  Value varchar(200),
  Entity_ID numeric(18,0)
)
GO
-- Shareholding patterns: headlines, main categories and records, each company's categories
-- (sh_<scrip id>_category) and values (zalvitro_<scrip id>_sh).
CREATE TABLE sh_headline_master (
  headline_id numeric(18,0) NOT NULL PRIMARY KEY,
  name varchar(300),
  headline_type varchar(5),
  isactive bit,
  date_added datetime,
  headline_rank numeric(18,0),
  headline_code varchar(20)
)
GO
CREATE TABLE sh_main_category_master (
  category_id numeric(18,0) NOT NULL PRIMARY KEY,
  headline_id numeric(18,0),
  code varchar(20),
  rank numeric(18,0),
  category_under numeric(18,0),
  category_name varchar(300),
  ismandatory bit,
  isheading bit,
  comments varchar(200)
)
GO
CREATE TABLE sh_record_master (
  record_id numeric(18,0) NOT NULL PRIMARY KEY,
  record_name varchar(300),
  record_count numeric(18,0),
  record_under numeric(18,0),
  date_added datetime,
  comments varchar(200),
  isserialno bit,
  iscategoryrecord bit,
  record_rank numeric(18,0),
  isstring bit
)
GO
CREATE TABLE sh_headline_record_master (
  headline_id numeric(18,0),
  record_id numeric(18,0),
  record_rank numeric(18,0)
)
GO
CREATE TABLE sh_500001_category (
  category_id varchar(50),
  filing_id numeric(18,0),
  headline_id numeric(18,0),
  name varchar(300),
  maincategoryid varchar(50),
  ismain bit,
  rank numeric(18,0)
)
GO
CREATE TABLE zalvitro_500001_sh (
  filing_id numeric(18,0),
  headline_id numeric(18,0),
  record_id numeric(18,0),
  category_id varchar(50),
  record_value varchar(300),
  Record_Rank numeric(18,0)
)
GO
-- View filings: each kind filed by a company between two dates, and each kind verified by a checker.
CREATE PROCEDURE CorpView_FILING_BETWEEN_TWO_DATE_SPS @FRMDATE datetime, @TODATE datetime, @SCRIP_ID decimal(18,0) AS
  SELECT FILING_ID, CONVERT(varchar, DATE_OF_FILING, 106) AS FILED_ON, FILING_FOR AS DETAILS, CASE WHEN VERIFIED = 1 THEN 'Verified' WHEN REJECTED = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_FILING_MASTER
   WHERE SCRIP_ID = @SCRIP_ID AND DATE_OF_FILING BETWEEN @FRMDATE AND @TODATE
   ORDER BY FILING_ID;
GO
CREATE PROCEDURE SP_Filing_VERIFIED_BY_SPS @VERIFIEDBY decimal(18,0) AS
  SELECT FILING_ID, CONVERT(varchar, DATE_OF_FILING, 106) AS FILED_ON, FILING_FOR AS DETAILS, CASE WHEN VERIFIED = 1 THEN 'Verified' WHEN REJECTED = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_FILING_MASTER
   WHERE VERIFIED_BY = @VERIFIEDBY AND VERIFIED = 1
   ORDER BY FILING_ID;
GO
CREATE PROCEDURE CorpView_ANNOUNCE_BETWEEN_TWO_DATE_SPS @FRMDATE datetime, @TODATE datetime, @SCRIP_ID decimal(18,0) AS
  SELECT a.Announcement_ID, CONVERT(varchar, a.Date_Of_Announcements, 106) AS FILED_ON, t.Description, CASE WHEN a.Is_Verified = 1 THEN 'Verified' WHEN a.Is_Rejected = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_CORP_ANNOUNCEMENTS a, ZALVITRO_ANNOUNCEMENT_TYPE_MASTER t, ZALVITRO_USER_MASTER u
   WHERE a.Announcement_Type_ID = t.Announcement_Type_ID AND a.USER_ID = u.USER_ID AND u.SCRIP_ID = @SCRIP_ID AND a.Date_Of_Announcements BETWEEN @FRMDATE AND @TODATE
   ORDER BY a.Announcement_ID;
GO
CREATE PROCEDURE SP_ANNOUNCEMENT_VERIFIED_BY_SPS @VERIFIEDBY decimal(18,0) AS
  SELECT a.Announcement_ID, CONVERT(varchar, a.Date_Of_Announcements, 106) AS FILED_ON, t.Description, CASE WHEN a.Is_Verified = 1 THEN 'Verified' WHEN a.Is_Rejected = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_CORP_ANNOUNCEMENTS a, ZALVITRO_ANNOUNCEMENT_TYPE_MASTER t
   WHERE a.Announcement_Type_ID = t.Announcement_Type_ID AND a.VERIFIED_BY = @VERIFIEDBY AND a.Is_Verified = 1
   ORDER BY a.Announcement_ID;
GO
CREATE PROCEDURE CorpView_FACTSHEET_BETWEEN_TWO_DATE_SPS @FRMDATE datetime, @TODATE datetime, @SCRIP_ID decimal(18,0) AS
  SELECT FILING_ID, CONVERT(varchar, FILING_DATE, 106) AS FILED_ON, CASE WHEN IS_VERIFIED = 1 THEN 'Verified' WHEN IS_REJECTED = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_COMPANY_FACTSHEET_test
   WHERE SCRIP_ID = @SCRIP_ID AND FILING_DATE BETWEEN @FRMDATE AND @TODATE
   ORDER BY FILING_ID;
GO
CREATE PROCEDURE SP_Factsheet_VERIFIED_BY_SPS @VERIFIEDBY decimal(18,0) AS
  SELECT FILING_ID, CONVERT(varchar, FILING_DATE, 106) AS FILED_ON, CASE WHEN IS_VERIFIED = 1 THEN 'Verified' WHEN IS_REJECTED = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_COMPANY_FACTSHEET_test
   WHERE VERIFIED_BY = @VERIFIEDBY AND IS_VERIFIED = 1
   ORDER BY FILING_ID;
GO
CREATE PROCEDURE CorpView_COMPLIANCE_BETWEEN_TWO_DATE_SPS @FRMDATE datetime, @TODATE datetime, @SCRIP_ID decimal(18,0) AS
  SELECT COMPLIANCE_ID, CONVERT(varchar, FILING_DATE, 106) AS FILED_ON, CONVERT(varchar, QUARTER_FILING_FOR, 106) AS QUARTER_ENDED, CASE WHEN IS_VERIFIED = 1 THEN 'Verified' WHEN IS_REJECTED = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER
   WHERE SCRIP_ID = @SCRIP_ID AND FILING_DATE BETWEEN @FRMDATE AND @TODATE
   ORDER BY COMPLIANCE_ID;
GO
CREATE PROCEDURE SP_Compliance_VERIFIED_BY_SPS @VERIFIEDBY decimal(18,0) AS
  SELECT COMPLIANCE_ID, CONVERT(varchar, FILING_DATE, 106) AS FILED_ON, CONVERT(varchar, QUARTER_FILING_FOR, 106) AS QUARTER_ENDED, CASE WHEN IS_VERIFIED = 1 THEN 'Verified' WHEN IS_REJECTED = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER
   WHERE VERIFIED_BY = @VERIFIEDBY AND IS_VERIFIED = 1
   ORDER BY COMPLIANCE_ID;
GO
CREATE PROCEDURE CorpView_SHAREHOLDING_BETWEEN_TWO_DATE_SPS @FRMDATE datetime, @TODATE datetime, @SCRIP_ID decimal(18,0) AS
  SELECT FILLING_ID, CONVERT(varchar, FILING_DATE, 106) AS FILED_ON, CONVERT(varchar, Quarter_Ended, 106) AS QUARTER_ENDED, CASE WHEN IsVerified = 1 THEN 'Verified' WHEN IsRejected = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_SHAREHOLDING_MASTER
   WHERE SCRIP_ID = @SCRIP_ID AND FILING_DATE BETWEEN @FRMDATE AND @TODATE
   ORDER BY FILLING_ID;
GO
CREATE PROCEDURE SP_Shareholding_VERIFIED_BY_SPS @VERIFIEDBY decimal(18,0) AS
  SELECT FILLING_ID, CONVERT(varchar, FILING_DATE, 106) AS FILED_ON, CONVERT(varchar, Quarter_Ended, 106) AS QUARTER_ENDED, CASE WHEN IsVerified = 1 THEN 'Verified' WHEN IsRejected = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_SHAREHOLDING_MASTER
   WHERE VERIFIED_BY = @VERIFIEDBY AND IsVerified = 1
   ORDER BY FILLING_ID;
GO
CREATE PROCEDURE CorpView_SAST_BETWEEN_TWO_DATE_SPS @FRMDATE datetime, @TODATE datetime, @SCRIP_ID decimal(18,0) AS
  SELECT FILING_ID, CONVERT(varchar, FILING_DATE, 106) AS FILED_ON, ACQUIRER_NAME, CASE WHEN IS_VERIFIED = 1 THEN 'Verified' WHEN IS_REJECTED = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_SAST_MASTER
   WHERE SCRIP_ID = @SCRIP_ID AND FILING_DATE BETWEEN @FRMDATE AND @TODATE
   ORDER BY FILING_ID;
GO
CREATE PROCEDURE SP_SAST_VERIFIED_BY_SPS @VERIFIEDBY decimal(18,0) AS
  SELECT FILING_ID, CONVERT(varchar, FILING_DATE, 106) AS FILED_ON, ACQUIRER_NAME, CASE WHEN IS_VERIFIED = 1 THEN 'Verified' WHEN IS_REJECTED = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ZALVITRO_SAST_MASTER
   WHERE VERIFIED_BY = @VERIFIEDBY AND IS_VERIFIED = 1
   ORDER BY FILING_ID;
GO
CREATE PROCEDURE CorpView_INSIDERTRADING_BETWEEN_TWO_DATE_SPS @FRMDATE datetime, @TODATE datetime, @SCRIP_ID decimal(18,0) AS
  SELECT FILING_ID, CONVERT(varchar, Uploaded_Date, 106) AS FILED_ON, FORM_ID, CASE WHEN IsVerified = 1 THEN 'Verified' WHEN IsRejected = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ITF_FILING_MASTER
   WHERE SCRIP_ID = @SCRIP_ID AND Uploaded_Date BETWEEN @FRMDATE AND @TODATE
   ORDER BY FILING_ID;
GO
CREATE PROCEDURE SP_INSIDER_VERIFIED_BY_SPS @VERIFIEDBY decimal(18,0) AS
  SELECT FILING_ID, CONVERT(varchar, Uploaded_Date, 106) AS FILED_ON, FORM_ID, CASE WHEN IsVerified = 1 THEN 'Verified' WHEN IsRejected = 1 THEN 'Rejected' ELSE 'Pending' END AS STATUS
    FROM ITF_FILING_MASTER
   WHERE VERIFIED_BY = @VERIFIEDBY AND IsVerified = 1
   ORDER BY FILING_ID;
GO
