/*
 * Tests BakUtils' Crypto, FTPOps and ExecBak.SendMailAck against the FTP server and mail folder
 * that TestEnv names. TestFtp sets an FTPOps to the test server and user, and each FTP test adds a
 * folder or a file to it. The mail test sends a message with a unique text and then looks for it
 * among the mails that arrived since the test began.
 */
using System;
using System.IO;
using BakUtils;
using Xunit;

namespace BackEnd.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void CryptoRoundTripsAPassword()
        {
            Crypto c = new Crypto();
            string secret = "pa55 wörd with a long enough tail to need two RSA blocks";
            string enc = c.EncryptString(secret);
            Assert.DoesNotContain("wörd", enc);
            // A second Crypto instance decrypts the text, so decrypting does not need the instance
            // that encrypted.
            Assert.Equal(secret, new Crypto().DecryptString(enc));
        }

        /// <summary>FTPOps set to the test FTP server and its user.</summary>
        static FTPOps TestFtp()
        {
            FTPOps ftp = new FTPOps();
            ftp.ftpServer = TestEnv.FtpServer;
            ftp.ftpPort = TestEnv.FtpPort;
            ftp.ftpUser = TestEnv.FtpUser;
            ftp.ftpPassword = TestEnv.FtpPassword;
            return ftp;
        }

        [Fact]
        public void FtpChecksServerAndFolder()
        {
            string err;
            // An FTPOps with no server set fails its check with this exact message.
            Assert.False(new FTPOps().VerificaServerFTP(out err));
            Assert.Equal("FTP Server not set", err);

            FTPOps ftp = TestFtp();
            // err is passed as the assertion's message, so a failure shows the FTP error.
            Assert.True(ftp.VerificaServerFTP(out err), err);
            ftp.folder = TestEnv.FtpFolder;
            Assert.True(ftp.CheckDirectory(out err), err);
            ftp.folder = "no-such-folder";
            Assert.False(ftp.CheckDirectory(out err));
        }

        [Fact]
        public void FtpSendsAFileOver2GiB()
        {
            string file = Path.Combine(TestEnv.NewFolder(), "Large.bk");
            using (FileStream f = File.Create(file))
                f.SetLength((1L << 31) + 1);
            string err;
            try
            {
                Assert.True(TestFtp().SendFileOverFTP(file, out err), err);
                Assert.Equal((1L << 31) + 1, new FileInfo(Path.Combine(TestEnv.FtpHome, "Large.bk")).Length);
            }
            finally
            {
                // The finally block removes the local file and the uploaded copy, over 2 GiB each,
                // even when the upload or the check fails.
                File.Delete(file);
                File.Delete(Path.Combine(TestEnv.FtpHome, "Large.bk"));
            }
        }

        [Fact]
        public void MailAckArrivesWithTheMessage()
        {
            // UTC is taken because MailsSince compares with UTC file write times.
            DateTime start = DateTime.UtcNow;
            // A fresh Guid in the text tells this mail apart from any others in the folder.
            string text = "backup note " + Guid.NewGuid().ToString("N");
            Assert.True(new ExecBak().SendMailAck(TestEnv.SmtpServer, "backup@example.test", "backup", "secret",
                "ops@example.test", text));
            string mails = TestEnv.MailsSince(start);
            Assert.Contains(text, mails);
            Assert.Contains("ops@example.test", mails);
        }
    }
}
