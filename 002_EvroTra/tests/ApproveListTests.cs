/*
 * Drives the checker's approve list and the factsheet and results review pages through SiteClient,
 * covering both what they display and the approve and reject actions. The list test checks the
 * link each filing type produces and that the dgsast grid pages. The display tests check how
 * filing 3 is rendered. The action tests use Press with a button name and a comment, then check
 * the alert, the flags in the filing tables, the XML file named with a prefix and the company
 * code, and the mail log.
 */
using System.Collections.Generic;
using Xunit;

namespace EvroTra.Tests
{
    /// <summary>The approve list, and approving or rejecting company factsheets and results.</summary>
    public class ApproveListTests
    {
        [Fact]
        public void ApproveListLinksEachPendingFilingAndPagesItsGrids()
        {
            SiteClient site = SiteClient.Checker("ApproveList/ApproveList.aspx");
            // Filing 3 of each kind must link to its own review page, with the id in the query
            // parameter that page reads, and that parameter name differs from page to page.
            Assert.Contains("href=\"dummyFiling.aspx?Filingid=3\"", site.Html);
            Assert.Contains("href=\"CompanyFactsheet.aspx?Filingid=3\"", site.Html);
            // The announcement link is single-quoted, and its ampersands appear HTML-encoded.
            Assert.Contains("href='../checkerModule/CorporateAnnouncement.aspx?aid=3&amp;cName=Demo+Industries+Ltd&amp;cCode=500001'", site.Html);
            Assert.Contains("href=\"../approveFilings/ComplianceReport.aspx?ComplianceID=3\"", site.Html);
            Assert.Contains("href=\"../approveFilings/InsiderTrading.aspx?FILING_ID=3\"", site.Html);
            Assert.Contains("href=\"../approveFilings/ShareholdingPattern.aspx?Filling_id=3\"", site.Html);
            Assert.Contains("Alpha Holdings", site.Html);
            // One holder appears only on the first page of the dgsast grid and the other only
            // after clicking that grid's encoded > pager link, so the two are on different pages.
            Assert.DoesNotContain("Zeta Partners", site.Html);
            site.Click("&gt;", "dgsast");
            Assert.Contains("Zeta Partners", site.Html);
            Assert.DoesNotContain("Alpha Holdings", site.Html);
        }

        [Fact]
        public void FactsheetShowsItsItemsAndDirectors()
        {
            SiteClient site = SiteClient.Checker("ApproveList/CompanyFactsheet.aspx?Filingid=3");
            Assert.Contains("Demo Industries Ltd", site.Html);
            // Filing 3's values are stored in reverse order, one holds an ampersand, one director is inactive.
            Assert.Contains("Company Identification Number</td><td>U99999MH2000PLC000001", site.Html);
            // The ampersand in the stored address must be HTML-encoded in the page.
            Assert.Contains("Demo Road &amp; Bridge Street", site.Html);
            Assert.Contains("<b>Details of Chairman</b>", site.Html);
            Assert.Contains("Vikram Independent", site.Html);
            // The inactive director must be left out of the page.
            Assert.DoesNotContain("Former Director", site.Html);
        }

        [Fact]
        public void ApprovingAFactsheetWritesUploadsArchivesAndMails()
        {
            // Press clicks cmdApprove with an empty comment.
            SiteClient site = SiteClient.Checker("ApproveList/CompanyFactsheet.aspx?Filingid=1").Press("cmdApprove", "");
            Assert.Contains("Company Factsheet has been approved successfully and Uploaded Successfully", site.Alerts());
            Assert.Equal(1, Db.Count("select IS_VERIFIED from ZALVITRO_COMPANY_FACTSHEET_test where FILING_ID=1"));
            string file = (string)Db.Scalar("select XML_FILE_NAME from ZALVITRO_COMPANY_FACTSHEET_test where FILING_ID=1");
            Assert.StartsWith("Cfs_500001_", file);
            string xml = Db.RunFile("c:/XMLFiles/ApprovedFiles/" + file);
            Assert.Contains("<CompanyName> <![CDATA[Demo Industries Ltd]]>", xml);
            Assert.Contains("<DesignatedEMailAddressAsPerClause47C>investors@demoind.example</DesignatedEMailAddressAsPerClause47C>", xml);
            // The archived XML and the copy in the ftp folder must match exactly, so the upload
            // sends the file unchanged.
            Assert.Equal(xml, Db.RunFile("ftp/" + file));
            Assert.Contains("CorpFiling Admin - Verification of Company Factsheet", Db.MailLog());
        }

