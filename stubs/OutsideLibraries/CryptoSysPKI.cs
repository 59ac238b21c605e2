// Stand-in for CryptoSys PKI's X509 class: reads a certificate file through .NET's X509 classes.
namespace CryptoSysPKI
{
    using System.Security.Cryptography.X509Certificates;

    public class X509
    {
        /// <summary>The serial number of the certificate in the file, as lowercase hex.</summary>
        public static string CertSerialNumber(string certFile)
        {
            return new X509Certificate2(certFile).SerialNumber.ToLowerInvariant();
        }
    }
}
