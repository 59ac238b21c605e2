/*
 * Checks log in and what it sets up: the redirect to home, the menu for the user's role, the
 * testvalue cookie and the audit rows. It then covers the error messages, locking an account after
 * wrong passwords, pages refusing clients without a valid session and cookie, log out, the help
 * page and the public company search. Audit rows are counted before and after each action rather
 * than against a fixed number, because other tests log the same users in.
 */
using System.Collections.Generic;
using Xunit;

namespace EvroTra.Tests
{
    /// <summary>Log in, the session and cookie check, the menus, log out, help and company search.</summary>
    public class LoginTests
    {
        private static int UserId(string loginId)
        {
            // Relies on Db.Count returning the single integer the select yields, here the user id
            // for the login id.
            return Db.Count("select USER_ID from ZALVITRO_USER_MASTER where LOGIN_ID=@p0", loginId);
        }

        private static int Audits(string loginId, int activity)
        {
            // Counts audit rows for that user under one activity id, passing the id as a string
            // parameter.
            return Db.Count("select count(*) from ZALVITRO_ADMIN_AUDIT_LOGS where ADMIN_ID=@p0 and ACTIVITY_ID=@p1", UserId(loginId).ToString(), activity);
        }

        [Fact]
        public void CheckerLogsInToHomeWithCookieMenuAndAudit()
        {
            int before = Audits("demochecker", 58);
            // The company is given by its text code here, where other tests use the numeric code
            // 500001.
            SiteClient site = SiteClient.Login("DEMOIND", "demochecker", "Checker@123");
            Assert.Contains("/home/index.aspx", site.Url);
            Assert.Contains("Demo Industries Ltd", site.Html);
            Assert.Contains("Welcome Chitra Checker", site.Html);
            Assert.Contains("../ApproveList/ApproveList.aspx", site.Html);
            // Login must set the testvalue cookie; the session check in a later test refuses a
            // client without it.
            Assert.NotNull(site.Cookies.GetCookies(new System.Uri(SiteClient.BaseUrl))["testvalue"]);
            // One login adds exactly one row under activity 58.
            Assert.Equal(before + 1, Audits("demochecker", 58));
        }

        [Fact]
        public void LeftMenuShowsThePanelOfTheUsersRole()
        {
            string maker = SiteClient.Login("500001", "demomaker", "Maker@123").Html;
            Assert.Contains("../viewFilings/viewFilings.aspx", maker);
            Assert.DoesNotContain("../ApproveList/ApproveList.aspx", maker);
            string admin = SiteClient.Login("500001", "demoadmin", "Admin@123").Html;
            Assert.Contains("../CorpUsers/ChangeUserRights.aspx", admin);
            Assert.DoesNotContain("../viewFilings/viewFilings.aspx", admin);
        }

        [Fact]
        public void CompanyAdminWithNoCertificateIsSentToRegisterOne()
        {
            SiteClient site = new SiteClient().Open("login/LogincompanyUser.aspx");
            // Posts the form fields directly, including the submit button's name and value, so the
            // page the company admin lands on can be read from Url.
            site.Post(new Dictionary<string, string> { { "txtcompanycode", "500002" }, { "txtUserName", "acmeadmin" }, { "txtPassword", "Admin@123" }, { "cmdsubmit", "Submit" } });
            Assert.Contains("/registerDC/adminRegisterDC.aspx", site.Url);
        }

        [Fact]
        public void LoginErrorsShowTheirMessages()
        {
            Assert.Contains("You have entered wrong Company Code", SiteClient.Login("999999", "demochecker", "Checker@123").Alerts());
            Assert.Contains("You have entered wrong LOGIN ID ", SiteClient.Login("500001", "nobody", "Checker@123").Alerts());
            Assert.Contains("Your LOGIN ID is locked. Please contact to admin. ", SiteClient.Login("500001", "lockeduser", "User@123").Alerts());
            // The deactivated message is matched after joining all alerts, and only on that one
            // word.
            Assert.Contains("deactivated", string.Join("", SiteClient.Login("500001", "olduser", "User@123").Alerts()));
        }

