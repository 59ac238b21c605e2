/*
 * Returns a fresh random string on each call: 20 bytes from RNGCryptoServiceProvider,
 * Base64-encoded into 28 characters. Each call creates and disposes its own provider.
 */
namespace GeneratingSaltlb
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public class generatingsalt
    {
        private RNGCryptoServiceProvider rgen;
        private string saltstring;
        public generatingsalt()
        {
            saltstring = "";
        }

        public string returnrandomstring()
        {
            {
                byte[] saltarray = new byte[20];
                using (rgen = new RNGCryptoServiceProvider())
                    rgen.GetBytes(saltarray);
                string randomstring = System.Convert.ToBase64String(saltarray);
                return randomstring;
            }
        }
    }
}
