using System;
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
            Assert.Equal(secret, new Crypto().DecryptString(enc));
        }

        [Fact]
        public void FtpChecksServerAndFolder()
        {
            FTPOps ftp = new FTPOps();
            string err;
            Assert.False(ftp.VerificaServerFTP(out err));
            Assert.Equal("FTP Server not set", err);

            ftp.ftpServer = TestEnv.FtpServer;
            ftp.ftpPort = TestEnv.FtpPort;
            ftp.ftpUser = TestEnv.FtpUser;
            ftp.ftpPassword = TestEnv.FtpPassword;
            Assert.True(ftp.VerificaServerFTP(out err), err);
            ftp.folder = TestEnv.FtpFolder;
            Assert.True(ftp.CheckDirectory(out err), err);
            ftp.folder = "no-such-folder";
            Assert.False(ftp.CheckDirectory(out err));
        }

        [Fact]
        public void MailAckArrivesWithTheMessage()
        {
            DateTime start = DateTime.UtcNow;
            string text = "backup note " + Guid.NewGuid().ToString("N");
            Assert.True(new ExecBak().SendMailAck(TestEnv.SmtpServer, "backup@example.test", "backup", "secret",
                "ops@example.test", text));
            string mails = TestEnv.MailsSince(start);
            Assert.Contains(text, mails);
            Assert.Contains("ops@example.test", mails);
        }
    }
}
