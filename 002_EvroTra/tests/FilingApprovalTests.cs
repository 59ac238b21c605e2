/*
 * Drives the checker's three approval pages through SiteClient and checks what each approval or
 * rejection leaves behind: the alert shown, the verified or rejected flag and stored comment in
 * the master table, the archived XML and the mail log. Approvals are checked through the Archived
 * helper, which looks up the file name recorded for the row, checks its prefix of file kind and
 * company code, and reads that file from the approved-files path. Each test works on its own
 * filing id, so tests do not share a row.
 */
using System.Collections.Generic;
using Xunit;

namespace EvroTra.Tests
{
    /// <summary>Viewing, approving and rejecting compliance reports, insider trading forms and shareholding patterns.</summary>
    public class FilingApprovalTests
    {
        /// <summary>
        /// Reads the recorded XML file name for the row with the given key, fails unless it starts
        /// with the prefix, and returns what Db.RunFile gives for that name under the
        /// approved-files path. The id is an int, so concatenating it into the query adds only
        /// digits.
        /// </summary>
        private static string Archived(string table, string key, int id, string prefix)
        {
            string file = (string)Db.Scalar("select XML_FILE_NAME from " + table + " where " + key + "=" + id);
            Assert.StartsWith(prefix, file);
            return Db.RunFile("c:/XMLFiles/ApprovedFiles/" + file);
        }

        [Fact]
        public void ComplianceReportShowsItsItemsAndAnswers()
        {
            SiteClient site = SiteClient.Checker("approveFilings/ComplianceReport.aspx?ComplianceID=3");
            Assert.Contains("Demo Industries Ltd", site.Html);
            Assert.Contains("Audit committee & its meetings", site.Html);
            Assert.Contains("Met three times", site.Html);
        }

        [Fact]
        public void ApprovingAComplianceReportWritesArchivesAndMails()
        {
            // The second argument to Press is empty for approvals; the reject tests pass their
            // reason there and find it stored as the comment.
            SiteClient site = SiteClient.Checker("approveFilings/ComplianceReport.aspx?ComplianceID=1").Press("cmdApprove", "");
            Assert.Contains("Compliance Report Approved. File Created Successfully", site.Alerts());
            Assert.Equal(1, Db.Count("select IS_VERIFIED from ZALVITRO_QTRLY_COMPLIANCE_MASTER where COMPLIANCE_ID=1"));
            string xml = Archived("ZALVITRO_QTRLY_COMPLIANCE_MASTER", "COMPLIANCE_ID", 1, "Cmr_500001_");
            // Plain values go into the archived XML as element text, while free text sits inside
            // CDATA sections.
            Assert.Contains("<QuarterEnd>30-09-2026</QuarterEnd>", xml);
            Assert.Contains("<Disclosures><Label><![CDATA[Disclosures to the board]]></Label>", xml);
            Assert.Contains("<ComplianceStatus><![CDATA[No]]></ComplianceStatus><Remarks><![CDATA[Due next quarter]]>", xml);
            Assert.Contains("The compliance report filed by you has been verified", Db.MailLog());
        }

        [Fact]
        public void RejectingAComplianceReportKeepsTheCommentAndMails()
        {
            SiteClient.Checker("approveFilings/ComplianceReport.aspx?ComplianceID=2").Press("cmdReject", "Vacancy not disclosed");
            // The comment is read only from a row also flagged rejected, so the flag and the
            // comment are checked together.
            Assert.Equal("Vacancy not disclosed", Db.Scalar("select ZALVITRO_COMMENTS from ZALVITRO_QTRLY_COMPLIANCE_MASTER where COMPLIANCE_ID=2 and IS_REJECTED=1"));
            Assert.Contains("CorpFiling Admin - Rejection of Compliance Report", Db.MailLog());
        }

        [Fact]
        public void InsiderTradingShowsTheFormWithItsRecordsAndValues()
        {
            SiteClient site = SiteClient.Checker("approveFilings/InsiderTrading.aspx?FILING_ID=3");
            Assert.Contains("Form C", site.Html);
            Assert.Contains("Regulation 13(4)", site.Html);
            Assert.Contains("NumberOfShares", site.Html);
            // The form's records appear as table rows, with the share count and the date in
            // adjacent cells.
            Assert.Contains("<td>7000</td><td>06-Nov-2026</td>", site.Html);
        }

