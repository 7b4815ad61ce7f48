/*
 * Tests FormCfg's job, settings, connection and FTP handling by calling its private handlers and
 * reading its private fields through reflection. Call, Get, Answer, Press and Click are also used
 * by the other test classes. Each instance makes its own folder the current directory, so
 * BackupJobs.xml and AppSettings.xml are read and written there. StoredJob and WriteJobs seed the
 * jobs file by serializing JobElement directly, ReadJobs reads back what the form saved, and
 * Loaded builds a form and runs LoadJobsFromXML. Answer must be set up before the handler that
 * opens a dialog, because that handler blocks until the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using BakSQLCfg;
using BakUtils;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Drives FormCfg as its menus and buttons do, without raising Load (its licence warning is a
    /// message box); the dialogs the handlers open are answered by Answer.
    /// </summary>
    public class CfgTests
    {
        /// <summary>
        /// The field initializer runs before the constructor, so the folder exists when it becomes
        /// the current directory.
        /// </summary>
        readonly string dir = TestEnv.NewFolder();

        public CfgTests()
        {
            TestEnv.StartSqlServer();
            // The current directory is process-wide. Tests can rely on it only because TestEnv's
            // assembly attribute turns off parallel test runs.
            Directory.SetCurrentDirectory(dir);
        }

        internal static object Call(object o, string method, params object[] args)
        {
            // Only non-public instance methods are found. An unknown name makes GetMethod return
            // null, and Invoke wraps any exception the handler throws in a
            // TargetInvocationException. The return value is passed on, as SetFTPValues' bool is.
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        internal static T Get<T>(object o, string field)
        {
            // Reads a non-public instance field. The cast throws InvalidCastException if T does
            // not match the field's runtime type.
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Runs each act, in turn, on the next modal dialog or message box once it is open.</summary>
        internal static void Answer(params Action<Form>[] acts)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(acts);
            // last holds the dialog most recently answered, so a dialog still closing after its
            // act is not answered a second time.
            Form last = null;
            // This is the Windows Forms timer. Its ticks run on the UI thread, including inside
            // the modal loop that a handler's dialog starts, which is how acts run while Call is
            // blocked.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += (s, e) =>
            {
                // Takes the last open modal form other than the one just answered; with none open
                // the tick waits for the next.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f != last);
                if (modal == null)
                    return;
                last = modal;
                Action<Form> act = queue.Dequeue();
                // The timer stops once the last act is taken, before it runs. A dialog opened by
                // the last act therefore gets no answer, and calling Answer with no acts would
                // make Dequeue throw at the first modal form.
                if (queue.Count == 0)
                    t.Stop();
                act(modal);
            };
            t.Start();
        }

        internal static Action<Form> Press(string button)
        {
            return d => Click(d, button);
        }

        internal static void Click(Control parent, string text)
        {
            // Searches only the direct children of parent and clicks every button that matches.
            // The & mnemonic marker is dropped first, so "&Yes" matches "Yes".
            foreach (Control c in parent.Controls)
                if (c is Button && c.Text.Replace("&", "") == text)
                    ((Button)c).PerformClick();
        }

        /// <summary>
        /// Builds a job as the jobs file stores it, with both passwords encrypted by Crypto. Its
        /// schedule is Friday at 22:30, and id and databases are taken from the arguments.
        /// </summary>
        static JobElementJob StoredJob(int id, params string[] databases)
        {
            Crypto c = new Crypto();
            JobElementJob j = new JobElementJob();
            j.id = id.ToString();
            j.DatabaseServerName = TestEnv.SqlServer;
            j.DBUser = TestEnv.SqlLogin;
            j.DBPassword = c.EncryptString(TestEnv.SqlPassword);
            j.EnableFTPBackup = true;
            j.FTPServer = TestEnv.FtpServer;
            j.FTPPort = TestEnv.FtpPort;
            j.FTPFolder = TestEnv.FtpFolder;
            j.FTPUser = TestEnv.FtpUser;
            j.FTPPassword = c.EncryptString(TestEnv.FtpPassword);
            j.Schedule = (int)DaySchedule.Friday;
            j.ScheduleTime = new DateTime(2000, 1, 1, 22, 30, 0);
            j.Databases = databases.Select(d => new JobElementJobDatabases { Value = d }).ToArray();
            return j;
        }

        void WriteJobs(params JobElementJob[] jobs)
        {
            // Writes into dir by full path, while ReadJobs opens the relative path and so depends
            // on dir being the current directory.
            using (StreamWriter w = new StreamWriter(Path.Combine(dir, "BackupJobs.xml")))
                new XmlSerializer(typeof(JobElement)).Serialize(w, new JobElement { Items = jobs });
        }

        static JobElement ReadJobs()
        {
            using (StreamReader r = new StreamReader("BackupJobs.xml"))
                return (JobElement)new XmlSerializer(typeof(JobElement)).Deserialize(r);
        }

        /// <summary>
        /// Builds the form without raising Load and reads the jobs file from the current directory.
        /// </summary>
        static FormCfg Loaded()
        {
            FormCfg f = new FormCfg();
            Call(f, "LoadJobsFromXML");
            return f;
        }

        static void Connect(FormCfg f)
        {
            // Fills the connection dialog's text boxes by control name and presses OK.
            // Controls[name] looks only at the dialog's direct children.
            Answer(d =>
            {
                d.Controls["textBoxServer"].Text = TestEnv.SqlServer;
                d.Controls["textBoxUser"].Text = TestEnv.SqlLogin;
                d.Controls["textBoxPassword"].Text = TestEnv.SqlPassword;
                Click(d, "OK");
            });
            Call(f, "toolStripButtonConnectSrv_Click", null, EventArgs.Empty);
        }

        static void EditSettings(Form d, string smtpServer, string password, string button)
        {
            // Changes the object shown in the dialog's only PropertyGrid directly, then presses
            // the given button; Single throws unless exactly one grid is present.
            AppSettings edited = (AppSettings)d.Controls.OfType<PropertyGrid>().Single().SelectedObject;
            edited.SMTPServer = smtpServer;
            edited.EMailExpeditorPassword = password;
            Click(d, button);
        }

        [Fact]
        public void SettingsOkSavesTheEncryptedPasswordAndCancelKeepsTheSettings()
        {
            FormCfg f = new FormCfg();
            Answer(d => EditSettings(d, "smtp.example.test", "mail-secret", "OK"));
            Call(f, "settingsToolStripMenuItem_Click", null, EventArgs.Empty);
            AppSettings saved;
            using (StreamReader r = new StreamReader("AppSettings.xml"))
                saved = (AppSettings)new XmlSerializer(typeof(AppSettings)).Deserialize(r);
            // The file holds the password encrypted, while the form's settings keep it in plain
            // text.
            Assert.Equal("smtp.example.test", saved.SMTPServer);
            Assert.Equal("mail-secret", new Crypto().DecryptString(saved.EMailExpeditorPassword));
            Assert.Equal("mail-secret", Get<AppSettings>(f, "appSettings").EMailExpeditorPassword);

            // After Cancel the form keeps the values saved by OK, although the object in the grid
            // was changed.
            Answer(d => EditSettings(d, "other.example.test", "changed", "Cancel"));
            Call(f, "settingsToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("smtp.example.test", Get<AppSettings>(f, "appSettings").SMTPServer);
            Assert.Equal("mail-secret", Get<AppSettings>(f, "appSettings").EMailExpeditorPassword);
        }

        [Fact]
        public void LoadKeepsTheUnlicensedLimits()
        {
            // Job 3 has two databases and job 7 has one. Loading keeps only job 3 with its first
            // database, yet maxID still becomes 7, the highest id in the file.
            WriteJobs(StoredJob(3, TestEnv.Database, "Other"), StoredJob(7, "Third"));
            FormCfg f = Loaded();

            List<JobType> jobs = Get<List<JobType>>(f, "listJobs");
            JobType job = Assert.Single(jobs);
            Assert.Equal(new[] { TestEnv.Database }, job.databases);
            Assert.Equal(TestEnv.SqlPassword, job.sqlConnData.sqlPassword);
            Assert.Equal(TestEnv.FtpPassword, job.ftpSettings.FTPPassword);
            Assert.Equal(22, job.timeSchedule.Hour);
            // Each list view item's Tag holds the id of its job.
            Assert.Equal(3, (int)Assert.Single(Get<ListView>(f, "listViewJobs").Items.Cast<ListViewItem>()).Tag);
            Assert.Equal(7, Get<int>(f, "maxID"));
        }

        [Fact]
        public void NewJobIsSavedWithEncryptedPasswordsAndReadsBack()
        {
            FormCfg f = new FormCfg();
            Call(f, "toolStripButtonAddJob_Click", null, EventArgs.Empty);
            // Yes to saving on close before connecting to a server is refused with a message.
            Answer(Press("Yes"), Press("OK"));
            Call(f, "toolStripButtonClose_Click", null, EventArgs.Empty);
            // The database tree is built once connected: its first node is the server and its
            // children are the databases.
            Connect(f);
            TreeNode db = Get<TreeView>(f, "treeViewListDatabases").Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == TestEnv.Database);
            db.Checked = true;
            Get<CheckBox>(f, "checkBox_EnableLocalFolderBak").Checked = true;
            Get<TextBox>(f, "textBox_LocalFolder").Text = dir;
            Get<CheckBox>(f, "checkBox_FTPBackup").Checked = true;
            Get<TextBox>(f, "textBoxFTPServer").Text = TestEnv.FtpServer;
            Get<TextBox>(f, "textBoxPort").Text = TestEnv.FtpPort.ToString();
            Get<TextBox>(f, "textBoxFolder").Text = TestEnv.FtpFolder;
            Get<TextBox>(f, "textBoxUserName").Text = TestEnv.FtpUser;
            Get<TextBox>(f, "textBoxPassword").Text = TestEnv.FtpPassword;
            Get<CheckBox>(f, "checkBoxWed").Checked = true;
            Call(f, "toolStripButtonSaveJob_Click", null, EventArgs.Empty);

            JobElementJob stored = Assert.Single(ReadJobs().Items);
            Assert.NotEqual(TestEnv.SqlPassword, stored.DBPassword);
            Assert.NotEqual(TestEnv.FtpPassword, stored.FTPPassword);
            Assert.Equal(TestEnv.SqlPassword, new Crypto().DecryptString(stored.DBPassword));

            // A second form loads what was saved. The job written with no file before it has id 1,
            // and checkBoxWed becomes the Wednesday schedule bit.
            JobType job = Assert.Single(Get<List<JobType>>(Loaded(), "listJobs"));
            Assert.Equal(1, job.id);
            Assert.Equal(new[] { TestEnv.Database }, job.databases);
            Assert.Equal(dir, job.folder);
            Assert.Equal(TestEnv.FtpPassword, job.ftpSettings.FTPPassword);
            Assert.Equal((int)DaySchedule.Wednesday, job.schedule);
            // The first form's list also shows the saved job.
            Assert.Single(Get<ListView>(f, "listViewJobs").Items);
        }

        /// <summary>FormCfg loaded with one stored job, id 4, selected in the job list.</summary>
        FormCfg LoadedWithStoredJobSelected()
        {
            WriteJobs(StoredJob(4, TestEnv.Database));
            FormCfg f = Loaded();
            ListView list = Get<ListView>(f, "listViewJobs");
            // Reading Handle creates the list's window before an item is selected.
            Assert.NotEqual(IntPtr.Zero, list.Handle);
            list.Items[0].Selected = true;
            return f;
        }

        [Fact]
        public void ViewEditAndRemoveActOnTheSelectedJob()
        {
            FormCfg f = LoadedWithStoredJobSelected();

            // Viewing loads the selected job into crJob and its fields but leaves saving off.
            // Editing loads the same job with saving on.
            Call(f, "toolStripButtonViewJob_Click", null, EventArgs.Empty);
            Assert.Equal(4, Get<JobType>(f, "crJob").id);
            Assert.Equal(TestEnv.FtpFolder, Get<TextBox>(f, "textBoxFolder").Text);
            Assert.True(Get<TreeView>(f, "treeViewListDatabases").Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == TestEnv.Database).Checked);
            Assert.False(Get<ToolStripButton>(f, "toolStripButtonSaveJob").Enabled);

            Call(f, "toolStripButtonJobEdit_Click", null, EventArgs.Empty);
            Assert.Equal(4, Get<JobType>(f, "crJob").id);
            Assert.True(Get<ToolStripButton>(f, "toolStripButtonSaveJob").Enabled);

            // Saving the edited job first reloads the list; the job selected before is still the one removed.
            Answer(Press("Yes"), Press("Yes"));
            Call(f, "toolStripButtonJobRemove_Click", null, EventArgs.Empty);
            Assert.Empty(Get<List<JobType>>(f, "listJobs"));
            Assert.Empty(Get<ListView>(f, "listViewJobs").Items);
            // The file written after the last job goes holds no job elements, so Items reads back
            // as null.
            Assert.Null(ReadJobs().Items);
        }

        [Fact]
        public void RefusedSavesKeepTheStoredJobAndTheEdits()
        {
            FormCfg f = LoadedWithStoredJobSelected();
            Call(f, "toolStripButtonJobEdit_Click", null, EventArgs.Empty);

            // A bad port refuses the save; the stored FTP values are not checked in its place.
            Get<CheckBox>(f, "checkBoxMon").Checked = true;
            Get<TextBox>(f, "textBoxPort").Text = "-5";
            Answer(Press("OK"));
            Call(f, "toolStripButtonSaveJob_Click", null, EventArgs.Empty);
            // The refused save leaves the stored schedule at Friday; the Monday tick is not
            // written.
            Assert.Equal((int)DaySchedule.Friday, ReadJobs().Items[0].Schedule);

            // Yes to saving on close, refused for want of a weekday, keeps the edits on screen.
            Get<TextBox>(f, "textBoxPort").Text = TestEnv.FtpPort.ToString();
            Get<CheckBox>(f, "checkBoxMon").Checked = false;
            Get<CheckBox>(f, "checkBoxFri").Checked = false;
            Answer(Press("Yes"), Press("OK"));
            Call(f, "toolStripButtonClose_Click", null, EventArgs.Empty);
            // The FTP folder text still on screen shows that the edits were kept.
            Assert.Equal(TestEnv.FtpFolder, Get<TextBox>(f, "textBoxFolder").Text);
        }

        [Fact]
        public void TickingTheServerTicksItsDatabases()
        {
            FormCfg f = new FormCfg();
            Call(f, "toolStripButtonAddJob_Click", null, EventArgs.Empty);
            Connect(f);
            TreeNode server = Get<TreeView>(f, "treeViewListDatabases").Nodes[0];
            Assert.Equal(TestEnv.SqlServer, server.Text);
            Assert.NotEmpty(server.Nodes);
            // Checking the server node checks every database under it, and unchecking clears them
            // all.
            server.Checked = true;
            Assert.All(server.Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
            server.Checked = false;
            Assert.All(server.Nodes.Cast<TreeNode>(), n => Assert.False(n.Checked));
        }

        [Fact]
        public void FtpValuesDropSchemeAndSlashAndRefuseABadPort()
        {
            FormCfg f = new FormCfg();
            Get<TextBox>(f, "textBoxFTPServer").Text = " ftp://files.example.test ";
            Get<TextBox>(f, "textBoxPort").Text = "2121";
            Get<TextBox>(f, "textBoxFolder").Text = "/nightly";
            Get<TextBox>(f, "textBoxUserName").Text = "u";
            Assert.True((bool)Call(f, "SetFTPValues"));
            FTPSettingsType ftp = Get<JobType>(f, "crJob").ftpSettings;
            Assert.Equal("files.example.test", ftp.FTPServer);
            Assert.Equal(2121, ftp.FTPPort);
            Assert.Equal("nightly", ftp.FTPFolder);

            bool asked = false;
            Answer(d => { asked = true; Click(d, "OK"); });
            // A negative port makes SetFTPValues return false and show a message box, which Answer
            // closes with OK.
            Get<TextBox>(f, "textBoxPort").Text = "-5";
            Assert.False((bool)Call(f, "SetFTPValues"));
            Assert.True(asked);
        }
    }
}
