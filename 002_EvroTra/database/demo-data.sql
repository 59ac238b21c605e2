-- Demo data: the company Demo Industries (code 500001, NSE symbol DEMOIND) with its company
-- admin (demoadmin / Admin@123), a maker (demomaker / Maker@123) and a checker
-- (demochecker / Checker@123). Passwords are stored as the uppercase MD5 hex of the password.

INSERT INTO ZALVITRO_COMPANY_MASTER (SCRIP_ID, ZALVITRO_SCRIP_CODE, NSE_SYMBOL, SCRIP_NAME, ISIN_NO) VALUES
  (500001, '500001', 'DEMOIND', 'Demo Industries Ltd', 'INE000D01010'),
  (500002, '500002', 'ACMECHEM', 'Acme Chemicals Ltd', 'INE000A01011'),
  (500003, '500003', 'ACMESTEEL', 'Acme Steel Ltd', 'INE000A01012'),
  (500004, '500004', 'ACMETEX', 'Acme Textiles Ltd', 'INE000A01013'),
  (500005, '500005', 'ACMEPOW', 'Acme Power Ltd', 'INE000A01014'),
  (500006, '500006', 'ACMEPHAR', 'Acme Pharma Ltd', 'INE000A01015'),
  (500007, '500007', 'ACMEAUTO', 'Acme Auto Ltd', 'INE000A01016'),
  (500008, '500008', 'ACMEFOOD', 'Acme Foods Ltd', 'INE000A01017'),
  (500009, '500009', 'ACMEBANK', 'Acme Bank Ltd', 'INE000A01018'),
  (500010, '500010', 'ACMEINFR', 'Acme Infra Ltd', 'INE000A01019'),
  (500011, '500011', 'ACMESOFT', 'Acme Software Ltd', 'INE000A01020'),
  (500012, '500012', 'ACMEPAPR', 'Acme Paper Ltd', 'INE000A01021');
GO
INSERT INTO ZALVITRO_USER_MASTER (SCRIP_ID, LOGIN_ID, PASSWORD_1, NAME, EMAIL_ID, DESIGNATION, ROLE_ID, USERTYPE, IS_ACTIVE, ISLOCKED_1, WRONG_PASSWORD_ATTEMPTS_1) VALUES
  (500001, 'demoadmin', '0E7517141FB53F21EE439B355B5A1D0A', 'Asha Admin', 'admin@demoind.example', 'Company Secretary', 0, 1, 1, 0, 0),
  (500001, 'demomaker', 'F677AFC92F8C9198A4BE7EFA1F679D67', 'Manoj Maker', 'maker@demoind.example', 'Officer', 1, 2, 1, 0, 0),
  (500001, 'demochecker', 'E2FC41872459336A2516C0B14CE56A62', 'Chitra Checker', 'checker@demoind.example', 'Manager', 2, 2, 1, 0, 0),
  (500001, 'lockeduser', '448DDD517D3ABB70045AEA6929F02367', 'Lalit Locked', 'locked@demoind.example', 'Officer', 1, 2, 1, 1, 3),
  (500001, 'olduser', '448DDD517D3ABB70045AEA6929F02367', 'Omkar Old', 'old@demoind.example', 'Officer', 1, 2, 0, 0, 0),
  (500001, 'lockme', '448DDD517D3ABB70045AEA6929F02367', 'Leena Lockme', 'lockme@demoind.example', 'Officer', 1, 2, 1, 0, 0),
  (500001, 'lockedchecker', '448DDD517D3ABB70045AEA6929F02367', 'Kiran Locked', 'kiran@demoind.example', 'Manager', 2, 2, 1, 1, 3),
  (500001, 'rolemaker', '448DDD517D3ABB70045AEA6929F02367', 'Rohan Roles', 'rohan@demoind.example', 'Officer', 1, 2, 1, 0, 0),
  (500001, 'leavingmaker', '448DDD517D3ABB70045AEA6929F02367', 'Lata Leaving', 'lata@demoind.example', 'Officer', 1, 2, 1, 0, 0),
  (500001, 'trimmedmaker', '448DDD517D3ABB70045AEA6929F02367', 'Tara Trimmed', 'tara@demoind.example', 'Officer', 1, 2, 1, 0, 0);
GO
INSERT INTO zalvitro_admin_login_master (LOGIN_ID, NAME, EMAIL_ID, ROLE_ID) VALUES
  ('filingadmin', 'Filing Admin', 'filingadmin@corpfiling.example', 1),
  ('filingviewer', 'Filing Viewer', 'viewer@corpfiling.example', 2);
GO
-- The company admin's certificate is on file, so the admin logs in to the home page.
INSERT INTO ADD_CERTIFILE (USER_ID, CERTIFILENAME, USER_TYPE, CERT_TYPE) VALUES
  (1, 'demoadmin_500001.cer', 1, 0);
GO
-- Two more companies whose admins have no certificate on file yet (acmeadmin and steeladmin,
-- both Admin@123).
INSERT INTO ZALVITRO_USER_MASTER (SCRIP_ID, LOGIN_ID, PASSWORD_1, NAME, EMAIL_ID, DESIGNATION, ROLE_ID, USERTYPE, IS_ACTIVE, ISLOCKED_1, WRONG_PASSWORD_ATTEMPTS_1) VALUES
  (500002, 'acmeadmin', '0E7517141FB53F21EE439B355B5A1D0A', 'Anil Acme', 'admin@acmechem.example', 'Company Secretary', 0, 1, 1, 0, 0),
  (500003, 'steeladmin', '0E7517141FB53F21EE439B355B5A1D0A', 'Sunil Steel', 'admin@acmesteel.example', 'Company Secretary', 0, 1, 1, 0, 0);
GO
INSERT INTO zalvitro_admin_role_master (ROLE_ID, ROLE) VALUES
  (1, 'Result Filing'), (2, 'Corporate Announcement'), (3, 'Company Fact Sheet'),
  (4, 'Quarterly Compliance Report'), (5, 'Shareholding Pattern'), (6, 'SAST'), (7, 'Insider Trading');
GO
-- demomaker (user 2) and demochecker (user 3) work on every filing kind; rolemaker (user 8) on
-- results and announcements; leavingmaker (user 9) and trimmedmaker (user 10) on results and
-- factsheets.
INSERT INTO ZALVITRO_USER_ROLE_DESCRIPTION (USER_ID, Functional_Role_ID, Domain_Role_ID, IsActive) VALUES
  (2, 1, 1, 1), (2, 1, 2, 1), (2, 1, 3, 1), (2, 1, 4, 1), (2, 1, 5, 1), (2, 1, 6, 1), (2, 1, 7, 1),
  (3, 2, 1, 1), (3, 2, 2, 1), (3, 2, 3, 1), (3, 2, 4, 1), (3, 2, 5, 1), (3, 2, 6, 1), (3, 2, 7, 1),
  (8, 1, 1, 1), (8, 1, 2, 1),
  (9, 1, 1, 1), (9, 1, 3, 1),
  (10, 1, 1, 1), (10, 1, 3, 1);
