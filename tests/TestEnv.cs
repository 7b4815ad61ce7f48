using System;
using System.IO;

namespace BackEnd.Tests
{
    /// <summary>
    /// Where the servers that .ci/run starts are found, and a fresh folder for each test.
    /// </summary>
    static class TestEnv
    {
        public const string FtpServer = "127.0.0.1";
        public const int FtpPort = 2121;
        public const string FtpUser = "bakftp";
        public const string FtpPassword = "bakftp-pass";
        public const string FtpHome = "/srv/bakftp";
        public const string FtpFolder = "backups";
        public const string SmtpServer = "127.0.0.1";
        public const string MailDir = "/tmp/backend-mail";
        public const string TempShare = "bakshare";

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "backend-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Text of the mails that arrived after the given time.</summary>
        public static string MailsSince(DateTime since)
        {
            string all = "";
            foreach (string f in Directory.GetFiles(Path.Combine(MailDir, "new")))
                if (File.GetLastWriteTimeUtc(f) >= since.AddSeconds(-1))
                    all += File.ReadAllText(f);
            return all;
        }
    }
}
