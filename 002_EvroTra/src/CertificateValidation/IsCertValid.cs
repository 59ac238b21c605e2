namespace CertificateValidation
{
    using System;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Checks an uploaded certificate before it is registered for a user.
    /// </summary>
    public class IsCertValid
    {
        /// <summary>
        /// "Valid" for a certificate within its validity period that, where an email is given, is
        /// issued to that email; otherwise a message that says why it is refused.
        /// </summary>
        public static string CheckCertificateStatus(string certFile, string email, string userId)
        {
            X509Certificate2 cert;
            try
            {
                cert = new X509Certificate2(certFile);
            }
            catch (Exception)
            {
                return "Invalid certificate: the file could not be read as a certificate.";
            }
            DateTime now = DateTime.Now;
            if (now < cert.NotBefore)
                return "Invalid certificate: it is not valid before " + cert.NotBefore.ToString("dd-MMM-yyyy") + ".";
            if (now > cert.NotAfter)
                return "Invalid certificate: it expired on " + cert.NotAfter.ToString("dd-MMM-yyyy") + ".";
            if (email != null && email.Trim() != "")
            {
                string certEmail = cert.GetNameInfo(X509NameType.EmailName, false);
                if (string.Compare(certEmail, email.Trim(), true) != 0)
                    return "Invalid certificate: it is not issued to " + email.Trim() + ".";
            }
            return "Valid";
        }
    }
}
