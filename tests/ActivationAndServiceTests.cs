/*
 * Tests two parts of the configuration tool against real system state: the activation form's
 * computer id and the restart-service command. The activation test raises the form's load handler
 * by reflection, using the helpers in CfgTests. It then checks that the id shown decrypts with
 * Crypto to the SID of the account named "root", as found through WMI. The restart tests start
 * BackupBD.exe under mono-service and follow the running service through the pid it writes to a
 * lock file in the temp folder. Pid waits for that file before reading it, so every pid read goes
 * through it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using BakSQLCfg;
using BakUtils;
using Xunit;

namespace BackEnd.Tests
{
    public class ActivationAndServiceTests
    {
        [Fact]
        public void ActivationShowsTheEncryptedAdministratorSid()
        {
            FormActivation f = new FormActivation();
            // The form is never shown, so the private load handler is called directly; it is what
            // fills textBoxComputerID.
            CfgTests.Call(f, "FormActivation_Load", null, EventArgs.Empty);
            string id = CfgTests.Get<TextBox>(f, "textBoxComputerID").Text;

            // Single throws unless exactly one WMI user account is named root, so the test needs
            // that account to exist once.
            ManagementObject root = new ManagementObjectSearcher("SELECT * from Win32_UserAccount").Get()
                .Cast<ManagementObject>().Single(a => (string)a["Name"] == "root");
            // The built-in Windows administrator account's SID ends in relative id 500; this ties
            // the id to that account before comparing.
            Assert.EndsWith("-500", (string)root["sid"]);
            Assert.Equal((string)root["sid"], new Crypto().DecryptString(id));
        }

        /// <summary>
        /// The test output folder, where BackupBD.exe is expected beside the test assembly;
        /// mono-service is pointed at it with -d.
        /// </summary>
        static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The service writes its pid to this file. The tests read it to find the running process
        /// and wait for it to vanish after a stop.
        /// </summary>
        static readonly string lockFile = Path.Combine(Path.GetTempPath(), "BackupBD.exe.lock");

        static int Pid()
        {
            // Polls up to 100 times at 100 ms, about 10 s. If the file never appears, ReadAllText
            // throws and the test fails there; int.Parse throws if the text is not a number.
            for (int i = 0; i < 100 && !File.Exists(lockFile); i++)
                Thread.Sleep(100);
            // mono-service takes SIGTERM as a stop only once it has started the service.
            Thread.Sleep(2000);
            return int.Parse(File.ReadAllText(lockFile).Trim());
        }

        [Fact]
        public void RestartServiceStopsAndStartsTheService()
        {
            // Only the launcher is awaited; the started service is then found through the lock
            // file that Pid reads.
            Process.Start(new ProcessStartInfo("mono-service", "-d:\"" + bin + "\" \"" + Path.Combine(bin, "BackupBD.exe") + "\"")
                { UseShellExecute = false }).WaitForExit();
            int before = Pid();

            // The handler runs on a fresh FormCfg. A different pid afterwards means the old
            // process went away and a new one wrote the file.
            CfgTests.Call(new FormCfg(), "restartServiceToolStripMenuItem_Click", null, EventArgs.Empty);
            int after = Pid();
            Assert.NotEqual(before, after);
            // On Linux a live process has a /proc/<pid> folder, so this confirms the new pid is
            // running.
            Assert.True(Directory.Exists("/proc/" + after));

            // kill sends SIGTERM. The loop then waits up to 150 × 100 ms for the lock file to go,
            // so the next test does not read a stale pid.
            Process.Start(new ProcessStartInfo("kill", after.ToString()) { UseShellExecute = false }).WaitForExit();
            for (int i = 0; i < 150 && File.Exists(lockFile); i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void RestartTellsOfAServiceThatDoesNotStart()
        {
            // Without BackupBD.exe beside the program mono-service starts nothing, so the service stays stopped.
            string exe = Path.Combine(bin, "BackupBD.exe");
            // The finally block moves the file back even if the restart throws. It also deletes
            // any lock file the timer wrote.
            File.Move(exe, exe + ".off");
            bool told = false;
            try
            {
                // Should the restart wait with no end, a live pid in the lock file ends it after 90 s.
                using (new System.Threading.Timer(_ => File.WriteAllText(lockFile, Process.GetCurrentProcess().Id.ToString()), null, 90000, Timeout.Infinite))
                {
                    // Answer must be queued before the call, because the handler blocks in the
                    // message box's modal loop; told becomes true only if a dialog opened.
                    CfgTests.Answer(d => { told = true; CfgTests.Click(d, "OK"); });
                    CfgTests.Call(new FormCfg(), "restartServiceToolStripMenuItem_Click", null, EventArgs.Empty);
                }
            }
            finally
            {
                File.Move(exe + ".off", exe);
                File.Delete(lockFile);
            }
            Assert.True(told);
        }
    }
}
