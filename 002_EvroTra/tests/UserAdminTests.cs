/*
 * Drives the company admin's pages for changing a user's roles, deactivating users or single role
 * grants, and unlocking accounts, checking the alerts, the user and role rows and the mail log.
 * Each Admin call logs in again on a new client, so every call is its own session. Some tests let
 * a second session pick another user between a pick and its save, to check that the save acts on
 * the user picked in its own session.
 */
using System.Collections.Generic;
using Xunit;

namespace EvroTra.Tests
{
    /// <summary>The company admin's pages: change user rights, deactivate users and roles, unlock accounts.</summary>
    public class UserAdminTests
    {
        private static SiteClient Admin(string page)
        {
            // Logs in as demoadmin of company 500001 on a new client and opens the page, so each
            // call has its own session.
            return SiteClient.Login("500001", "demoadmin", "Admin@123").Open(page);
        }

        private static SiteClient Pick(SiteClient site, string list, string value)
        {
            // Imitates an ASP.NET auto-postback from a drop-down: __EVENTTARGET names the list and
            // the list's field carries the chosen value, so the page runs its selection handler.
            return site.Post(new Dictionary<string, string> { { "__EVENTTARGET", list }, { "__EVENTARGUMENT", "" }, { list, value } });
        }

        [Fact]
        public void ChangeUserRightsUpdatesTheRolesAndMailsTheUser()
        {
            SiteClient site = Pick(Admin("CorpUsers/ChangeUserRights.aspx"), "dlSelect", "8");
            Assert.Contains("value=\"Rohan Roles\"", site.Html);
            Assert.Contains("Maker", site.Html);
            // Another admin picks another user meanwhile.
            Pick(Admin("CorpUsers/ChangeUserRights.aspx"), "dlSelect", "3");
            // The post sends box 1 as null and box 2 with value 3; afterwards user 8's grant for
            // role 2 is inactive and role 3 active, which shows the save used user 8, not the
            // other session's user 3.
            site.Post(new Dictionary<string, string> { { "CheckBoxList1$1", null }, { "CheckBoxList1$2", "3" }, { "btnChangeRole", "Change Roles" } });
            Assert.Contains("Roles Updated Successfully.", site.Alerts());
            Assert.Equal(0, Db.Count("select IsActive from ZALVITRO_USER_ROLE_DESCRIPTION where USER_ID=8 and Domain_Role_ID=2"));
            Assert.Equal(1, Db.Count("select IsActive from ZALVITRO_USER_ROLE_DESCRIPTION where USER_ID=8 and Domain_Role_ID=3"));
            Assert.Contains("rohan@demoind.example", Db.MailLog());
            Assert.Contains("Dear Rohan Roles,", Db.MailLog());
        }

        [Fact]
        public void ChangeUserRightsWithNoChangeSaysSo()
        {
            SiteClient site = Pick(Admin("CorpUsers/ChangeUserRights.aspx"), "dlSelect", "2");
            // Saving without sending any checkbox leaves the roles as they were, and the page
            // reports it in its HTML rather than in an alert.
            site.Post(new Dictionary<string, string> { { "btnChangeRole", "Change Roles" } });
            Assert.Contains("Roles are not updated.", site.Html);
        }

        [Fact]
        public void DeactivatingAUserMailsThemAndDropsThemFromTheList()
        {
            SiteClient site = Pick(Admin("CorpUsers/corpDeactiveUser.aspx"), "dlSelectUser", "9");
            Assert.Contains("value=\"lata@demoind.example\"", site.Html);
            site.Post(new Dictionary<string, string> { { "btnDeActiveUser", "Deactivate User" } });
            Assert.Contains("Selected User has been deactivated. ", site.Alerts());
            Assert.Equal(0, Db.Count("select IS_ACTIVE from ZALVITRO_USER_MASTER where USER_ID=9"));
            // The deactivated user's login id no longer appears in the page's user list.
            Assert.DoesNotContain("leavingmaker", site.Html);
            Assert.Contains("CorpFiling Admin - Your account has been deactivated.", Db.MailLog());
        }

