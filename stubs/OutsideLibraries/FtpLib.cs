// Stand-in for FtpLib's FTPFactory: hands the FTP work on to the FluentFTP package.
namespace FtpLib
{
    using System;
    using System.Linq;
    using FluentFTP;

    public class FTPFactory
    {
        private string remoteHost, remoteUser, remotePass;
        private string remotePath = "/";
        private bool debug;
        private FtpClient client;

        public void setDebug(bool debug) { this.debug = debug; }
        public void setRemoteHost(string host) { remoteHost = host; }
        public void setRemoteUser(string user) { remoteUser = user; }
        public void setRemotePass(string pass) { remotePass = pass; }

        public void login()
        {
            client = new FtpClient(remoteHost, remoteUser, remotePass);
            client.Connect();
            if (debug) Console.WriteLine("FTP: logged in to " + remoteHost + " as " + remoteUser);
        }

        public void chdir(string path)
        {
            client.SetWorkingDirectory(path);
            remotePath = client.GetWorkingDirectory();
        }

        /// <summary>The names in the current folder that match the mask (* and ? wildcards).</summary>
        public string[] getFileList(string mask)
        {
            string pattern = "^" + System.Text.RegularExpressions.Regex.Escape(mask).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return client.GetNameListing(remotePath).Select(n => System.IO.Path.GetFileName(n))
                .Where(n => System.Text.RegularExpressions.Regex.IsMatch(n, pattern)).ToArray();
        }

        public void setBinaryMode(bool binary)
        {
            client.Config.UploadDataType = binary ? FtpDataType.Binary : FtpDataType.ASCII;
        }

        /// <summary>Uploads the local file under its own name into the current remote folder.</summary>
        public void upload(string localFile)
        {
            string name = System.IO.Path.GetFileName(localFile.Replace('\\', '/'));
            FtpStatus status = client.UploadFile(localFile, remotePath.TrimEnd('/') + "/" + name);
            if (status == FtpStatus.Failed) throw new Exception("Upload of " + name + " failed");
        }

        public void close()
        {
            client.Disconnect();
            client.Dispose();
        }
    }
}