        [Fact]
        public void RejectingAFactsheetMailsTheReason()
        {
            // The reason passed to Press must appear in the mail after the fixed rejection prefix.
            SiteClient site = SiteClient.Checker("ApproveList/CompanyFactsheet.aspx?Filingid=2").Press("cmdReject", "Address missing");
            Assert.Contains("Company Factsheet has been rejected", site.Alerts());
            Assert.Equal(1, Db.Count("select IS_REJECTED from ZALVITRO_COMPANY_FACTSHEET_test where FILING_ID=2"));
            Assert.Contains("Reason for rejection :Address missing", Db.MailLog());
        }

        [Fact]
        public void ResultsFilingShowsPeriodsValuesSegmentsAndNotes()
        {
            SiteClient site = SiteClient.Checker("ApproveList/dummyFiling.aspx?Filingid=3");
            Assert.Contains("<b><i>Date To</i></b></td><td>30-Jun-2026", site.Html);
            // The second period holds no values: its cells are empty.
            Assert.Contains("Net Sales / Income from Operations</td><td>1149.5</td><td> </td>", site.Html);
            Assert.Contains("Textiles</td><td>449.5", site.Html);
            Assert.Contains("Revised filing.", site.Html);
            // The filing's own period description must appear on the page.
            Assert.Contains("Quarter ended June 2026 (revised)", site.Html);
            Assert.Contains("Pune", site.Html);
        }

        [Fact]
        public void ApprovingResultsWritesAndArchivesTheXmlAndMails()
        {
            // Approval stores the entered comment together with VERIFIED=1 in
            // ZALVITRO_FILING_MASTER.
            SiteClient site = SiteClient.Checker("ApproveList/dummyFiling.aspx?Filingid=1").Press("cmdApprove", "Looks fine");
            Assert.Contains("Result has been approved successfully", site.Alerts());
            Assert.Equal("Looks fine", Db.Scalar("select ZALVITRO_COMMENTS from ZALVITRO_FILING_MASTER where FILING_ID=1 and VERIFIED=1"));
            string file = (string)Db.Scalar("select XML_FILE_NAME from ZALVITRO_FILING_MASTER where FILING_ID=1");
            Assert.StartsWith("Rst_500001_", file);
            string xml = Db.RunFile("c:/XMLFiles/ApprovedFiles/" + file);
            Assert.Contains("<QtrCode>127.5</QtrCode>", xml);
            // An empty second period is written as an empty Period2 attribute rather than being
            // left out.
            Assert.Contains("<Row Label='Net Profit / (Loss)' Period1='305.75' Period2=''", xml);
            // Text written into the XML is escaped, so the ampersand appears as &amp;.
            Assert.Contains("<Comments>Half year &amp; to date</Comments>", xml);
            Assert.Contains("CorpFiling Admin - Verification of result", Db.MailLog());
        }

        [Fact]
        public void RejectingResultsAsksForARefilingAndMailsTheReason()
        {
            SiteClient site = SiteClient.Checker("ApproveList/dummyFiling.aspx?Filingid=2").Press("cmdReject", "Wrong quarter");
            Assert.Contains("Result has been rejected", site.Alerts());
            Assert.Equal(1, Db.Count("select REJECTED from ZALVITRO_FILING_MASTER where FILING_ID=2"));
            // Rejecting a result must also leave exactly one refiling row for the filing, flagged
            // IS_REFILE=1.
            Assert.Equal(1, Db.Count("select count(*) from ZALVITRO_REFILING_MASTER where FILING_ID=2 and IS_REFILE=1"));
            Assert.Contains("Reason for rejection :Wrong quarter", Db.MailLog());
        }
    }
}