        [Fact]
        public void DeactivatingARoleClearsThatGrantOnly()
        {
            SiteClient site = Pick(Admin("CorpUsers/corpDeactiveUser.aspx"), "dlSelectUser", "10");
            // Picking user 10 preselects role 3 in the role list.
            Assert.Contains("<option selected=\"selected\" value=\"3\">", site.Html);
            // Another admin picks a user and then the placeholder, which reads no roles, meanwhile.
            Pick(Pick(Admin("CorpUsers/corpDeactiveUser.aspx"), "dlSelectUser", "2"), "dlSelectUser", "0");
            site.Post(new Dictionary<string, string> { { "lstUserRole", "3" }, { "btnDeactiveRole", "Deactivate Role" } });
            Assert.Contains("User Role Deactivated successfully.", site.Alerts());
            Assert.Equal(0, Db.Count("select IsActive from ZALVITRO_USER_ROLE_DESCRIPTION where USER_ID=10 and Domain_Role_ID=3"));
            // Only the chosen grant is cleared; role 1 stays active for the same user.
            Assert.Equal(1, Db.Count("select IsActive from ZALVITRO_USER_ROLE_DESCRIPTION where USER_ID=10 and Domain_Role_ID=1"));
        }

        [Fact]
        public void DeactivatingWithNoUserToPickAsksForOne()
        {
            // Company 500002 has no user to pick, so pressing the deactivate button with nothing
            // selected gives the prompt.
            SiteClient site = SiteClient.Login("500002", "acmeadmin", "Admin@123").Open("CorpUsers/corpDeactiveUser.aspx");
            site.Post(new Dictionary<string, string> { { "btnDeActiveUser", "Deactivate User" } });
            Assert.Contains("Please select user name.", site.Alerts());
        }

        [Fact]
        public void UnlockShowsTheUserThenUnlocksAndMailsThem()
        {
            SiteClient site = Admin("corpUnlockAccount/changeunlockaccount.aspx");
            Assert.Contains("lockedchecker", site.Html);
            // Picking user 7 and submitting fills that user's name and role into the page.
            site.Post(new Dictionary<string, string> { { "dbluserid", "7" }, { "submitid", "Submit" } });
            Assert.Contains("value=\"Kiran Locked\"", site.Html);
            Assert.Contains("Checker", site.Html);
            site.Post(new Dictionary<string, string> { { "UnlockAccountBtn", "Unlock" } });
            Assert.Contains("The account has been unlocked successfully", site.Alerts());
            // The first lock flag and the wrong-attempt count are read as one sum, which must be
            // 0.
            Assert.Equal(0, Db.Count("select ISLOCKED_1 + WRONG_PASSWORD_ATTEMPTS_1 from ZALVITRO_USER_MASTER where USER_ID=7"));
            // The unlocked user drops out of the list of locked users.
            Assert.DoesNotContain("lockedchecker", site.Html);
            Assert.Contains("kiran@demoind.example", Db.MailLog());
            // A user listed for the second lock flag alone is unlocked too.
            site.Post(new Dictionary<string, string> { { "dbluserid", Db.Count("select USER_ID from ZALVITRO_USER_MASTER where LOGIN_ID='secondlock'").ToString() }, { "submitid", "Submit" } });
            site.Post(new Dictionary<string, string> { { "UnlockAccountBtn", "Unlock" } });
            Assert.Equal(0, Db.Count("select ISLOCKED_2 from ZALVITRO_USER_MASTER where LOGIN_ID='secondlock'"));
            Assert.DoesNotContain("secondlock", site.Html);
            site.Post(new Dictionary<string, string> { { "CancelBtn", "Cancel" } });
            // Cancel sends the admin back to home.
            Assert.Contains("/home/index.aspx", site.Url);
        }
    }
}
