/*
 * Exercises the checker's corporate announcement page end to end through SiteClient. One test
 * checks the rendered details of announcement 3. Another approves announcement 1 and checks the
 * stored flag, the generated XML file and the mail log, and a third rejects announcement 2 with a
 * comment.
 */
using System.Collections.Generic;
using Xunit;

namespace EvroTra.Tests
{
    /// <summary>Viewing, approving and rejecting a corporate announcement.</summary>
    public class AnnouncementTests
    {
        /// <summary>
        /// Each call logs in again as the demo checker, so every SiteClient has its own session;
        /// the company name and code travel in the query string.
        /// </summary>
        private static SiteClient Open(int id)
        {
            return SiteClient.Login("500001", "demochecker", "Checker@123")
                .Open("checkerModule/CorporateAnnouncement.aspx?aid=" + id + "&cName=Demo+Industries+Ltd&cCode=500001");
        }

        [Fact]
        public void AnnouncementShowsItsTypeMeetingAndAgenda()
        {
            SiteClient site = Open(3);
            Assert.Contains("Outcome of Board Meeting", site.Html);
            Assert.Contains("Nov 13, 2026", site.Html);
            Assert.Contains("Dividend", site.Html);
            Assert.Contains("Interim dividend declared", site.Html);
        }

        [Fact]
        public void ApprovingWritesArchivesAndRecordsTheXmlAndMails()
        {
            SiteClient site = Open(1);
            // A second announcement is opened in a separate session before the post, so the
            // assertions show that approving one leaves the other's Is_Verified at 0.
            Open(3); // another checker opens another announcement meanwhile
            site.Post(new Dictionary<string, string> { { "cmdApprove", "Approve" } });
            Assert.Contains("Corporate announcement has been approved successfully", site.Alerts());
            Assert.Equal(1, Db.Count("select Is_Verified from ZALVITRO_CORP_ANNOUNCEMENTS where Announcement_ID=1"));
            Assert.Equal(0, Db.Count("select Is_Verified from ZALVITRO_CORP_ANNOUNCEMENTS where Announcement_ID=3"));
            // The approved file name is read back from the row and must start with Ann_ plus the
            // company code; its content is then checked in the ApprovedFiles folder.
            string file = (string)Db.Scalar("select XML_FILE_NAME from ZALVITRO_CORP_ANNOUNCEMENTS where Announcement_ID=1");
            Assert.StartsWith("Ann_500001_", file);
            string xml = Db.RunFile("c:/XMLFiles/ApprovedFiles/" + file);
            Assert.Contains("Demo Industries Ltd announces Financial Results on Nov 12, 2026", xml);
            Assert.Contains("<![CDATA[ Interim dividend]]>", xml);
            Assert.Contains("CorpFiling Admin - Verification of announcement", Db.MailLog());
        }

        [Fact]
        public void RejectingRecordsTheCommentAndMails()
        {
            // Post sends the reject button together with the comment, and the row must then hold
            // Is_Rejected=1 with that comment.
            SiteClient site = Open(2).Post(new Dictionary<string, string> { { "cmdReject", "Reject" }, { "txtComment", "Not an announcement" } });
            Assert.Contains("Corporate announcement has been rejected", site.Alerts());
            Assert.Equal("Not an announcement", Db.Scalar("select ZALVITRO_COMMENTS from ZALVITRO_CORP_ANNOUNCEMENTS where Announcement_ID=2 and Is_Rejected=1"));
            Assert.Contains("CorpFiling Admin - Rejection of announcement", Db.MailLog());
        }
    }
}