GO
INSERT INTO result_quater_master (rst_scrip_id, rst_quater_symbol) VALUES (500001, 'DEMOIND');
GO
-- The 84 factsheet items (a value's place in the filing is the factsheet XML's index).
INSERT INTO ZALVITRO_CF_ITEMS_MASTER (ITEM_ID, ITEM_NAME, ITEM_DESCRIPTION, ISMANDATORY, ISEDITABLE, ISHEADING, DORDER, ITEMUNDER, NUMBEROFITEMS, ISDIRECTOR, IS_ACTIVE) VALUES
  (1, 'ITEM1', 'Company Identification Number', 1, 1, 0, 1, 0, 1, 0, 1),
  (2, 'ITEM2', 'Registered Address of the Company', 0, 0, 1, 2, 0, 1, 0, 1),
  (3, 'ITEM3', 'Address Line 1', 1, 1, 0, 3, 2, 1, 0, 1),
  (4, 'ITEM4', 'Address Line 2', 1, 1, 0, 4, 2, 1, 0, 1),
  (5, 'ITEM5', 'Address Line 3', 1, 1, 0, 5, 2, 1, 0, 1),
  (6, 'ITEM6', 'City', 1, 1, 0, 6, 2, 1, 0, 1),
  (7, 'ITEM7', 'State', 1, 1, 0, 7, 2, 1, 0, 1),
  (8, 'ITEM8', 'Pin No', 1, 1, 0, 8, 2, 1, 0, 1),
  (9, 'ITEM9', 'Telephone No 1', 1, 1, 0, 9, 2, 1, 0, 1),
  (10, 'ITEM10', 'Telephone No 2', 1, 1, 0, 10, 2, 1, 0, 1),
  (11, 'ITEM11', 'Telephone No 3', 1, 1, 0, 11, 2, 1, 0, 1),
  (12, 'ITEM12', 'Fax No 1', 1, 1, 0, 12, 2, 1, 0, 1),
  (13, 'ITEM13', 'Fax No 2', 1, 1, 0, 13, 2, 1, 0, 1),
  (14, 'ITEM14', 'Fax No 3', 1, 1, 0, 14, 2, 1, 0, 1),
  (15, 'ITEM15', 'STD Code', 1, 1, 0, 15, 2, 1, 0, 1),
  (16, 'ITEM16', 'Correspondence Address of the Company', 0, 0, 1, 16, 0, 1, 0, 1),
  (17, 'ITEM17', 'Address Line 1', 1, 1, 0, 17, 16, 1, 0, 1),
  (18, 'ITEM18', 'Address Line 2', 1, 1, 0, 18, 16, 1, 0, 1),
  (19, 'ITEM19', 'Address Line 3', 1, 1, 0, 19, 16, 1, 0, 1),
  (20, 'ITEM20', 'City', 1, 1, 0, 20, 16, 1, 0, 1),
  (21, 'ITEM21', 'State', 1, 1, 0, 21, 16, 1, 0, 1),
  (22, 'ITEM22', 'Pin No', 1, 1, 0, 22, 16, 1, 0, 1),
  (23, 'ITEM23', 'Telephone No 1', 1, 1, 0, 23, 16, 1, 0, 1),
  (24, 'ITEM24', 'Telephone No 2', 1, 1, 0, 24, 16, 1, 0, 1),
  (25, 'ITEM25', 'Telephone No 3', 1, 1, 0, 25, 16, 1, 0, 1),
  (26, 'ITEM26', 'Fax No 1', 1, 1, 0, 26, 16, 1, 0, 1),
  (27, 'ITEM27', 'Fax No 2', 1, 1, 0, 27, 16, 1, 0, 1),
  (28, 'ITEM28', 'Fax No 3', 1, 1, 0, 28, 16, 1, 0, 1),
  (29, 'ITEM29', 'STD Code', 1, 1, 0, 29, 16, 1, 0, 1),
  (30, 'ITEM30', 'Details of Chairman', 0, 0, 1, 30, 0, 1, 0, 1),
  (31, 'ITEM31', 'Name (Please mention full name)', 1, 1, 0, 31, 30, 1, 0, 1),
  (32, 'ITEM32', 'Telephone No', 1, 1, 0, 32, 30, 1, 0, 1),
  (33, 'ITEM33', 'Mobile No', 1, 1, 0, 33, 30, 1, 0, 1),
  (34, 'ITEM34', 'Fax No', 1, 1, 0, 34, 30, 1, 0, 1),
  (35, 'ITEM35', 'E-Mail ID', 1, 1, 0, 35, 30, 1, 0, 1),
  (36, 'ITEM36', 'Details of Managing Director', 0, 0, 1, 36, 0, 1, 0, 1),
  (37, 'ITEM37', 'Name (Please mention full name)', 1, 1, 0, 37, 36, 1, 0, 1),
  (38, 'ITEM38', 'Telephone No', 1, 1, 0, 38, 36, 1, 0, 1),
  (39, 'ITEM39', 'Mobile No', 1, 1, 0, 39, 36, 1, 0, 1),
  (40, 'ITEM40', 'Fax No', 1, 1, 0, 40, 36, 1, 0, 1),
  (41, 'ITEM41', 'E-Mail ID', 1, 1, 0, 41, 36, 1, 0, 1),
  (42, 'ITEM42', 'Details of Directors', 0, 0, 1, 42, 0, 1, 1, 1),
  (43, 'ITEM43', 'Name', 1, 1, 0, 43, 42, 1, 1, 1),
  (44, 'ITEM44', 'Category', 1, 1, 0, 44, 42, 1, 1, 1),
  (45, 'ITEM45', 'DIN', 1, 1, 0, 45, 42, 1, 1, 1),
  (46, 'ITEM46', 'Details of Company Secretary', 0, 0, 1, 46, 0, 1, 0, 1),
  (47, 'ITEM47', 'Name (Please mention full name)', 1, 1, 0, 47, 46, 1, 0, 1),
  (48, 'ITEM48', 'Telephone No 1', 1, 1, 0, 48, 46, 1, 0, 1),
  (49, 'ITEM49', 'Telephone No 2', 1, 1, 0, 49, 46, 1, 0, 1),
  (50, 'ITEM50', 'Telephone No 3', 1, 1, 0, 50, 46, 1, 0, 1),
  (51, 'ITEM51', 'Mobile No', 1, 1, 0, 51, 46, 1, 0, 1),
  (52, 'ITEM52', 'Fax No', 1, 1, 0, 52, 46, 1, 0, 1),
  (53, 'ITEM53', 'E-Mail ID', 1, 1, 0, 53, 46, 1, 0, 1),
  (54, 'ITEM54', 'Is also Compliance Officer', 1, 1, 0, 54, 46, 1, 0, 1),
  (55, 'ITEM55', 'Details of Compliance Officer', 0, 0, 1, 55, 0, 1, 0, 1),
  (56, 'ITEM56', 'Name (Please mention full name)', 1, 1, 0, 56, 55, 1, 0, 1),
  (57, 'ITEM57', 'Telephone No 1', 1, 1, 0, 57, 55, 1, 0, 1),
  (58, 'ITEM58', 'Telephone No 2', 1, 1, 0, 58, 55, 1, 0, 1),
  (59, 'ITEM59', 'Telephone No 3', 1, 1, 0, 59, 55, 1, 0, 1),
  (60, 'ITEM60', 'Mobile No', 1, 1, 0, 60, 55, 1, 0, 1),
  (61, 'ITEM61', 'Fax No', 1, 1, 0, 61, 55, 1, 0, 1),
  (62, 'ITEM62', 'E-Mail ID', 1, 1, 0, 62, 55, 1, 0, 1),
  (63, 'ITEM63', 'Registrar and Transfer Agent', 0, 0, 1, 63, 0, 1, 0, 1),
  (64, 'ITEM64', 'Name', 1, 1, 0, 64, 63, 1, 0, 1),
  (65, 'ITEM65', 'Address Line 1', 1, 1, 0, 65, 63, 1, 0, 1),
  (66, 'ITEM66', 'Address Line 2', 1, 1, 0, 66, 63, 1, 0, 1),
  (67, 'ITEM67', 'City', 1, 1, 0, 67, 63, 1, 0, 1),
  (68, 'ITEM68', 'State', 1, 1, 0, 68, 63, 1, 0, 1),
  (69, 'ITEM69', 'Telephone No', 1, 1, 0, 69, 63, 1, 0, 1),
  (70, 'ITEM70', 'Fax No', 1, 1, 0, 70, 63, 1, 0, 1),
  (71, 'ITEM71', 'Common Agency', 0, 0, 1, 71, 0, 1, 0, 1),
  (72, 'ITEM72', 'Common Agency Appointed', 1, 1, 0, 72, 71, 1, 0, 1),
  (73, 'ITEM73', 'Name', 1, 1, 0, 73, 71, 1, 0, 1),
  (74, 'ITEM74', 'Address Line 1', 1, 1, 0, 74, 71, 1, 0, 1),
  (75, 'ITEM75', 'Address Line 2', 1, 1, 0, 75, 71, 1, 0, 1),
  (76, 'ITEM76', 'City', 1, 1, 0, 76, 71, 1, 0, 1),
  (77, 'ITEM77', 'State', 1, 1, 0, 77, 71, 1, 0, 1),
  (78, 'ITEM78', 'Telephone No', 1, 1, 0, 78, 71, 1, 0, 1),
  (79, 'ITEM79', 'Fax No', 1, 1, 0, 79, 71, 1, 0, 1),
  (80, 'ITEM80', 'ISIN No', 1, 1, 0, 80, 71, 1, 0, 1),
  (81, 'ITEM81', 'Accounting Year', 0, 0, 1, 81, 0, 1, 0, 1),
  (82, 'ITEM82', 'Start of Financial Year', 1, 1, 0, 82, 81, 1, 0, 1),
  (83, 'ITEM83', 'End of Financial Year', 1, 1, 0, 83, 81, 1, 0, 1),
  (84, 'ITEM84', 'Designated E-Mail Address (Clause 47C)', 1, 1, 0, 84, 81, 1, 0, 1);
