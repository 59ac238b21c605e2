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
