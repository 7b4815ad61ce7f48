/*
 * Shared settings for the test servers, plus a helper that makes a fresh folder for each test. The
 * assembly attribute turns off parallel test runs, because the tests share the current directory,
 * the lock file, the SQL server process and the mail folder. The SQL port is picked free when the
 * type is first used, and StartSqlServer launches SqlServer.exe under mono once on the data
 * folder. It then waits for that port to accept connections.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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

        public const string SqlLogin = "sa";
        public const string SqlPassword = "Backup#2026";
        /// <summary>
        /// Static initializers run in text order, so sqlPort is set before SqlServer reads it;
        /// listing it below would put port 0 into SqlServer.
        /// </summary>
        static readonly int sqlPort = FreePort();
        /// <summary>
        /// The "host,port" form is how SQL Server connection strings give a port.
        /// </summary>
        public static readonly string SqlServer = "127.0.0.1," + sqlPort;
        /// <summary>The database that the SQL Server stand-in holds, named anew for each test run.</summary>
        public static readonly string Database = "Sales" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public static readonly string SqlData = NewFolder();
        static Process sqlServer;

        /// <summary>Starts the SQL Server stand-in once, on a data folder that holds Database.</summary>
        public static void StartSqlServer()
        {
            // Later calls return at once, so the server is started only once per test run.
            if (sqlServer != null)
                return;
            // The .mdf holds the 16 bytes of a new Guid; the backup tests compare the saved copies
            // with these bytes.
            File.WriteAllBytes(Path.Combine(SqlData, Database + ".mdf"), Guid.NewGuid().ToByteArray());
            // Arguments in order: the program path, the data folder, the login, the password, then
            // the port.
            sqlServer = Process.Start(new ProcessStartInfo("mono",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServer.exe") + "\" \"" + SqlData + "\" " + SqlLogin + " \"" + SqlPassword + "\" " + sqlPort)
            { UseShellExecute = false });
            // Stops the server process when the test domain unloads.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => sqlServer.Kill();
            // Tries to connect up to 100 times at 100 ms intervals. If the port never answers it
            // returns without error, and the tests fail later when they connect.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", sqlPort).Close(); return; } catch (SocketException) { Thread.Sleep(100); }
            }
        }

        static int FreePort()
        {
            // Binding port 0 lets the system choose a free port; the listener is then stopped so
            // the server can take that port.
            TcpListener l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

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
            // Reads the "new" subfolder of MailDir and joins the text of each file written up to
            // one second before since.
            foreach (string f in Directory.GetFiles(Path.Combine(MailDir, "new")))
                if (File.GetLastWriteTimeUtc(f) >= since.AddSeconds(-1))
                    all += File.ReadAllText(f);
            return all;
        }
    }
}