GO
-- Two pending factsheets of the demo company (one to approve, one to reject).
INSERT INTO ZALVITRO_COMPANY_FACTSHEET_test (SCRIP_ID, USER_ID, FILING_DATE, IS_VERIFIED, IS_REJECTED) VALUES
  (500001, 2, '2026-11-02 10:00:00', 0, 0),
  (500001, 2, '2026-11-03 10:00:00', 0, 0);
GO
INSERT INTO ZALVITRO_CF_ITEM_VALUES (FILING_ID, ITEM_ID, ITEM_VALUE) VALUES
  (1, 1, 'U99999MH2000PLC000001'),
  (1, 2, ''),
  (1, 3, '1 Demo House'),
  (1, 4, 'Demo Road'),
  (1, 5, 'Fort'),
  (1, 6, 'Mumbai'),
  (1, 7, 'Maharashtra'),
  (1, 8, '400001'),
  (1, 9, '22000001'),
  (1, 10, '22000002'),
  (1, 11, ''),
  (1, 12, '22000009'),
  (1, 13, ''),
  (1, 14, ''),
  (1, 15, '022'),
  (1, 16, ''),
  (1, 17, '2 Demo Tower'),
  (1, 18, 'Link Road'),
  (1, 19, 'Andheri'),
  (1, 20, 'Mumbai'),
  (1, 21, 'Maharashtra'),
  (1, 22, '400053'),
  (1, 23, '26000001'),
  (1, 24, ''),
  (1, 25, ''),
  (1, 26, '26000009'),
  (1, 27, ''),
  (1, 28, ''),
  (1, 29, '022'),
  (1, 30, ''),
  (1, 31, 'Ravi Chairman'),
  (1, 32, '22000011'),
  (1, 33, '9800000011'),
  (1, 34, '22000019'),
  (1, 35, 'chairman@demoind.example'),
  (1, 36, ''),
  (1, 37, 'Meena Director'),
  (1, 38, '22000021'),
  (1, 39, '9800000021'),
  (1, 40, '22000029'),
  (1, 41, 'md@demoind.example'),
  (1, 42, ''),
  (1, 43, ''),
  (1, 44, ''),
  (1, 45, ''),
  (1, 46, ''),
  (1, 47, 'Asha Admin'),
  (1, 48, '22000031'),
  (1, 49, ''),
  (1, 50, ''),
  (1, 51, '9800000031'),
  (1, 52, '22000039'),
  (1, 53, 'cs@demoind.example'),
  (1, 54, 'True'),
  (1, 55, ''),
  (1, 56, 'Asha Admin'),
  (1, 57, '22000031'),
  (1, 58, ''),
  (1, 59, ''),
  (1, 60, '9800000031'),
  (1, 61, '22000039'),
  (1, 62, 'cs@demoind.example'),
  (1, 63, ''),
  (1, 64, 'Demo Registry Pvt Ltd'),
  (1, 65, '3 Registry Lane'),
  (1, 66, 'Kurla'),
  (1, 67, 'Mumbai'),
  (1, 68, 'Maharashtra'),
  (1, 69, '25000001'),
  (1, 70, '25000009'),
  (1, 71, ''),
  (1, 72, 'True'),
  (1, 73, 'Demo Registry Pvt Ltd'),
  (1, 74, '3 Registry Lane'),
  (1, 75, 'Kurla'),
  (1, 76, 'Mumbai'),
  (1, 77, 'Maharashtra'),
  (1, 78, '25000001'),
  (1, 79, '25000009'),
  (1, 80, 'INE000D01010'),
  (1, 81, ''),
  (1, 82, '01-Apr-2026'),
  (1, 83, '31-Mar-2027'),
  (1, 84, 'investors@demoind.example'),
  (2, 1, 'U99999MH2000PLC000001'),
  (2, 2, ''),
  (2, 3, '1 Demo House'),
  (2, 4, 'Demo Road'),
  (2, 5, 'Fort'),
  (2, 6, 'Mumbai'),
  (2, 7, 'Maharashtra'),
  (2, 8, '400001'),
  (2, 9, '22000001'),
  (2, 10, '22000002'),
  (2, 11, ''),
  (2, 12, '22000009'),
  (2, 13, ''),
  (2, 14, ''),
  (2, 15, '022'),
  (2, 16, ''),
  (2, 17, '2 Demo Tower'),
  (2, 18, 'Link Road'),
  (2, 19, 'Andheri'),
  (2, 20, 'Mumbai'),
  (2, 21, 'Maharashtra'),
  (2, 22, '400053'),
  (2, 23, '26000001'),
  (2, 24, ''),
  (2, 25, ''),
  (2, 26, '26000009'),
  (2, 27, ''),
  (2, 28, ''),
  (2, 29, '022'),
  (2, 30, ''),
  (2, 31, 'Ravi Chairman'),
  (2, 32, '22000011'),
  (2, 33, '9800000011'),
  (2, 34, '22000019'),
  (2, 35, 'chairman@demoind.example'),
  (2, 36, ''),
  (2, 37, 'Meena Director'),
  (2, 38, '22000021'),
  (2, 39, '9800000021'),
  (2, 40, '22000029'),
  (2, 41, 'md@demoind.example'),
  (2, 42, ''),
  (2, 43, ''),
  (2, 44, ''),
  (2, 45, ''),
  (2, 46, ''),
  (2, 47, 'Asha Admin'),
  (2, 48, '22000031'),
  (2, 49, ''),
  (2, 50, ''),
  (2, 51, '9800000031'),
  (2, 52, '22000039'),
  (2, 53, 'cs@demoind.example'),
  (2, 54, 'True'),
  (2, 55, ''),
  (2, 56, 'Asha Admin'),
  (2, 57, '22000031'),
  (2, 58, ''),
  (2, 59, ''),
  (2, 60, '9800000031'),
  (2, 61, '22000039'),
  (2, 62, 'cs@demoind.example'),
  (2, 63, ''),
  (2, 64, 'Demo Registry Pvt Ltd'),
  (2, 65, '3 Registry Lane'),
  (2, 66, 'Kurla'),
  (2, 67, 'Mumbai'),
  (2, 68, 'Maharashtra'),
  (2, 69, '25000001'),
  (2, 70, '25000009'),
  (2, 71, ''),
  (2, 72, 'True'),
  (2, 73, 'Demo Registry Pvt Ltd'),
  (2, 74, '3 Registry Lane'),
  (2, 75, 'Kurla'),
  (2, 76, 'Mumbai'),
  (2, 77, 'Maharashtra'),
  (2, 78, '25000001'),
  (2, 79, '25000009'),
  (2, 80, 'INE000D01010'),
  (2, 81, ''),
  (2, 82, '01-Apr-2026'),
  (2, 83, '31-Mar-2027'),
  (2, 84, 'investors@demoind.example');
GO
INSERT INTO zalvitro_director_masters (DIRECTOR_ID, NAME, DIN, DIRECTOR_EMAIL, ISACTIVE) VALUES
  (1, 'Ravi Chairman', '00000011', 'chairman@demoind.example', 1),
  (2, 'Meena Director', '00000021', 'md@demoind.example', 1),
  (3, 'Vikram Independent', '00000031', 'vikram@demoind.example', 1);
