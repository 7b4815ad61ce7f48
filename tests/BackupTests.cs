/*
 * End-to-end tests of ExecBak.PerformBackup against the SQL server process, FTP server, temp share
 * and mail folder that TestEnv names. Settings and Job build an AppSettings and a JobType with the
 * local folder, FTP and mail confirmation all switched on, and each test changes one part. Results
 * are checked in the saved files, the mails in TestEnv.MailDir and the entries of the
 * "BakSQLOverFTP" event log. In these tests the out flag partial is true whenever copies were
 * made, even when the run as a whole fails, and false when the database is missing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using BakUtils;
using Xunit;

namespace BackEnd.Tests
{
    public class BackupTests
    {
        public BackupTests()
        {
            // xUnit makes a new instance for each test, so this runs before every test.
            // StartSqlServer only starts the process on its first call.
            TestEnv.StartSqlServer();
        }

        static AppSettings Settings()
        {
            AppSettings s = new AppSettings();
            s.DefaultTempSharedFolder = TestEnv.TempShare;
            s.SMTPServer = TestEnv.SmtpServer;
            s.EMailExpeditor = "backup@example.test";
            s.EMailExpeditorUserName = "backup";
            s.EMailExpeditorPassword = "secret";
            return s;
        }

        static JobType Job(string database, string folder)
        {
            JobType j = new JobType();
            j.Clean();
            j.sqlConnData.sqlServerName = TestEnv.SqlServer;
            j.sqlConnData.sqlUserName = TestEnv.SqlLogin;
            j.sqlConnData.sqlPassword = TestEnv.SqlPassword;
            j.databases = new[] { database };
            j.enableSaveToFolder = true;
            j.folder = folder;
            j.enableSaveToFTP = true;
            j.ftpSettings.FTPServer = TestEnv.FtpServer;
            j.ftpSettings.FTPPort = TestEnv.FtpPort;
            j.ftpSettings.FTPUserName = TestEnv.FtpUser;
            j.ftpSettings.FTPPassword = TestEnv.FtpPassword;
            j.enableEMailConfirmation = true;
            j.EmailDestinatar = "ops@example.test";
            return j;
        }

        /// <summary>
        /// Keeps entries of the given type generated up to one second before since. For example,
        /// since 10:00:00.700 admits entries from 09:59:59.700 on, and returns their message texts.
        /// </summary>
        static string[] LogSince(DateTime since, EventLogEntryType type)
        {
            return new EventLog("BakSQLOverFTP").Entries.Cast<EventLogEntry>()
                .Where(e => e.TimeGenerated >= since.AddSeconds(-1) && e.EntryType == type).Select(e => e.Message).ToArray();
        }

        [Fact]
        public void BackupReachesFolderFtpAndMail()
        {
            // Local time taken before the run. It dates the expected file name and bounds the
            // searches of the log and the mail folder.
            DateTime start = DateTime.Now;
            string folder = TestEnv.NewFolder();
            bool partial;
            Assert.True(new ExecBak().PerformBackup(Job(TestEnv.Database, folder), Settings(), out partial));
            Assert.True(partial);

            // The expected file name is the database name, then the day as ".yyyy.MM.dd", then
            // ".bk".
            string name = TestEnv.Database + start.ToString(".yyyy.MM.dd") + ".bk";
            // Both copies must match, byte for byte, the .mdf that StartSqlServer wrote into the
            // server's data folder.
            byte[] data = File.ReadAllBytes(Path.Combine(TestEnv.SqlData, TestEnv.Database + ".mdf"));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, name)));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(TestEnv.FtpHome, name)));
            // The temp share is reached as a path built from the host name and TempShare. Neither
            // the .bak nor the .bk may remain there after the run.
            string share = "/" + Dns.GetHostName() + "/" + TestEnv.TempShare + "/";
            Assert.False(File.Exists(share + Path.ChangeExtension(name, "bak")));
            Assert.False(File.Exists(share + name));

            // MailsSince compares with UTC write times, so the start time is converted first.
            string mails = TestEnv.MailsSince(start.ToUniversalTime());
            Assert.Contains("Saved " + TestEnv.SqlServer + " | " + TestEnv.Database, mails);
            Assert.Contains("Sent " + TestEnv.SqlServer + " | " + TestEnv.Database, mails);
            string[] log = LogSince(start, EventLogEntryType.Information);
            Assert.Contains(log, m => m.Contains("Saved " + TestEnv.SqlServer));
            Assert.Contains(log, m => m.Contains("Sent " + TestEnv.SqlServer));
            // This ties the log entry for the mail to the recipient that Job set.
            Assert.Contains(log, m => m.Contains("Sent email message to ops@example.test"));
        }

        [Fact]
        public void EmptyMailRecipientFailsTheRunButKeepsTheCopies()
        {
            JobType job = Job(TestEnv.Database, TestEnv.NewFolder());
            // With no recipient the run returns false, yet partial stays true. The share still
            // holds no file starting with the database name.
            job.EmailDestinatar = "";
            bool partial;
            Assert.False(new ExecBak().PerformBackup(job, Settings(), out partial));
            Assert.True(partial);
            Assert.Empty(Directory.GetFiles("/" + Dns.GetHostName() + "/" + TestEnv.TempShare, TestEnv.Database + "*"));
        }

        [Fact]
        public void MissingDatabaseFailsAndLogsTheError()
        {
            DateTime start = DateTime.Now;
            bool partial;
            // A missing database fails the run with partial false, and the error text reaches the
            // event log as an Error entry.
            Assert.False(new ExecBak().PerformBackup(Job("NoSuchDb", TestEnv.NewFolder()), Settings(), out partial));
            Assert.False(partial);
            Assert.Contains(LogSince(start, EventLogEntryType.Error), m => m.Contains("Database 'NoSuchDb' does not exist"));
        }
    }
}
