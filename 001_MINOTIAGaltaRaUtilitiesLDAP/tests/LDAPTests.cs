/*
 * Checks LDAPAuthenticator by calling it against a local directory on fixed ports, and
 * LDAPLoginControl by posting its form to an example page and reading back what that page's
 * handlers write into a result label. The control tests share two helpers: LogIn submits a user
 * name and password the way the browser form would, and Result pulls the label text out of the
 * returned HTML. Each control assertion therefore compares the handler's echo of the event, the
 * status and the user fields.
 */
using System.Collections.Generic;
using EvroTra.Tests;
using MINOTIA.GaltaRa.Utilities.LDAP;
using Xunit;

namespace MINOTIA.GaltaRa.Utilities.LDAP.Tests
{
    /// <summary>
    /// LDAPAuthenticator against the example's primary slapd (127.0.0.1:3891), and
    /// LDAPLoginControl on the example page, whose handlers show what they receive.
    /// </summary>
    public class LDAPTests
    {
        private const string Page = "ldap/Default.aspx";

        /// <summary>
        /// Field names carry the control's naming-container prefix Login$ plus the child control
        /// IDs, so renaming the control or its children must be mirrored here; posting the submit
        /// button's name is what makes the postback count as a click on it.
        /// </summary>
        private static SiteClient LogIn(string user, string password)
        {
            return new SiteClient().Open(Page).Post(new Dictionary<string, string> {
                { "Login$_txtUserName", user }, { "Login$_txtPassword", password }, { "Login$_btnSubmit", "Submit" } });
        }

        /// <summary>
        /// Captures the text between the lblResult element's opening tag and the next '&lt;'; when
        /// the label is empty or absent, Groups[1].Value is the empty string, which the tests read
        /// as no handler having run.
        /// </summary>
        private static string Result(SiteClient site)
        {
            return System.Text.RegularExpressions.Regex.Match(site.Html, "id=\"lblResult\">([^<]*)<").Groups[1].Value;
        }

        [Fact]
        public void AuthenticateGivesAKnownUserWithTheirAttributes()
        {
            // The login ID comes back upper-cased, so jdoe gives JDOE, while the other attributes
            // keep the directory's spelling.
            LDAPResultSuccess result = Assert.IsType<LDAPResultSuccess>(LDAPAuthenticator.Authenticate("127.0.0.1", 3891, "jdoe", "Secret1"));
            Assert.Equal(LDAPResultSuccess.SuccessCode.AllOK, result.SuccessStatusCode);
            AuthenticatedUser user = result.LDAPAuthenticatedUser;
            Assert.Equal("JDOE", user.LoginID);
            Assert.Equal("John Doe", user.FullName);
            Assert.Equal("jdoe@minotia.example", user.EmailAddress);
            Assert.Equal("Finance", user.Department);
            Assert.Equal(new System.DateTime(2099, 12, 31), user.PasswordExpirationTime);
            Assert.False(user.IsGraceLogin);
            // An attribute the entry lacks reads as empty.
            Assert.Equal("", Assert.IsType<LDAPResultSuccess>(LDAPAuthenticator.Authenticate("127.0.0.1", 3891, "soon", "Secret3")).LDAPAuthenticatedUser.TelephoneNumber);
        }

        /// <summary>
        /// An unknown user and an empty password both map to InvalidPassword, while a wrong
        /// password for a known user and a port other than the server's both fall to Unknown and
        /// carry the server's or the connection's message instead.
        /// </summary>
        [Fact]
        public void AuthenticateFailuresGiveTheirStatusCodes()
        {
            Assert.Equal(LDAPResultFailure.FailureStatus.InvalidPassword, Failure("127.0.0.1", 3891, "nobody", "Secret1").FailureStatusCode);
            Assert.Equal(LDAPResultFailure.FailureStatus.InvalidPassword, Failure("127.0.0.1", 3891, "jdoe", "").FailureStatusCode);
            LDAPResultFailure wrong = Failure("127.0.0.1", 3891, "jdoe", "wrong");
            Assert.Equal(LDAPResultFailure.FailureStatus.Unknown, wrong.FailureStatusCode);
            Assert.Equal("Invalid Credentials", wrong.ErrorMessage);
            LDAPResultFailure dead = Failure("127.0.0.1", 3899, "jdoe", "Secret1");
            Assert.Equal(LDAPResultFailure.FailureStatus.Unknown, dead.FailureStatusCode);
            Assert.Contains("Connect Error", dead.ErrorMessage);
        }