        [Fact]
        public void ThirdWrongPasswordLocksTheAccountAndMailsTheAdmins()
        {
            // Each user's misses count on their own.
            Assert.Contains("You have entered wrong PASSWORD", SiteClient.Login("500001", "demochecker", "wrong").Alerts());
            // lockme is still unlocked before each of the three wrong tries and locked only after
            // the third; the earlier miss by demochecker does not count toward it.
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(0, Db.Count("select ISLOCKED_1 from ZALVITRO_USER_MASTER where LOGIN_ID='lockme'"));
                Assert.Contains("You have entered wrong PASSWORD", SiteClient.Login("500001", "lockme", "wrong").Alerts());
            }
            Assert.Equal(1, Db.Count("select ISLOCKED_1 from ZALVITRO_USER_MASTER where LOGIN_ID='lockme'"));
            string mail = Db.MailLog();
            Assert.Contains("Company Admin-Account Locked.", mail);
            // The lock mail goes to the filing admin's address.
            Assert.Contains("filingadmin@corpfiling.example", mail);
        }

        [Fact]
        public void PagesSendUsersWithNoSessionOrAWrongCookieToLogin()
        {
            // A fresh client has no session, so home redirects to login.
            Assert.EndsWith("/login/LogincompanyUser.aspx", new SiteClient().Get("home/index.aspx").Location);
            SiteClient site = SiteClient.Login("500001", "demomaker", "Maker@123");
            // The session cookie alone is refused; the testvalue cookie is also required.
            Assert.EndsWith("/login/LogincompanyUser.aspx", SessionOnly(site).Get("home/index.aspx").Location);
            // A testvalue cookie with a wrong value replaces the real one on the same client and
            // is refused too.
            site.Cookies.Add(new System.Uri(SiteClient.BaseUrl), new System.Net.Cookie("testvalue", "FORGED", "/"));
            Assert.EndsWith("/login/LogincompanyUser.aspx", site.Get("home/index.aspx").Location);
        }

        /// <summary>A client with the logged-in session's cookie but without the token cookie.</summary>
        public static SiteClient SessionOnly(SiteClient site)
        {
            SiteClient bare = new SiteClient();
            // Copies only the ASP.NET_SessionId cookie from the logged-in client's cookies for the
            // base URL.
            bare.Cookies.Add(site.Cookies.GetCookies(new System.Uri(SiteClient.BaseUrl))["ASP.NET_SessionId"]);
            return bare;
        }

        [Fact]
        public void LogOutAbandonsTheSession()
        {
            int before = Audits("demomaker", 82);
            SiteClient site = SiteClient.Login("500001", "demomaker", "Maker@123");
            // Opening WebForm1.aspx logs out: it redirects to login and adds one activity 82 row.
            Assert.EndsWith("/login/LogincompanyUser.aspx", site.Get("WebForm1.aspx").Location);
            Assert.Equal(before + 1, Audits("demomaker", 82));
            // After that the same client's session no longer reaches home.
            Assert.EndsWith("/login/LogincompanyUser.aspx", site.Get("home/index.aspx").Location);
        }

        [Fact]
        public void HelpPageRecordsItsActivity()
        {
            int before = Audits("demomaker", 54);
            SiteClient site = SiteClient.Login("500001", "demomaker", "Maker@123").Open("help/help.aspx");
            Assert.Contains("<h2>Help</h2>", site.Html);
            // Opening the help page adds one activity 54 row.
            Assert.Equal(before + 1, Audits("demomaker", 54));
        }

        [Fact]
        public void CompanySearchPagesItsGridAndRefusesUnderscore()
        {
            // The search page opens without logging in.
            SiteClient site = new SiteClient().Open("popupCompany.aspx");
            site.Post(new Dictionary<string, string> { { "txtCompanyName", "acme" }, { "btnSubmit", "Search" } });
            Assert.Contains("Acme Chemicals Ltd", site.Html);
            Assert.DoesNotContain("Acme Software Ltd", site.Html);
            // The "&gt;" pager link moves to the next page of results, where the second match
            // appears.
            site.Click("&gt;");
            Assert.Contains("Acme Software Ltd", site.Html);
            site.Post(new Dictionary<string, string> { { "txtCompanyName", "_" }, { "btnSubmit", "Search" } });
            // A search text of a lone underscore is refused with an alert.
            Assert.Contains("Only Underscore is not allowed. Please enter valid search criteria.", site.Alerts());
        }
    }
}