GO
INSERT INTO zalvitro_company_director (SCRIP_ID, FILING_ID, DIRECTOR_ID, CATEGORY) VALUES
  (500001, 1, 1, 'Promoter Non-Executive'), (500001, 1, 2, 'Executive'), (500001, 1, 3, 'Independent'),
  (500001, 2, 1, 'Promoter Non-Executive'), (500001, 2, 2, 'Executive');
GO
-- Financial results: masters, and two pending results filings of the demo company (filing 1
-- with a quarter and a half year, filing 2 with one quarter).
INSERT INTO ZALVITRO_RESULT_TYPE_MASTER (RESULT_TYPE_ID, RESULT_TYPE_DESC) VALUES (1, 'Standalone'), (2, 'Consolidated');
INSERT INTO ZALVITRO_RESULT_STAT_MASTER (RESULT_STAT_ID, RESULT_STAT_DESC) VALUES (1, 'Audited'), (2, 'Unaudited');
INSERT INTO ZALVITRO_UNITS_MASTER (UNITS_ID, UNITS_DESC) VALUES (1, 'Lakhs'), (2, 'Crores');
INSERT INTO ZALVITRO_CURRENCY_MASTER (CURRENCY_ID, CURRENCY_DESC) VALUES (1, 'INR'), (2, 'USD');
INSERT INTO zalvitro_entity_master (ENTITY_ID, ENTITY_NAME, ENTITY_RANK, COMMENTS, XBRL_TAG) VALUES
  (1, 'Net Sales / Income from Operations', 1, '', 'RevenueFromOperations'),
  (2, 'Other Income', 2, '', 'OtherIncome'),
  (3, 'Total Expenditure', 3, '', 'Expenses'),
  (4, 'Net Profit / (Loss)', 4, '', 'ProfitLoss');
INSERT INTO zalvitro_segment_master (SEGMENT_ENTITY_ID, SEGMENT_ENTITY_DESC, COMMENTS, SEGMENT_ENTITY_RANK) VALUES
  (1, 'Chemicals', '', 1), (2, 'Textiles', '', 2);
INSERT INTO ZALVITRO_QTR_CODES (QtrCode, Date_bgn, Date_end) VALUES
  (127.5, '01-Jul-2026', '30-Sep-2026'), (127.25, '01-Apr-2026', '30-Jun-2026');
GO
INSERT INTO ZALVITRO_FILING_MASTER (USER_ID, SCRIP_ID, REGROUP, DATE_OF_FILING, FILING_FOR, PLACE_OF_FILING, DESIGNATION, VERIFIED, REJECTED) VALUES
  (2, 500001, 0, '2026-11-05 10:00:00', 'Quarter ended September 2026', 'Mumbai', 'Company Secretary', 0, 0),
  (2, 500001, 1, '2026-11-06 10:00:00', 'Quarter ended June 2026', 'Mumbai', 'Company Secretary', 0, 0);
GO
INSERT INTO zalvitro_notes (FILING_ID, NOTES_1, NOTES_2) VALUES
  (1, 'The results were reviewed by the audit committee. ', 'Figures are regrouped where needed.'),
  (2, 'Limited review by the auditors.', NULL);
INSERT INTO zalvitro_segment_notes (FILING_ID, NOTES_1) VALUES (1, 'Two reportable segments.'), (2, 'One reportable segment.');
INSERT INTO zalvitro_filing_record_master (FILING_ID, RECORD_ID) VALUES (1, 1), (1, 2), (2, 3);
INSERT INTO zalvitro_record_master (RECORD_ID, RESULT_TYPE_ID, PERIOD, DATE_FROM, DATE_TO, CURRENCY_ID, UNITS_ID, RESULT_STAT_ID, COMMENTS, RECORD_RANK) VALUES
  (1, 1, 3, '2026-07-01 00:00:00', '2026-09-30 00:00:00', 1, 1, 2, 'Quarter', 1),
  (2, 1, 6, '2026-04-01 00:00:00', '2026-09-30 00:00:00', 1, 1, 2, 'Half year & to date', 2),
  (3, 1, 3, '2026-04-01 00:00:00', '2026-06-30 00:00:00', 1, 1, 2, 'Quarter', 1);
INSERT INTO zalvitro_500001 (RECORD_ID, ENTITY_ID, ENTITY_VALUE, COMMENTS) VALUES
  (1, 1, 1250.5, ''), (1, 2, 35.25, ''), (1, 3, 980, ''), (1, 4, 305.75, ''),
  (2, 1, 2400, ''), (2, 2, 60.5, ''), (2, 3, 1900, ''), (2, 4, NULL, 'not yet audited'),
  (3, 1, 1149.5, ''), (3, 2, 25.25, ''), (3, 3, 920, ''), (3, 4, 254.75, '');
INSERT INTO ZALVITRO_FILING_REC_SEG_MASTER (FILING_ID, RECORD_SEG_ID) VALUES (1, 1), (1, 2), (2, 3);
INSERT INTO zalvitro_segment_rec_master (RECORD_SEG_ID, RESULT_TYPE_SEG_ID, PERIOD_SEG, DATE_FROM_SEG, DATE_TO_SEG, CURRENCY_ID_SEG, UNITS_ID_SEG, RESULT_STAT_ID_SEG, COMMENTS_SEG, RECORD_SEG_RANK) VALUES
  (1, 1, 3, '2026-07-01 00:00:00', '2026-09-30 00:00:00', 1, 1, 2, 'Quarter', 1),
  (2, 1, 6, '2026-04-01 00:00:00', '2026-09-30 00:00:00', 1, 1, 2, 'Half year', 2),
  (3, 1, 3, '2026-04-01 00:00:00', '2026-06-30 00:00:00', 1, 1, 2, 'Quarter', 1);
INSERT INTO zalvitro_500001_segment (RECORD_SEG_ID, SEGMENT_ENTITY_ID, SEGMENT_ENTITY_VALUE, COMMENTS) VALUES
  (1, 1, 800.5, ''), (1, 2, 450, ''), (2, 1, 1500, ''), (2, 2, 900, ''), (3, 1, 700, ''), (3, 2, 449.5, '');
GO
-- Six pending SAST filings of the demo company, so that their grid pages.
INSERT INTO ZALVITRO_SAST_MASTER (USER_ID, SCRIP_ID, ACQUIRER_NAME, FILING_DATE, IS_VERIFIED, IS_REJECTED) VALUES
  (2, 500001, 'Alpha Holdings', '2026-10-01 10:00:00', 0, 0), (2, 500001, 'Beta Investments', '2026-10-02 10:00:00', 0, 0),
  (2, 500001, 'Gamma Capital', '2026-10-03 10:00:00', 0, 0), (2, 500001, 'Delta Trust', '2026-10-04 10:00:00', 0, 0),
  (2, 500001, 'Epsilon Fund', '2026-10-05 10:00:00', 0, 0), (2, 500001, 'Zeta Partners', '2026-10-06 10:00:00', 0, 0);
GO
-- A third factsheet and results filing, with the same contents, that stay pending in the list.
-- The factsheet's values are stored in reverse order, one holds an ampersand, and one of its
-- directors has left the board (inactive).
INSERT INTO ZALVITRO_COMPANY_FACTSHEET_test (SCRIP_ID, USER_ID, FILING_DATE, IS_VERIFIED, IS_REJECTED) VALUES
  (500001, 2, '2026-11-04 10:00:00', 0, 0);
INSERT INTO ZALVITRO_CF_ITEM_VALUES (FILING_ID, ITEM_ID, ITEM_VALUE) SELECT 3, ITEM_ID, ITEM_VALUE FROM ZALVITRO_CF_ITEM_VALUES WHERE FILING_ID = 1 ORDER BY ITEM_ID DESC;
UPDATE ZALVITRO_CF_ITEM_VALUES SET ITEM_VALUE = 'Demo Road & Bridge Street' WHERE FILING_ID = 3 AND ITEM_ID = 4;
INSERT INTO zalvitro_director_masters (DIRECTOR_ID, NAME, DIN, DIRECTOR_EMAIL, ISACTIVE) VALUES
  (4, 'Former Director', '00000041', 'former@demoind.example', 0);
