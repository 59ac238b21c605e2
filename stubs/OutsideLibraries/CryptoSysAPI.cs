// Stand-in for the CryptoSys API's Md5 class: the MD5 of the text added, as lowercase hex.
namespace CryptoSysAPI
{
    using System.Text;

    public class Md5
    {
        private StringBuilder data = new StringBuilder();

        public static Md5 Instance()
        {
            return new Md5();
        }

        public void Init()
        {
            data.Length = 0;
        }

        public void AddData(string text)
        {
            data.Append(text);
        }

        public string HexDigest()
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(data.ToString())))
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }
    }
}