        [Fact]
        public void ApprovingAnInsiderTradingFormWritesArchivesAndMails()
        {
            SiteClient site = SiteClient.Checker("approveFilings/InsiderTrading.aspx?FILING_ID=1").Press("cmdApprove", "");
            Assert.Contains("Insider Trading Form C Has Been Approved.File Created Successfully", site.Alerts());
            Assert.Equal(1, Db.Count("select IsVerified from ITF_FILING_MASTER where FILING_ID=1"));
            Assert.Contains("<![CDATA[Meena Director]]>", Archived("ITF_FILING_MASTER", "FILING_ID", 1, "IT_500001_"));
            Assert.Contains("CorpFiling Admin - Verification of Insider Trading Form C", Db.MailLog());
            // A scrip code below 500000 is filed as the code plus 400000, under the name that is archived.
            SiteClient.Checker("approveFilings/InsiderTrading.aspx?FILING_ID=5").Press("cmdApprove", "");
            // For instance a code of 400001 plus 400000 gives 800001, the code this prefix
            // expects.
            Assert.Contains("<![CDATA[Mohan Mills]]>", Archived("ITF_FILING_MASTER", "FILING_ID", 5, "IT_800001_"));
        }

        [Fact]
        public void RejectingAnInsiderTradingFormMails()
        {
            SiteClient site = SiteClient.Checker("approveFilings/InsiderTrading.aspx?FILING_ID=2").Press("cmdReject", "Wrong form");
            // The double space in this alert text is matched exactly as it stands.
            Assert.Contains("Insider Trading  Form C Has Been Rejected.", site.Alerts());
            Assert.Equal(1, Db.Count("select IsRejected from ITF_FILING_MASTER where FILING_ID=2"));
            Assert.Contains("CorpFiling Admin - Rejection of Insider Trading Form C", Db.MailLog());
        }

        [Fact]
        public void ShareholdingPatternShowsHeadlinesCategoriesAndValues()
        {
            SiteClient site = SiteClient.Checker("approveFilings/ShareholdingPattern.aspx?Filling_id=3");
            Assert.Contains("Mar 31, 2026", site.Html);
            Assert.Contains("<b>(B)</b></td><td><b>Public shareholding</b></td><td>1842</td><td>2800000", site.Html);
            Assert.Contains("Meena Director</td><td>2200000</td><td>22.00", site.Html);
            Assert.Contains("II(b)", site.Html);
            Assert.Contains("Beta Investments</td><td>GDR</td><td>200000", site.Html);
        }

        [Fact]
        public void ApprovingAShareholdingPatternWritesArchivesAndMails()
        {
            SiteClient site = SiteClient.Checker("approveFilings/ShareholdingPattern.aspx?Filling_id=1").Press("cmdApprove", "");
            Assert.Contains("Shareholding Approved. File Created Successfully", site.Alerts());
            Assert.Equal(1, Db.Count("select IsVerified from ZALVITRO_SHAREHOLDING_MASTER where FILLING_ID=1"));
            string xml = Archived("ZALVITRO_SHAREHOLDING_MASTER", "FILLING_ID", 1, "Sch_500001_");
            Assert.Contains("<NameOfShareHolder>Alpha Holdings</NameOfShareHolder><NoOfShares>400000</NoOfShares>", xml);
            // An ampersand in a value is written as the &amp; entity, and the Row element carries
            // its label and category code as attributes.
            Assert.Contains("<TypeOfOutstandingDR>Global Depository Receipts &amp; Notes</TypeOfOutstandingDR>", xml);
            Assert.Contains("<Row Label = 'Shareholding of Promoter and Promoter Group' CategoryCode = '(A)'", xml);
            // Parsing the whole file throws unless it is well-formed XML, so this checks escaping
            // throughout, not only in the matched fragments.
            System.Xml.Linq.XDocument.Parse(xml);
            Assert.Contains("The Shareholding Pattern filed by you has been verified", Db.MailLog());
            // When the XML file cannot be written, no file name is recorded.
            string folder = System.IO.Path.Combine(Db.RunFolder, "c:", "XMLFiles");
            System.IO.Directory.Move(folder, folder + ".away");
            try
            {
                site = SiteClient.Checker("approveFilings/ShareholdingPattern.aspx?Filling_id=5").Press("cmdApprove", "");
            }
            finally
            {
                // Moving the folder back in finally lets later tests archive again even if the
                // approval throws.
                System.IO.Directory.Move(folder + ".away", folder);
            }
            // The approval must not report success when the file could not be created.
            Assert.DoesNotContain("Shareholding Approved. File Created Successfully", site.Alerts());
            Assert.Equal(1, Db.Count("select count(*) from ZALVITRO_SHAREHOLDING_MASTER where FILLING_ID=5 and XML_FILE_NAME is null"));
        }

        [Fact]
        public void RejectingAShareholdingPatternKeepsTheCommentAndMails()
        {
            SiteClient.Checker("approveFilings/ShareholdingPattern.aspx?Filling_id=2").Press("cmdReject", "Totals differ");
            // Reading the comment only where IsRejected=1 ties the stored comment to the rejection
            // flag.
            Assert.Equal("Totals differ", Db.Scalar("select ZALVITRO_COMMENTS from ZALVITRO_SHAREHOLDING_MASTER where FILLING_ID=2 and IsRejected=1"));
            // The rejection mail quotes the comment right after "Reason for rejection :", with no
            // space after the colon.
            Assert.Contains("Reason for rejection :Totals differ", Db.MailLog());
        }
    }
}