INSERT INTO zalvitro_company_director (SCRIP_ID, FILING_ID, DIRECTOR_ID, CATEGORY) SELECT SCRIP_ID, 3, DIRECTOR_ID, CATEGORY FROM zalvitro_company_director WHERE FILING_ID = 1;
INSERT INTO zalvitro_company_director (SCRIP_ID, FILING_ID, DIRECTOR_ID, CATEGORY) VALUES (500001, 3, 4, 'Independent');
INSERT INTO ZALVITRO_FILING_MASTER (USER_ID, SCRIP_ID, REGROUP, DATE_OF_FILING, FILING_FOR, PLACE_OF_FILING, DESIGNATION, VERIFIED, REJECTED) VALUES
  (2, 500001, 0, '2026-11-07 10:00:00', 'Quarter ended June 2026 (revised)', 'Pune', 'Director', 0, 0);
INSERT INTO zalvitro_notes (FILING_ID, NOTES_1) VALUES (3, 'Revised filing.');
INSERT INTO zalvitro_segment_notes (FILING_ID, NOTES_1) VALUES (3, 'One reportable segment.');
-- Its second period (record 4) holds no values yet.
INSERT INTO zalvitro_filing_record_master (FILING_ID, RECORD_ID) VALUES (3, 3), (3, 4);
INSERT INTO zalvitro_record_master (RECORD_ID, RESULT_TYPE_ID, PERIOD, DATE_FROM, DATE_TO, CURRENCY_ID, UNITS_ID, RESULT_STAT_ID, COMMENTS, RECORD_RANK) VALUES
  (4, 1, 6, '2026-01-01 00:00:00', '2026-06-30 00:00:00', 1, 1, 2, 'Half year', 2);
INSERT INTO ZALVITRO_FILING_REC_SEG_MASTER (FILING_ID, RECORD_SEG_ID) VALUES (3, 3);
GO
-- Corporate announcements: a board meeting with agenda items (1), a general announcement (2) and
-- an outcome of a board meeting that stays pending (3), all of the demo company.
INSERT INTO ZALVITRO_ANNOUNCEMENT_TYPE_MASTER (Announcement_Type_ID, Description) VALUES
  (1, 'Corporate Announcement'), (2, 'Board Meeting'), (3, 'Outcome of Board Meeting');
INSERT INTO ZALVITRO_BOARDMEETING_MASTER (Board_Meeting_Type_ID, Description) VALUES
  (1, 'Financial Results'), (2, 'Dividend'), (3, 'Bonus Issue');
INSERT INTO ZALVITRO_AGENDA_MASTER (Agenda_ID, Description) VALUES
  (1, 'Financial Results'), (2, 'Dividend'), (3, 'Change in Directors'), (4, 'General');
GO
INSERT INTO ZALVITRO_CORP_ANNOUNCEMENTS (USER_ID, Announcement_Type_ID, Date_Of_Announcements, Date_Of_Meeting, Board_Meeting_Type_ID, Is_Verified, Is_Rejected) VALUES
  (2, 2, '2026-11-01 10:00:00', '2026-11-12 11:00:00', 1, 0, 0),
  (2, 1, '2026-11-02 10:00:00', NULL, NULL, 0, 0),
  (2, 3, '2026-11-13 10:00:00', '2026-11-12 11:00:00', 2, 0, 0);
GO
INSERT INTO ZALVITRO_500001_CA (Announcement_ID, Agenda_ID, Agenda_Rank, Agenda_Headline, Agenda_Description) VALUES
  (1, 1, 1, 'Results for the quarter ended September 2026', 'To consider and approve the unaudited results.'),
  (1, 2, 2, 'Interim dividend', 'To consider an interim dividend for 2026-27.'),
  (2, 3, 1, 'Appointment of an independent director', 'Vikram Independent joins the board.'),
  (3, 2, 1, 'Interim dividend declared', 'The board declared an interim dividend of 20 percent.');
GO
-- Quarterly compliance reports of the demo company: 1 and 2 pending (to approve, to reject), 3
-- pending. Item 6 was added after they were filed, so none of them answers it.
INSERT INTO ZALVITRO_QTRLY_COMPL_ITEMS_MASTER (ITEM_ID, DESCRIPTION, IS_HEADING, MANDATORY, CLAUSE, IS_ACTIVE, XBRL_TAG) VALUES
  (1, 'Board of Directors', 1, 0, '49 I', 1, 'BoardOfDirectors'),
  (2, 'Composition of the board', 0, 1, '49 IA', 1, 'CompositionOfBoard'),
  (3, 'Audit committee & its meetings', 0, 1, '49 II', 1, 'AuditCommittee'),
  (4, 'Disclosures to the board', 0, 0, '49 IV', 1, 'Disclosures'),
  (5, 'CEO/CFO certification', 0, 1, '49 V', 1, 'CEOCFOCertification'),
  (6, 'Report on corporate governance', 0, 0, '49 VI', 1, 'GovernanceReport');
INSERT INTO ZALVITRO_QTRLY_COMPLIANCE_MASTER (USER_ID, SCRIP_ID, QUARTER_FILING_FOR, FILING_DATE, IS_VERIFIED, IS_REJECTED) VALUES
  (2, 500001, '2026-09-30 00:00:00', '2026-10-15 10:00:00', 0, 0),
  (2, 500001, '2026-06-30 00:00:00', '2026-07-15 10:00:00', 0, 0),
  (2, 500001, '2026-03-31 00:00:00', '2026-04-15 10:00:00', 0, 0);
INSERT INTO ZALVITRO_500001_QTRLY_COMPL (COMPL_ID, ITEM_ID, COMPL_YES_NO, REMARKS) VALUES
  (1, 1, 1, ''), (1, 2, 1, 'Six directors, three independent'), (1, 3, 1, 'Met twice'), (1, 4, 0, 'Due next quarter'), (1, 5, 1, ''),
  (2, 1, 1, ''), (2, 2, 0, 'One vacancy'), (2, 3, 1, 'Met once'), (2, 4, 1, ''), (2, 5, 1, ''),
  (3, 1, 1, ''), (3, 2, 1, 'Board complete'), (3, 3, 1, 'Met three times'), (3, 4, 1, ''), (3, 5, 0, 'Pending');
