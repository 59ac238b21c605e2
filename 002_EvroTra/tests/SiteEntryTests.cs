/*
 * Checks that requesting index.aspx without a session answers with a 302 redirect to the company
 * user login page.
 */
using Xunit;

namespace EvroTra.Tests
{
    public class SiteEntryTests
    {
        [Fact]
        public void IndexWithNoSessionRedirectsToLogin()
        {
            SiteClient site = new SiteClient().Get("index.aspx");
            Assert.Equal(302, site.Status);
            Assert.EndsWith("/login/LogincompanyUser.aspx", site.Location);
        }
    }
}
