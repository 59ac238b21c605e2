/*
 * Covers certificate registration on both registration pages, plus two neighbouring admin pages,
 * driving them through SiteClient with fixture files. Submit uploads File1 together with the
 * btnSubmit field, so each call runs that page's registerCerti. The expected messages depend on
 * the order of checks in registerCerti: the extension test, then the file-exists test, then the
 * status check, then the per-user row test.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace EvroTra.Tests
{
    /// <summary>Certificate registration, the update-financial-year page, the company admin's help and menu.</summary>
    public class CertificateTests
    {
        private static byte[] Cert(string name)
        {
            // Fixture certificates are read from a data folder beside the test binaries.
            return File.ReadAllBytes(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data", name));
        }

        private static SiteClient Submit(SiteClient site, string fileName, byte[] content)
        {
            return site.Upload("File1", fileName, content, new Dictionary<string, string> { { "btnSubmit", "Submit" } });
        }

        [Fact]
        public void CompanyAdminRegistersAValidCertificateOnly()
        {
            SiteClient site = SiteClient.Login("500003", "steeladmin", "Admin@123");
            // Logging in as this company admin lands directly on adminRegisterDC.aspx.
            Assert.Contains("/registerDC/adminRegisterDC.aspx", site.Url);
            Assert.Contains("Not a valid certificate!!! ", Submit(site, "notes.txt", Encoding.ASCII.GetBytes("not a certificate")).Html);
            // The expired certificate has a .cer name, so it passes the extension test and reaches
            // the status check, whose message must mention expiry.
            Assert.Contains("expired", Submit(site, "old.cer", Cert("expired.cer")).Html);
            Submit(site, "signer.cer", Cert("valid.cer"));
            Assert.Contains("/home/index.aspx", site.Url);
            Assert.Equal(1, Db.Count("select count(*) from ADD_CERTIFILE a, ZALVITRO_USER_MASTER u where a.USER_ID=u.USER_ID and u.LOGIN_ID='steeladmin' and a.USER_TYPE=1 and a.CERTIFILENAME like '%signer_500003.cer'"));
            // A second upload with the same name is refused by the file-exists test, before the
            // status check or the row lookup.
            Assert.Contains("Certificate Already Exist...", Submit(site.Open("registerDC/adminRegisterDC.aspx"), "signer.cer", Cert("valid.cer")).Html);
        }

        [Fact]
        public void UserRegistersThenReplacesACertificate()
        {
            SiteClient site = SiteClient.Login("500001", "demomaker", "Maker@123").Open("registerDC/registerDigiCert.aspx");
            // This certificate is not issued to the maker's address, so the status check rejects
            // it and nothing is stored.
            Assert.Contains("Invalid certificate: it is not issued to maker@demoind.example.", Submit(site, "maker.cer", Cert("valid.cer")).Html);
            Assert.Contains("Certificate Added Successfully!!", Submit(site, "maker.cer", Cert("maker.cer")).Html);
            Assert.Equal(1, Db.Count("select count(*) from ADD_CERTIFILE where USER_ID=2 and USER_TYPE=2 and CERTIFILENAME like '%maker_500001.cer'"));
            // Repeating the same file name reaches the existing-file branch, where the USER_TYPE 2
            // row holding that path blocks it.
            Assert.Contains("This Certificate is already assigned to you or a checker", Submit(site, "maker.cer", Cert("maker.cer")).Html);
            // A new file name with the same content finds the user's existing row and asks whether
            // to update it; btnUpdate then switches CERTIFILENAME to the new path.
            Submit(site, "maker2.cer", Cert("maker.cer"));
            Assert.Contains("Do you want to update the existing Certificate.", site.Html);
            site.Post(new Dictionary<string, string> { { "btnUpdate", "Update" } });
            Assert.Contains("Certificate Updated Successfully.", site.Html);
            Assert.Equal(1, Db.Count("select count(*) from ADD_CERTIFILE where USER_ID=2 and CERTIFILENAME like '%maker2_500001.cer'"));
        }

        [Fact]
        public void UpdateFinancialYearOpensBehindTheSessionCheck()
        {
            Assert.EndsWith("/login/LogincompanyUser.aspx", new SiteClient().Get("UpdateFinancialYear/AdminpageForUploadINs_UploadUniversalistingpage.aspx").Location);
            SiteClient site = SiteClient.Login("500001", "demoadmin", "Admin@123");
            // Even after a login, the client returned by LoginTests.SessionOnly is still
            // redirected to the login page.
            Assert.EndsWith("/login/LogincompanyUser.aspx", LoginTests.SessionOnly(site).Get("UpdateFinancialYear/AdminpageForUploadINs_UploadUniversalistingpage.aspx").Location);
            site = SiteClient.Login("500001", "demoadmin", "Admin@123").Open("UpdateFinancialYear/AdminpageForUploadINs_UploadUniversalistingpage.aspx");
            Assert.Contains("name=\"txtPfromDate\"", site.Html);
            Assert.Contains("name=\"txtCtoDate\"", site.Html);
            site.Post(new Dictionary<string, string> { { "txtPfromDate", "01/04/2025" }, { "txtCtoDate", "2026-03-31" }, { "btnSubmit", "Submit" } });
            // Only the ISO-style date is rejected, so the format message appears exactly once.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(site.Html, "Enter the date as dd/mm/yyyy"));
        }

        [Fact]
        public void CertificateHelpShowsTheAdminsMenu()
        {
            SiteClient site = SiteClient.Login("500002", "acmeadmin", "Admin@123").Open("help/helpDC.aspx");
            Assert.Contains("Help - Digital Certificate", site.Html);
            Assert.Contains("../registerDC/adminRegisterDC.aspx", site.Html);
        }
    }
}
