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
