using System;
using System.Data.SqlClient;
using System.IO;

namespace EvroTra.Tests
{
    /// <summary>Reads what the site wrote: the database (through the SQL Server stand-in) and the run folder.</summary>
    public static class Db
    {
        public const string ConnectionString = "Data Source=127.0.0.1,1433;Initial Catalog=EvroTra;User ID=evrotra;Password=evrotra";

        public static object Scalar(string sql, params object[] values)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public static int Count(string sql, params object[] values)
        {
            return Convert.ToInt32(Scalar(sql, values));
        }

        /// <summary>The run folder of scripts/start.sh (mail log, FTP uploads, c:/XMLFiles).</summary>
        public static string RunFolder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("EVROTRA_RUN");
                if (dir != null) return dir;
                for (dir = AppDomain.CurrentDomain.BaseDirectory; !Directory.Exists(Path.Combine(dir, ".run")); dir = Path.GetDirectoryName(dir)) { }
                return Path.Combine(dir, ".run");
            }
        }

        /// <summary>The text of a file the site wrote, by its path under the run folder.</summary>
        public static string RunFile(string path)
        {
            return File.ReadAllText(Path.Combine(RunFolder, path));
        }

        public static string MailLog()
        {
            string path = Path.Combine(RunFolder, "logs", "smtp.log");
            using (FileStream f = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader r = new StreamReader(f))
                return r.ReadToEnd();
        }
    }
}