GO
-- Insider trading: form 1 with four records; filings 1, 2 and 3 of the demo company, two rows each
-- (filing 3's values stored in reverse order).
INSERT INTO ITF_FORM_MASTER (Form_ID, Form_Name, Form_Headline, Form_Regulations, SEBI_Act) VALUES
  (1, 'Form C', 'Details of change in shareholding of promoters and directors', 'Regulation 13(4)', 'SEBI (Prohibition of Insider Trading) Regulations');
INSERT INTO ITF_RECORD_MASTER (Record_ID, Record_Name, Record_Rank, Record_Description, IsActive) VALUES
  (1, 'NameOfInsider', 1, 'Name of the insider', 1),
  (2, 'Designation', 2, 'Designation', 1),
  (3, 'NumberOfShares', 3, 'Shares bought or sold', 1),
  (4, 'DateOfTransaction', 4, 'Date of the transaction', 1);
INSERT INTO ITF_RECORD_FORM_MASTER (Form_ID, Record_ID) VALUES (1, 1), (1, 2), (1, 3), (1, 4);
INSERT INTO ITF_FILING_MASTER (USER_ID, SCRIP_ID, FORM_ID, Uploaded_Date, IsVerified, IsRejected) VALUES
  (2, 500001, 1, '2026-11-08 10:00:00', 0, 0),
  (2, 500001, 1, '2026-11-09 10:00:00', 0, 0),
  (2, 500001, 1, '2026-11-10 10:00:00', 0, 0);
INSERT INTO ITF_1_value (Filing_ID, Record_ID, Value, Entity_ID) VALUES
  (1, 1, 'Ravi Chairman', 1), (1, 2, 'Chairman', 1), (1, 3, '10000', 1), (1, 4, '02-Nov-2026', 1),
  (1, 1, 'Meena Director', 2), (1, 2, 'Managing Director', 2), (1, 3, '2500', 2), (1, 4, '03-Nov-2026', 2),
  (2, 1, 'Vikram Independent', 1), (2, 2, 'Director', 1), (2, 3, '500', 1), (2, 4, '04-Nov-2026', 1),
  (2, 1, 'Asha Admin', 2), (2, 2, 'Company Secretary', 2), (2, 3, '100', 2), (2, 4, '05-Nov-2026', 2),
  (3, 4, '07-Nov-2026', 2), (3, 3, '1200', 2), (3, 2, 'Managing Director', 2), (3, 1, 'Meena Director', 2),
  (3, 4, '06-Nov-2026', 1), (3, 3, '7000', 1), (3, 2, 'Chairman', 1), (3, 1, 'Ravi Chairman', 1);
GO
-- Shareholding patterns of the demo company: 1 (to approve), 2 (to reject) and 3 (pending),
-- quarters ended September, June and March 2026. Headline 1 is the main statement (type M);
-- headlines 2 to 6 list shareholders, locked-in shares and depository receipts.
INSERT INTO sh_headline_master (headline_id, name, headline_type, isactive, date_added, headline_rank, headline_code) VALUES
  (1, 'Statement showing shareholding pattern', 'M', 1, '2026-01-01 00:00:00', 1, 'I(a)'),
  (2, 'Shareholding of persons belonging to the category Promoter and Promoter Group', 'S', 1, '2026-01-01 00:00:00', 2, 'I(b)'),
  (3, 'Shareholding of persons belonging to the category Public and holding more than 1% of the total number of shares', 'S', 1, '2026-01-01 00:00:00', 3, 'I(c)'),
  (4, 'Details of locked-in shares', 'S', 1, '2026-01-01 00:00:00', 4, 'I(d)'),
  (5, 'Details of depository receipts (DRs)', 'S', 1, '2026-01-01 00:00:00', 5, 'II(a)'),
  (6, 'Holding of depository receipts where underlying shares exceed 1% of the total number of shares', 'S', 1, '2026-01-01 00:00:00', 6, 'II(b)');
INSERT INTO sh_main_category_master (category_id, headline_id, code, rank, category_under, category_name, ismandatory, isheading, comments) VALUES
  (1, 1, '(A)', 1, 0, 'Shareholding of Promoter and Promoter Group', 1, 1, ''),
  (2, 1, '(B)', 2, 0, 'Public shareholding', 1, 1, ''),
  (3, 1, '(C)', 3, 0, 'Shares held by custodians against depository receipts', 1, 1, '');
INSERT INTO sh_record_master (record_id, record_name, record_count, record_under, date_added, comments, isserialno, iscategoryrecord, record_rank, isstring) VALUES
  (1, 'Category code', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 1, 1),
  (2, 'Category of shareholder', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 2, 1),
  (3, 'Number of shareholders', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 3, 0),
  (4, 'Total number of shares', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 4, 0),
  (5, 'Number of shares held in dematerialized form', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 5, 0),
  (6, 'Total shareholding as a percentage', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 6, 0),
  (7, 'As a percentage of (A+B)', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 7, 0),
  (8, 'As a percentage of (A+B+C)', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 8, 0),
  (11, 'Sr No', 1, 0, '2026-01-01 00:00:00', '', 1, 0, 1, 1),
  (12, 'Name of the shareholder', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 2, 1),
  (13, 'Number of shares', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 3, 0),
  (14, 'Shares as a percentage of total number of shares', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 4, 0),
  (21, 'Sr No', 1, 0, '2026-01-01 00:00:00', '', 1, 0, 1, 1),
  (22, 'Type of outstanding DR', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 2, 1),
  (23, 'Number of outstanding DRs', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 3, 0),
  (24, 'Number of shares underlying outstanding DRs', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 4, 0),
  (25, 'Shares underlying outstanding DRs as a percentage of total number of shares', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 5, 0),
  (31, 'Sr No', 1, 0, '2026-01-01 00:00:00', '', 1, 0, 1, 1),
  (32, 'Name of the DR holder', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 2, 1),
  (33, 'Type of outstanding DR', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 3, 0),
  (34, 'Number of shares underlying outstanding DRs', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 4, 0),
  (35, 'Shares underlying outstanding DRs as a percentage of total number of shares', 1, 0, '2026-01-01 00:00:00', '', 0, 0, 5, 0);
INSERT INTO sh_headline_record_master (headline_id, record_id, record_rank) VALUES
(1, 1, 1), (1, 2, 2), (1, 3, 3), (1, 4, 4), (1, 5, 5), (1, 6, 6), (1, 7, 7), (1, 8, 8);
INSERT INTO ZALVITRO_SHAREHOLDING_MASTER (USER_ID, SCRIP_ID, Quarter_Ended, FILING_DATE, IsVerified, IsRejected) VALUES
  (2, 500001, '2026-09-30 00:00:00', '2026-10-20 10:00:00', 0, 0),
  (2, 500001, '2026-06-30 00:00:00', '2026-07-20 10:00:00', 0, 0),
  (2, 500001, '2026-03-31 00:00:00', '2026-04-20 10:00:00', 0, 0);
INSERT INTO sh_500001_category (category_id, filing_id, headline_id, name, maincategoryid, ismain, rank) VALUES
  ('M1-1', 1, 1, 'Shareholding of Promoter and Promoter Group', '1', 1, 1),
  ('M1-2', 1, 1, 'Public shareholding', '2', 1, 2),
  ('M1-3', 1, 1, 'Shares held by custodians against depository receipts', '3', 1, 3),
  ('F1-H2-1', 1, 2, 'Ravi Chairman', '', 0, 1),
  ('F1-H2-2', 1, 2, 'Meena Director', '', 0, 2),
  ('F1-H3-1', 1, 3, 'Alpha Holdings', '', 0, 1),
  ('F1-H4-1', 1, 4, 'Ravi Chairman', '', 0, 1),
  ('F1-H5-1', 1, 5, 'Global Depository Receipts & Notes', '', 0, 1),
  ('F1-H6-1', 1, 6, 'Beta Investments', '', 0, 1),
  ('M2-1', 2, 1, 'Shareholding of Promoter and Promoter Group', '1', 1, 1),
  ('M2-2', 2, 1, 'Public shareholding', '2', 1, 2),
  ('M2-3', 2, 1, 'Shares held by custodians against depository receipts', '3', 1, 3),
  ('F2-H2-1', 2, 2, 'Ravi Chairman', '', 0, 1),
  ('F2-H2-2', 2, 2, 'Meena Director', '', 0, 2),
  ('F2-H3-1', 2, 3, 'Alpha Holdings', '', 0, 1),
  ('F2-H4-1', 2, 4, 'Ravi Chairman', '', 0, 1),
  ('F2-H5-1', 2, 5, 'Global Depository Receipts', '', 0, 1),
  ('F2-H6-1', 2, 6, 'Beta Investments', '', 0, 1),
  ('M3-1', 3, 1, 'Shareholding of Promoter and Promoter Group', '1', 1, 1),
  ('M3-2', 3, 1, 'Public shareholding', '2', 1, 2),
  ('M3-3', 3, 1, 'Shares held by custodians against depository receipts', '3', 1, 3),
  ('F3-H2-1', 3, 2, 'Ravi Chairman', '', 0, 1),
  ('F3-H2-2', 3, 2, 'Meena Director', '', 0, 2),
  ('F3-H3-1', 3, 3, 'Alpha Holdings', '', 0, 1),
  ('F3-H4-1', 3, 4, 'Ravi Chairman', '', 0, 1),
  ('F3-H5-1', 3, 5, 'Global Depository Receipts', '', 0, 1),
  ('F3-H6-1', 3, 6, 'Beta Investments', '', 0, 1);
INSERT INTO zalvitro_500001_sh (filing_id, headline_id, record_id, category_id, record_value, Record_Rank) VALUES
  (1, 1, 1, '1', '(A)', 1),
  (1, 1, 2, '1', 'Shareholding of Promoter and Promoter Group', 2),
  (1, 1, 3, '1', '5', 3),
  (1, 1, 4, '1', '7200000', 4),
  (1, 1, 5, '1', '7200000', 5),
  (1, 1, 6, '1', '', 6),
  (1, 1, 7, '1', '72.00', 7),
  (1, 1, 8, '1', '70.59', 8),
  (1, 1, 1, '2', '(B)', 1),
  (1, 1, 2, '2', 'Public shareholding', 2),
  (1, 1, 3, '2', '1840', 3),
  (1, 1, 4, '2', '2800000', 4),
  (1, 1, 5, '2', '2650000', 5),
  (1, 1, 6, '2', '', 6),
  (1, 1, 7, '2', '28.00', 7),
  (1, 1, 8, '2', '27.45', 8),
  (1, 1, 1, '3', '(C)', 1),
  (1, 1, 2, '3', 'Shares held by custodians against depository receipts', 2),
  (1, 1, 3, '3', '1', 3),
  (1, 1, 4, '3', '200000', 4),
  (1, 1, 5, '3', '200000', 5),
  (1, 1, 6, '3', '', 6),
  (1, 1, 7, '3', '0.00', 7),
  (1, 1, 8, '3', '1.96', 8),
  (1, 2, 11, 'F1-H2-1', '', 1),
  (1, 2, 12, 'F1-H2-1', 'Ravi Chairman', 2),
  (1, 2, 13, 'F1-H2-1', '5000000', 3),
  (1, 2, 14, 'F1-H2-1', '50.00', 4),
  (1, 2, 11, 'F1-H2-2', '', 1),
  (1, 2, 12, 'F1-H2-2', 'Meena Director', 2),
  (1, 2, 13, 'F1-H2-2', '2200000', 3),
  (1, 2, 14, 'F1-H2-2', '22.00', 4),
  (1, 3, 11, 'F1-H3-1', '', 1),
  (1, 3, 12, 'F1-H3-1', 'Alpha Holdings', 2),
  (1, 3, 13, 'F1-H3-1', '400000', 3),
  (1, 3, 14, 'F1-H3-1', '4.00', 4),
  (1, 4, 11, 'F1-H4-1', '', 1),
  (1, 4, 12, 'F1-H4-1', 'Ravi Chairman', 2),
  (1, 4, 13, 'F1-H4-1', '1000000', 3),
  (1, 4, 14, 'F1-H4-1', '10.00', 4),
  (1, 5, 21, 'F1-H5-1', '', 1),
  (1, 5, 22, 'F1-H5-1', 'GDR', 2),
  (1, 5, 23, 'F1-H5-1', '100000', 3),
  (1, 5, 24, 'F1-H5-1', '200000', 4),
  (1, 5, 25, 'F1-H5-1', '1.96', 5),
  (1, 6, 31, 'F1-H6-1', '', 1),
  (1, 6, 32, 'F1-H6-1', 'Beta Investments', 2),
  (1, 6, 33, 'F1-H6-1', 'GDR', 3),
  (1, 6, 34, 'F1-H6-1', '200000', 4),
  (1, 6, 35, 'F1-H6-1', '1.96', 5),
  (2, 1, 1, '1', '(A)', 1),
  (2, 1, 2, '1', 'Shareholding of Promoter and Promoter Group', 2),
  (2, 1, 3, '1', '6', 3),
  (2, 1, 4, '1', '7200000', 4),
  (2, 1, 5, '1', '7200000', 5),
  (2, 1, 6, '1', '', 6),
  (2, 1, 7, '1', '72.00', 7),
  (2, 1, 8, '1', '70.59', 8),
  (2, 1, 1, '2', '(B)', 1),
  (2, 1, 2, '2', 'Public shareholding', 2),
  (2, 1, 3, '2', '1841', 3),
  (2, 1, 4, '2', '2800000', 4),
  (2, 1, 5, '2', '2650000', 5),
  (2, 1, 6, '2', '', 6),
  (2, 1, 7, '2', '28.00', 7),
  (2, 1, 8, '2', '27.45', 8),
  (2, 1, 1, '3', '(C)', 1),
  (2, 1, 2, '3', 'Shares held by custodians against depository receipts', 2),
  (2, 1, 3, '3', '2', 3),
  (2, 1, 4, '3', '200000', 4),
  (2, 1, 5, '3', '200000', 5),
  (2, 1, 6, '3', '', 6),
  (2, 1, 7, '3', '0.00', 7),
  (2, 1, 8, '3', '1.96', 8),
  (2, 2, 11, 'F2-H2-1', '', 1),
  (2, 2, 12, 'F2-H2-1', 'Ravi Chairman', 2),
  (2, 2, 13, 'F2-H2-1', '5000000', 3),
  (2, 2, 14, 'F2-H2-1', '50.00', 4),
  (2, 2, 11, 'F2-H2-2', '', 1),
  (2, 2, 12, 'F2-H2-2', 'Meena Director', 2),
  (2, 2, 13, 'F2-H2-2', '2200000', 3),
  (2, 2, 14, 'F2-H2-2', '22.00', 4),
  (2, 3, 11, 'F2-H3-1', '', 1),
  (2, 3, 12, 'F2-H3-1', 'Alpha Holdings', 2),
  (2, 3, 13, 'F2-H3-1', '400000', 3),
  (2, 3, 14, 'F2-H3-1', '4.00', 4),
  (2, 4, 11, 'F2-H4-1', '', 1),
  (2, 4, 12, 'F2-H4-1', 'Ravi Chairman', 2),
  (2, 4, 13, 'F2-H4-1', '1000000', 3),
  (2, 4, 14, 'F2-H4-1', '10.00', 4),
  (2, 5, 21, 'F2-H5-1', '', 1),
  (2, 5, 22, 'F2-H5-1', 'GDR', 2),
  (2, 5, 23, 'F2-H5-1', '100000', 3),
  (2, 5, 24, 'F2-H5-1', '200000', 4),
  (2, 5, 25, 'F2-H5-1', '1.96', 5),
  (2, 6, 31, 'F2-H6-1', '', 1),
  (2, 6, 32, 'F2-H6-1', 'Beta Investments', 2),
  (2, 6, 33, 'F2-H6-1', 'GDR', 3),
  (2, 6, 34, 'F2-H6-1', '200000', 4),
  (2, 6, 35, 'F2-H6-1', '1.96', 5),
  (3, 1, 1, '1', '(A)', 1),
  (3, 1, 2, '1', 'Shareholding of Promoter and Promoter Group', 2),
  (3, 1, 3, '1', '7', 3),
  (3, 1, 4, '1', '7200000', 4),
  (3, 1, 5, '1', '7200000', 5),
  (3, 1, 6, '1', '', 6),
  (3, 1, 7, '1', '72.00', 7),
  (3, 1, 8, '1', '70.59', 8),
  (3, 1, 1, '2', '(B)', 1),
  (3, 1, 2, '2', 'Public shareholding', 2),
  (3, 1, 3, '2', '1842', 3),
  (3, 1, 4, '2', '2800000', 4),
  (3, 1, 5, '2', '2650000', 5),
  (3, 1, 6, '2', '', 6),
  (3, 1, 7, '2', '28.00', 7),
  (3, 1, 8, '2', '27.45', 8),
  (3, 1, 1, '3', '(C)', 1),
  (3, 1, 2, '3', 'Shares held by custodians against depository receipts', 2),
  (3, 1, 3, '3', '3', 3),
  (3, 1, 4, '3', '200000', 4),
  (3, 1, 5, '3', '200000', 5),
  (3, 1, 6, '3', '', 6),
  (3, 1, 7, '3', '0.00', 7),
  (3, 1, 8, '3', '1.96', 8),
  (3, 2, 11, 'F3-H2-1', '', 1),
  (3, 2, 12, 'F3-H2-1', 'Ravi Chairman', 2),
  (3, 2, 13, 'F3-H2-1', '5000000', 3),
  (3, 2, 14, 'F3-H2-1', '50.00', 4),
  (3, 2, 11, 'F3-H2-2', '', 1),
  (3, 2, 12, 'F3-H2-2', 'Meena Director', 2),
  (3, 2, 13, 'F3-H2-2', '2200000', 3),
  (3, 2, 14, 'F3-H2-2', '22.00', 4),
  (3, 3, 11, 'F3-H3-1', '', 1),
  (3, 3, 12, 'F3-H3-1', 'Alpha Holdings', 2),
  (3, 3, 13, 'F3-H3-1', '400000', 3),
  (3, 3, 14, 'F3-H3-1', '4.00', 4),
  (3, 4, 11, 'F3-H4-1', '', 1),
  (3, 4, 12, 'F3-H4-1', 'Ravi Chairman', 2),
  (3, 4, 13, 'F3-H4-1', '1000000', 3),
  (3, 4, 14, 'F3-H4-1', '10.00', 4),
  (3, 5, 21, 'F3-H5-1', '', 1),
  (3, 5, 22, 'F3-H5-1', 'GDR', 2),
  (3, 5, 23, 'F3-H5-1', '100000', 3),
  (3, 5, 24, 'F3-H5-1', '200000', 4),
  (3, 5, 25, 'F3-H5-1', '1.96', 5),
  (3, 6, 31, 'F3-H6-1', '', 1),
  (3, 6, 32, 'F3-H6-1', 'Beta Investments', 2),
  (3, 6, 33, 'F3-H6-1', 'GDR', 3),
  (3, 6, 34, 'F3-H6-1', '200000', 4),
  (3, 6, 35, 'F3-H6-1', '1.96', 5);
GO
-- Filings the demo checker (user 3) verified earlier, one of each kind, for View Filings.
INSERT INTO ZALVITRO_FILING_MASTER (USER_ID, SCRIP_ID, REGROUP, DATE_OF_FILING, FILING_FOR, PLACE_OF_FILING, DESIGNATION, VERIFIED, REJECTED, VERIFIED_BY) VALUES
  (2, 500001, 0, '2026-08-05 10:00:00', 'Quarter ended June 2026', 'Mumbai', 'Company Secretary', 1, 0, 3);
INSERT INTO ZALVITRO_COMPANY_FACTSHEET_test (SCRIP_ID, USER_ID, FILING_DATE, IS_VERIFIED, IS_REJECTED, VERIFIED_BY) VALUES
  (500001, 2, '2026-08-02 10:00:00', 1, 0, 3);
INSERT INTO ZALVITRO_QTRLY_COMPLIANCE_MASTER (USER_ID, SCRIP_ID, QUARTER_FILING_FOR, FILING_DATE, IS_VERIFIED, IS_REJECTED, VERIFIED_BY) VALUES
  (2, 500001, '2025-12-31 00:00:00', '2026-01-15 10:00:00', 1, 0, 3);
INSERT INTO ZALVITRO_CORP_ANNOUNCEMENTS (USER_ID, Announcement_Type_ID, Date_Of_Announcements, Is_Verified, Is_Rejected, VERIFIED_BY) VALUES
  (2, 1, '2026-08-10 10:00:00', 1, 0, 3);
INSERT INTO ZALVITRO_SHAREHOLDING_MASTER (USER_ID, SCRIP_ID, Quarter_Ended, FILING_DATE, IsVerified, IsRejected, VERIFIED_BY) VALUES
  (2, 500001, '2025-12-31 00:00:00', '2026-01-20 10:00:00', 1, 0, 3);
INSERT INTO ZALVITRO_SAST_MASTER (USER_ID, SCRIP_ID, ACQUIRER_NAME, FILING_DATE, IS_VERIFIED, IS_REJECTED, VERIFIED_BY) VALUES
  (2, 500001, 'Eta Ventures', '2026-10-07 10:00:00', 1, 0, 3);
INSERT INTO ITF_FILING_MASTER (USER_ID, SCRIP_ID, FORM_ID, Uploaded_Date, IsVerified, IsRejected, VERIFIED_BY) VALUES
  (2, 500001, 1, '2026-08-12 10:00:00', 1, 0, 3);
GO
-- A maker locked by the second lock flag only.
INSERT INTO ZALVITRO_USER_MASTER (SCRIP_ID, LOGIN_ID, PASSWORD_1, NAME, EMAIL_ID, DESIGNATION, ROLE_ID, USERTYPE, IS_ACTIVE, ISLOCKED_1, ISLOCKED_2, WRONG_PASSWORD_ATTEMPTS_1) VALUES
  (500001, 'secondlock', '448DDD517D3ABB70045AEA6929F02367', 'Sameer Second', 'sameer@demoind.example', 'Officer', 1, 2, 1, 0, 1, 0);
GO
-- A company with a scrip code below 500000, whose maker filed an insider trading form (filing 5).
INSERT INTO ZALVITRO_COMPANY_MASTER (SCRIP_ID, ZALVITRO_SCRIP_CODE, NSE_SYMBOL, SCRIP_NAME, ISIN_NO) VALUES
  (400001, '400001', 'OLDMILLS', 'Old Mills Ltd', 'INE000O01010');
INSERT INTO ZALVITRO_USER_MASTER (SCRIP_ID, LOGIN_ID, PASSWORD_1, NAME, EMAIL_ID, DESIGNATION, ROLE_ID, USERTYPE, IS_ACTIVE, ISLOCKED_1, WRONG_PASSWORD_ATTEMPTS_1) VALUES
  (400001, 'millsmaker', '448DDD517D3ABB70045AEA6929F02367', 'Mohan Mills', 'mohan@oldmills.example', 'Officer', 1, 2, 1, 0, 0);
INSERT INTO ITF_FILING_MASTER (USER_ID, SCRIP_ID, FORM_ID, Uploaded_Date, IsVerified, IsRejected) VALUES
  ((SELECT USER_ID FROM ZALVITRO_USER_MASTER WHERE LOGIN_ID = 'millsmaker'), 400001, 1, '2026-11-11 10:00:00', 0, 0);
INSERT INTO ITF_1_value (Filing_ID, Record_ID, Value, Entity_ID) VALUES
  (5, 1, 'Mohan Mills', 1), (5, 2, 'Promoter', 1), (5, 3, '300', 1), (5, 4, '08-Nov-2026', 1);
GO
-- A fourth pending shareholding pattern (filing 5), a copy of filing 3.
INSERT INTO ZALVITRO_SHAREHOLDING_MASTER (USER_ID, SCRIP_ID, Quarter_Ended, FILING_DATE, IsVerified, IsRejected) VALUES
  (2, 500001, '2026-03-31 00:00:00', '2026-04-21 10:00:00', 0, 0);
INSERT INTO sh_500001_category (category_id, filing_id, headline_id, name, maincategoryid, ismain, rank)
  SELECT replace(replace(category_id, 'F3-', 'F5-'), 'M3-', 'M5-'), 5, headline_id, name, maincategoryid, ismain, rank FROM sh_500001_category WHERE filing_id = 3;
INSERT INTO zalvitro_500001_sh (filing_id, headline_id, record_id, category_id, record_value, Record_Rank)
  SELECT 5, headline_id, record_id, replace(category_id, 'F3-', 'F5-'), record_value, Record_Rank FROM zalvitro_500001_sh WHERE filing_id = 3;
GO
-- Six more SAST filings the demo checker verified in 2025, so that their list by verifier pages.
INSERT INTO ZALVITRO_SAST_MASTER (USER_ID, SCRIP_ID, ACQUIRER_NAME, FILING_DATE, IS_VERIFIED, IS_REJECTED, VERIFIED_BY) VALUES
  (2, 500001, 'Theta Trust', '2025-06-01 10:00:00', 1, 0, 3), (2, 500001, 'Iota Fund', '2025-06-02 10:00:00', 1, 0, 3),
  (2, 500001, 'Kappa Capital', '2025-06-03 10:00:00', 1, 0, 3), (2, 500001, 'Lambda Partners', '2025-06-04 10:00:00', 1, 0, 3),
  (2, 500001, 'Mu Holdings', '2025-06-05 10:00:00', 1, 0, 3), (2, 500001, 'Nu Investments', '2025-06-06 10:00:00', 1, 0, 3);
GO