        private static LDAPResultFailure Failure(string server, int port, string user, string password)
        {
            return Assert.IsType<LDAPResultFailure>(LDAPAuthenticator.Authenticate(server, port, user, password));
        }

        /// <summary>
        /// Each style is set on a fresh control with nothing else assigned, so a setter that needs
        /// child controls or other properties to exist already would throw or lose the value here.
        /// </summary>
        [Fact]
        public void LabelStylesCanBeSetBeforeAnyOtherProperty()
        {
            Assert.Equal("S", new LDAPLoginControl { Header1Style = "S" }.Header1Style);
            Assert.Equal("S", new LDAPLoginControl { Header2Style = "S" }.Header2Style);
            Assert.Equal("S", new LDAPLoginControl { UserNameLabelStyle = "S" }.UserNameLabelStyle);
            Assert.Equal("S", new LDAPLoginControl { PasswordLabelStyle = "S" }.PasswordLabelStyle);
        }

        /// <summary>
        /// A blank password trips only the password's Required validator; the empty result shows
        /// that neither OnSuccess nor OnFailure was raised.
        /// </summary>
        [Fact]
        public void ControlFlagsAnEmptyPassword()
        {
            SiteClient site = LogIn("jdoe", "");
            Assert.Contains("id=\"Login__valTxtPassword\" class=\"DefaultTextStyle\" style=\"color:Red;\">Required!", site.Html);
            Assert.DoesNotContain("id=\"Login__valTxtUserName\" class=\"DefaultTextStyle\" style=\"color:Red;\">Required!", site.Html);
            Assert.Equal("", Result(site));
        }

        [Fact]
        public void ControlShowsTheFailureAndRaisesOnFailure()
        {
            SiteClient site = LogIn("jdoe", "wrong");
            Assert.Equal("OnFailure: LDAPResultFailure, Unknown, Invalid Credentials", Result(site));
            Assert.Contains(">Invalid Credentials</span>", site.Html);
        }

        [Fact]
        public void ControlRaisesOnSuccessWithTheResultAsSender()
        {
            Assert.StartsWith("OnSuccess: LDAPResultSuccess, AllOK, LoginID=JDOE, CN=jdoe, FullName=John Doe", Result(LogIn("jdoe", "Secret1")));
        }

        [Fact]
        public void AUserOnlyTheSecondaryHoldsLogsInThroughTheFallback()
        {
            Assert.StartsWith("OnSuccess: LDAPResultSuccess, AllOK, LoginID=SROE, CN=sroe, FullName=Sam Roe", Result(LogIn("sroe", "Secret4")));
        }

        /// <summary>
        /// Grace and soon-to-expire logins stop on a notice page with no handler raised; only
        /// clicking Continue raises OnSuccess, with IsGraceLogin as the status for the grace
        /// account and AllOK for the other.
        /// </summary>
        [Fact]
        public void GraceAndExpiringPasswordsShowTheirNoticeAndContinue()
        {
            SiteClient grace = LogIn("gracey", "Secret2");
            Assert.Contains("This is a grace login. Your password expired on: ", grace.Html);
            Assert.Contains(">Change Password</a>", grace.Html);
            Assert.Equal("", Result(grace));
            Assert.StartsWith("OnSuccess: LDAPResultSuccess, IsGraceLogin, LoginID=GRACEY", Result(grace.Click("Continue")));
            SiteClient soon = LogIn("soon", "Secret3");
            Assert.Contains("Your password expires on: ", soon.Html);
            Assert.StartsWith("OnSuccess: LDAPResultSuccess, AllOK, LoginID=SOON", Result(soon.Click("Continue")));
        }

        /// <summary>
        /// With a cancel handler the page echoes it; with ?nocancel=1 the control instead redirects
        /// exactly once to the same URL, query string kept, and nothing is echoed.
        /// </summary>
        [Fact]
        public void CancelRaisesItsHandlerOrReloadsThePage()
        {
            Dictionary<string, string> cancel = new Dictionary<string, string> { { "Login$_btnCancel", "Cancel" } };
            Assert.Equal("OnCancelButtonClick", Result(new SiteClient().Open(Page).Post(cancel)));
            SiteClient site = new SiteClient().Open(Page + "?nocancel=1");
            site.Post(cancel);
            Assert.EndsWith(Page + "?nocancel=1", Assert.Single(site.Redirects));
            Assert.Equal("", Result(site));
        }
    }
}
