/*
 * Runs the configuration window for backup jobs. The jobs live in listJobs and in BackupJobs.xml,
 * and the one job being worked on lives in crJob, whose mode is held in stare. The toolbar buttons
 * move stare between inactiv, newJob, EditJob and ViewJob, and ModificaStareButoane then enables
 * the controls for that mode. A save copies the form into crJob, validates it, merges it into
 * listJobs by id, applies the license limits, writes the XML with passwords passed through Crypto,
 * and refills the list view. Loading reverses this, and the database tree is read live from the
 * SQL server through SMO.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.ServiceProcess;
using System.Diagnostics;
using BakUtils;


namespace BakSQLCfg
{
  public partial class FormCfg : Form
  {
    const string titleMsgBox = "BakSQL-OverFTP";
    /// <summary>
    /// Filled by LoadAppSettings in the constructor, from AppSettings.xml or with blank fallback
    /// values. The checkbox handlers read it to prefill new folder, FTP and email fields, and the
    /// settings dialog replaces it.
    /// </summary>
    protected AppSettings appSettings;
    /// <summary>
    /// The job under view or edit. CompleteazaValoriStructura fills it from the controls and
    /// CompleteazaControaleCuDateJob fills the controls from it. Its type field chooses the save
    /// path: 0 adds it to listJobs, and any other value replaces the entry with the same id.
    /// </summary>
    protected JobType crJob;
    /// <summary>
    /// Highest job id known. It is set from the loaded XML and raised by one for each New job.
    /// Removals never lower it, so ids handed out in a session keep rising even after jobs are
    /// deleted.
    /// </summary>
    protected int maxID;
    /// <summary>
    /// Each value gets its own control-enable pattern in ModificaStareButoane. The job switching
    /// handlers compare against it to decide whether to ask about unsaved edits.
    /// </summary>
    protected enum StariType
    {
      inactiv,
      newJob,
      EditJob,
      ViewJob
    }
    /// <summary>
    /// Jobs in memory, in the order they are written to BackupJobs.xml. Handlers find jobs by id,
    /// not by position, and VerificaLimiteLicenta trims this list from its end.
    /// </summary>
    List<JobType> listJobs;
    /// <summary>
    /// Current mode. It changes only through the toolbar handlers, and each handler calls
    /// ModificaStareButoane afterwards.
    /// </summary>
    protected StariType stare;

        /// <summary>
        /// Settings are loaded here, before the Load event, so appSettings is ready for the
        /// checkbox handlers. Jobs are read later, in FormCfg_Load, after the list view has its
        /// column.
        /// </summary>
        public FormCfg()
        {
            crJob = new JobType();
            listJobs = new List<JobType>();
      InitializeComponent();

      stare = StariType.inactiv;
      LoadAppSettings();
      ModificaStareButoane();
    }

    /// <summary>
    /// Starts a new job in crJob. It clears the job, hands out the next id and enables the
    /// right-hand panel. The id is used up even if the job is never saved, so a cancelled new job
    /// leaves a gap in the ids.
    /// </summary>
    private void toolStripButtonAddJob_Click(object sender, EventArgs e)
    {
      crJob.Clean();
      crJob.id = maxID + 1;
      maxID++;
      stare = StariType.newJob;
      splitContainer1.Panel2.Enabled = true;
      toolStripButtonConnectSrv.Enabled = true;
      toolStripButtonDisconnectSrv.Enabled = true;
      toolStripStatusLabelCrJob.Text = "New job";
      ModificaStareButoane();
    }

    /// <summary>
    /// Asks for the server and login in FormConnSQL. Only an OK result copies them into crJob and
    /// rebuilds the tree. The details panel is then enabled even if listing the databases failed,
    /// because CompleteazaListDatabases reports its own errors.
    /// </summary>
    private void toolStripButtonConnectSrv_Click(object sender, EventArgs e)
    {
      FormConnSQL frmConn = new FormConnSQL();
      DialogResult res=frmConn.ShowDialog();
      if(res==System.Windows.Forms.DialogResult.OK)
      {
        crJob.sqlConnData.sqlServerName=frmConn.srvName;
        crJob.sqlConnData.sqlUserName=frmConn.usrName;
        crJob.sqlConnData.sqlPassword=frmConn.passwd;
        CompleteazaListDatabases();
        splitContainer2.Panel2.Enabled =true;
      }
      frmConn.Dispose();
    }
    /// <summary>
    /// Rebuilds the tree as one root node named after the server, with one child node per database.
    /// The databases are read through SMO with a SQL login (LoginSecure false) and a 60 second
    /// connect timeout. On any failure the message is shown and the root keeps whatever children
    /// were added before the error.
    /// </summary>
    private void CompleteazaListDatabases()
    {
      treeViewListDatabases.Nodes.Clear();
      treeViewListDatabases.Nodes.Add(crJob.sqlConnData.sqlServerName);
      try
      {
        Microsoft.SqlServer.Management.Common.ServerConnection srvConn = new Microsoft.SqlServer.Management.Common.ServerConnection();
        srvConn.ServerInstance = crJob.sqlConnData.sqlServerName;
        srvConn.LoginSecure = false;
        srvConn.Login = crJob.sqlConnData.sqlUserName;
        srvConn.Password = crJob.sqlConnData.sqlPassword;
        srvConn.ConnectTimeout = 60;

        Microsoft.SqlServer.Management.Smo.Server dbServer = new Microsoft.SqlServer.Management.Smo.Server(srvConn);
        foreach (Microsoft.SqlServer.Management.Smo.Database db in dbServer.Databases)
        {
          treeViewListDatabases.Nodes[0].Nodes.Add(db.Name);
        }
        // Expanding the root shows the database checkboxes right away. CompleteazaDatabases reads
        // only the children of this first root node.
        treeViewListDatabases.Nodes[0].Expand();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    /// <summary>
    /// Drops the server tree, clears crJob and locks the details panel until the next successful
    /// connection. stare is not changed, so the form stays in its new or edit mode.
    /// </summary>
    private void toolStripButtonDisconnectSrv_Click(object sender, EventArgs e)
    {
      treeViewListDatabases.Nodes.Clear();
      crJob.Clean();
      splitContainer2.Panel2.Enabled = false;
    }

    /// <summary>
    /// Checking or unchecking the root node sets every database child to match. Each child
    /// assignment raises AfterCheck again, but those calls stop at the Parent test, and a child
    /// change never updates the root.
    /// </summary>
    private void treeViewListDatabases_AfterCheck(object sender, TreeViewEventArgs e)
    {
      if (e.Node.Parent == null)
      {
        if (e.Node.Checked)
        {
          foreach (TreeNode nod in e.Node.Nodes)
          {
            nod.Checked = true;
          }
        }
        else
        {
          foreach (TreeNode nod in e.Node.Nodes)
          {
            nod.Checked = false;
          }
        }
      }
    }

    /// <summary>
    /// Checking the box prefills the folder from appSettings.DefaultLocalFolder, and unchecking it
    /// blanks the folder. The event fires only on a real change of Checked, which
    /// CompleteazaControaleCuDateJob relies on when it writes the job's own folder after setting
    /// Checked.
    /// </summary>
    private void checkBox_EnableLocalFolderBak_CheckedChanged(object sender, EventArgs e)
    {
      buttonBrowseFolder.Enabled = checkBox_EnableLocalFolderBak.Checked;
      if (checkBox_EnableLocalFolderBak.Checked)
      {
        textBox_LocalFolder.Text = appSettings.DefaultLocalFolder;
      }
      else
        textBox_LocalFolder.Text = "";

    }
    /// <summary>
    /// Checking the box prefills server, folder, user and port from appSettings but leaves the
    /// password box alone. Unchecking it blanks all five boxes, including the password.
    /// </summary>
    private void checkBox_FTPBackup_CheckedChanged(object sender, EventArgs e)
    {
      panelFTP.Enabled = checkBox_FTPBackup.Checked;
      if (checkBox_FTPBackup.Checked)
      {
        textBoxFTPServer.Text = appSettings.DefaultFTPServer;
        textBoxFolder.Text = appSettings.DefaultFTPFolder;
        textBoxUserName.Text = appSettings.DefaultFTPUser;
        textBoxPort.Text = appSettings.DefaultFTPPort.ToString();
      }
      else
      {
        textBoxFTPServer.Text = "";
        textBoxPort.Text = "";
        textBoxFolder.Text = "";
        textBoxUserName.Text = "";
        textBoxPassword.Text = "";
      }
    }


    /// <summary>
    /// Verifica restrictiile de versiune demo al produsului 
    /// </summary>
    private void VerificaLimiteLicenta()
    {
      // Drops jobs from the end of the list until no more than LicenseData.chkNumberJobs() remain,
      // so the jobs that were added most recently are the ones removed.
      int limitNrJobs = LicenseData.chkNumberJobs();
      while (listJobs.Count > limitNrJobs)
      {
        listJobs.RemoveAt(listJobs.Count - 1);
      }
      
      // Walks the jobs in order and keeps a running count of databases. The first job that would
      // push the count over the limit keeps only its leading databases. Example with a limit of 5
      // and jobs of 3, 4 and 2 databases: the first keeps 3, the second is cut to 2 and the third
      // becomes empty.
      int limitNrBD=LicenseData.chkNumberDatabases();
      int nrBD=0;
      for (int i = 0; i < listJobs.Count; ++i)
      {
        if ((nrBD + listJobs[i].databases.GetLength(0)) > limitNrBD)
        {
          JobType job=listJobs[i];
          // The size limitNrBD-nrBD is never negative, because nrBD reaches the limit at most and
          // never passes it.
          string[] newList=new string[limitNrBD-nrBD];
          for (int j = 0; j < (limitNrBD - nrBD); j++)
            newList[j] = job.databases[j];
          job.databases=newList;
          // The trimmed job is written back into the list slot, so the new database array is what
          // later code reads from listJobs.
          listJobs[i] = job;
        }
        // The count is taken after any trim, so once the limit is reached every later job gets a
        // zero-length array.
        nrBD += listJobs[i].databases.GetLength(0);
      }
    }
    /// <summary>
    /// Validates the form into crJob, adds it or replaces the entry with its id, applies the
    /// license limits, writes the XML, and refreshes the list view and the status bar. stare is
    /// left unchanged, so editing continues on the saved job.
    /// </summary>
    private void toolStripButtonSaveJob_Click(object sender, EventArgs e)
    {
      if (VerificaValiditateJob(false))//editeaza job
      {
        // A type of 0 takes the add path. Setting it to 1 before Add means later saves of the same
        // job take the replace-by-id path instead of adding a duplicate.
        if (crJob.type == 0)//nou
        {
          crJob.type = 1;//editat
          listJobs.Add(crJob);
          VerificaLimiteLicenta();
        }
        else
        {
          for (int i = 0; i < listJobs.Count; ++i)
          {
            if (crJob.id == listJobs[i].id)
            {
              listJobs[i] = crJob;
              break;
            }
          }
        }
        VerificaLimiteLicenta();
        SalveazaListaJoburiInXML();
        IncarcaListaJoburiInListView();
        SetStatus();
      }
    }
      
    /// <summary>
    /// Rewrites BackupJobs.xml from listJobs, one JobElementJob per job in list order. The database
    /// and FTP passwords go through Crypto.EncryptString, and the three email server fields are
    /// written empty. LoadJobsFromXML reads the same shape back.
    /// </summary>
    private void SalveazaListaJoburiInXML()
    {
      Crypto crp = new Crypto();

      // The path is relative, so the file lands in the process's current directory, which is the
      // same place LoadJobsFromXML reads from.
      System.IO.StreamWriter file = new System.IO.StreamWriter("BackupJobs.xml");
      System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(typeof(JobElement));

      BakUtils.JobElement res = new JobElement();
      res.Items = new JobElementJob[listJobs.Count];
      for (int i = 0; i < listJobs.Count; ++i)
      {
        JobElementJob job = new JobElementJob();
        job.id=listJobs[i].id.ToString();
        job.DatabaseServerName=listJobs[i].sqlConnData.sqlServerName;
        job.DBPassword = crp.EncryptString(listJobs[i].sqlConnData.sqlPassword);

        job.DBUser = listJobs[i].sqlConnData.sqlUserName;
        job.EMailDestination = listJobs[i].EmailDestinatar;
        job.EMailPassword = "";
        job.EmailServer = "";
        job.EMailUser = "";
        job.EnableEmailAck = listJobs[i].enableEMailConfirmation;
        job.EnableFTPBackup = listJobs[i].enableSaveToFTP;
        job.EnableLocalFolderBackup = listJobs[i].enableSaveToFolder;
        job.FTPFolder = listJobs[i].ftpSettings.FTPFolder;
        job.FTPPassword = crp.EncryptString(listJobs[i].ftpSettings.FTPPassword);
        job.FTPPort = listJobs[i].ftpSettings.FTPPort;
        job.FTPServer = listJobs[i].ftpSettings.FTPServer;
        job.FTPUser = listJobs[i].ftpSettings.FTPUserName;
        job.LocalFolderBackup = listJobs[i].folder;
        job.Schedule = listJobs[i].schedule;
        job.ScheduleTime = listJobs[i].timeSchedule;
        // Only the length of the databases array is read here. VerificaValiditateJob refuses a
        // null or empty selection before a job is added through a save, but license trimming can
        // leave a zero-length array.
        job.Databases = new BakUtils.JobElementJobDatabases[listJobs[i].databases.GetLength(0)];
        for (int j = 0; j < listJobs[i].databases.GetLength(0); ++j)
        {
          job.Databases[j] = new BakUtils.JobElementJobDatabases();
          job.Databases[j].Value = listJobs[i].databases[j];
        }
        res.Items[i]=job;
      }
      writer.Serialize(file, res);
      file.Close();
      
    }
    
    /// <summary>
    /// Refills the list view from listJobs. Each item shows the server name, and its tooltip reads
    /// server, a bar, then the databases joined by commas, for example "SRV | db1, db2". Tag holds
    /// the job id that the edit, view and remove buttons look up.
    /// </summary>
    private void IncarcaListaJoburiInListView()
    {
      listViewJobs.Items.Clear();
      for (int i = 0; i < listJobs.Count; ++i)
      {
        JobType job = listJobs[i];
        string tt = job.sqlConnData.sqlServerName;
        tt = tt + " | ";
        for (int j = 0; j < listJobs[i].databases.GetLength(0); ++j)
        {
          if (j==0)
            tt = tt + listJobs[i].databases[j];
          else
            tt = tt + ", " + listJobs[i].databases[j];
        }
            
        ListViewItem item = new ListViewItem(job.sqlConnData.sqlServerName);
        item.ToolTipText = tt;
        item.Tag=job.id;
        listViewJobs.Items.Add(item);
      }
    }
    /// <summary>
    /// Backs up the job as it is on screen, without saving it. Validation runs with bRunNow true,
    /// which skips the schedule check, so a job with no days ticked can still be run. A false
    /// result from PerformBackup gives only the short message that points to the event log.
    /// </summary>
    private void toolStripButtonRunNow_Click(object sender, EventArgs e)
    {
      if (VerificaValiditateJob(true))
      {
        ExecBak exeBak = new ExecBak();
        bool bIsWarning;
        if(!exeBak.PerformBackup(crJob,appSettings,out bIsWarning))
        {
          MessageBox.Show("An error occured; see event log for details",titleMsgBox);
        }
        else
          MessageBox.Show("Backup performed successfully",titleMsgBox);
      }
    }
    /// <summary>
    /// Verifica daca setarile pentru joburi sunt valide
    /// </summary>
    /// <returns>true daca validare este cu succes</returns>
    private bool VerificaValiditateJob(bool bRunNow)
    {
      // Copies the form into crJob first, so every check below sees what is on screen now. FTP
      // values that SetFTPValues refuses end the check.
      if (!CompleteazaValoriStructura())
        return false;

      // CompleteazaDatabases leaves databases null when no child node is checked, so both null and
      // an empty array count as nothing selected.
      if ((crJob.databases == null) || (crJob.databases.GetLength(0)==0))
      {
        MessageBox.Show("At least one database must be selected");
        return false;
      }
      if ((!crJob.enableSaveToFolder) && (!crJob.enableSaveToFTP))
      {
        MessageBox.Show("Choose at least one backup method: local folder or FTP");
        return false;
      }
      // Only an empty folder string is refused. The folder box is read-only and gets its text from
      // the browse dialog, the default setting or the loaded job.
      if (crJob.enableSaveToFolder)
      {
        if (crJob.folder == "")
        {
          MessageBox.Show("Set folder where to save backup");
          return false;
        }
      }
      // The FTP server is contacted during every save or run of an FTP job. Failures show their
      // own message, and success stays silent because bDisplayMessage is false.
      if (crJob.enableSaveToFTP)
      {
        if (!VerificaFTP(false))
          return false;
      }
      // A schedule of 0 means no day box is ticked. Only a save requires at least one day.
      if (!bRunNow)
      {
        if (crJob.schedule == 0)
        {
          MessageBox.Show("Choose at least one day for backup schedule");
          return false;
        }
      }

      return true;

    }
    /// <summary>
    /// Copies every control into crJob. An option that is turned off overwrites its fields with
    /// empty values, and FTP gets port 21, so values from earlier edits do not stay in the job. It
    /// returns false only when SetFTPValues refuses the FTP boxes, and then the email and schedule
    /// fields are left as they were.
    /// </summary>
    private bool CompleteazaValoriStructura()
    {
      CompleteazaDatabases();
      if (checkBox_EnableLocalFolderBak.Checked)
      {
        crJob.enableSaveToFolder = true;
        crJob.folder = textBox_LocalFolder.Text;
      }
      else
      {
        crJob.enableSaveToFolder = false;
        crJob.folder = "";
      }

      if (checkBox_FTPBackup.Checked)
      {
        crJob.enableSaveToFTP = true;
        if (!SetFTPValues())
          return false;
      }
      else
      {
        crJob.enableSaveToFTP = false;
        crJob.ftpSettings.FTPServer = "";
        crJob.ftpSettings.FTPPort = 21;
        crJob.ftpSettings.FTPFolder = "";
        crJob.ftpSettings.FTPUserName = "";
        crJob.ftpSettings.FTPPassword = "";
      }

      if (checkBoxEnableEmail.Checked)
      {
        crJob.enableEMailConfirmation = true;
        crJob.EmailDestinatar = textBoxEMailTo.Text;
      }
      else
      {
        crJob.enableEMailConfirmation = false;
        crJob.EmailDestinatar = "";
      }

      // Each ticked day ORs its DaySchedule flag into a bit mask. For example, Monday and Friday
      // ticked give Monday|Friday, and CompleteazaControaleCuDateJob decodes the mask with AND.
      crJob.schedule = 0;
      if (checkBoxMon.Checked)
        crJob.schedule |= (int)DaySchedule.Monday;
      if (checkBoxTue.Checked)
        crJob.schedule |= (int)DaySchedule.Tuesday;
      if (checkBoxWed.Checked)
        crJob.schedule |= (int)DaySchedule.Wednesday;
      if (checkBoxThu.Checked)
        crJob.schedule |= (int)DaySchedule.Thursday;
      if (checkBoxFri.Checked)
        crJob.schedule |= (int)DaySchedule.Friday;
      if (checkBoxSat.Checked)
        crJob.schedule |= (int)DaySchedule.Saturday;
      if (checkBoxSun.Checked)
        crJob.schedule |= (int)DaySchedule.Sunday;

      // The whole picker value is stored, but LoadJobsFromXML keeps only the hour and minute from
      // the file.
      crJob.timeSchedule = dateTimePickerHour.Value;
      return true;
    }
    /// <summary>
    /// Makes two passes over the root's children. The first counts the checked nodes to size the
    /// array, and the second fills it in tree order. When nothing is checked the result is null,
    /// not an empty array.
    /// </summary>
    private void CompleteazaDatabases()
    {
      int nrDB=0;
      // Before a connection the tree has no server root node, and no database is counted.
      if (treeViewListDatabases.Nodes.Count > 0)
        foreach (TreeNode nod in treeViewListDatabases.Nodes[0].Nodes)
        {
          if (nod.Checked)
            nrDB++;
        }
      if (nrDB == 0)
      {
        crJob.databases = null;
      }
      else
      {
        int idBD = 0;
        crJob.databases = new string[nrDB];
        foreach (TreeNode nod in treeViewListDatabases.Nodes[0].Nodes)
        {
          if (nod.Checked)
          {
            crJob.databases[idBD] = nod.Text;
            idBD++;
          }
        }
      }
    }
    /// <summary>
    /// Copies the FTP boxes into crJob.ftpSettings and runs the check with the success message
    /// shown. crJob changes here even when the job is never saved.
    /// </summary>
    private void buttonTestFTP_Click(object sender, EventArgs e)
    {
      if (!SetFTPValues())
          return;
      VerificaFTP(true);
    }

    /// <summary>
    /// Checks crJob.ftpSettings, so SetFTPValues must have filled them first. The server login is
    /// tested first. The folder is checked only when one is set, and an empty folder counts as
    /// success. Error messages appear whatever bDisplayMessage is, and the flag controls only the
    /// success message.
    /// </summary>
    private bool VerificaFTP(bool bDisplayMessage)
    {
      FTPOps ftpOps = new FTPOps();
      ftpOps.ftpServer = crJob.ftpSettings.FTPServer;
      ftpOps.ftpPort = crJob.ftpSettings.FTPPort;
      ftpOps.ftpUser = crJob.ftpSettings.FTPUserName;
      ftpOps.ftpPassword = crJob.ftpSettings.FTPPassword;
      string err;
      if (ftpOps.VerificaServerFTP(out err))
      {
        if (crJob.ftpSettings.FTPFolder != "")
        {
          ftpOps.folder = crJob.ftpSettings.FTPFolder;
          if (ftpOps.CheckDirectory(out err))
          {
            if(bDisplayMessage)
              MessageBox.Show("FTP Server tested succesfully");
            return true;
          }
          else
          {
            MessageBox.Show("FTP Server tested succesfully; folder not exists");
            return false;
          }
        }
        else
        {
          if (bDisplayMessage)
            MessageBox.Show("FTP Server tested succesfully");
          return true;
        }
      }
      else
      {
        MessageBox.Show(err);
        return false;
      }
    }
    /// <summary>
    /// Copies the FTP boxes into crJob.ftpSettings and stops at the first problem with a message.
    /// On that early return, the fields after the failing one keep their previous values.
    /// </summary>
    private bool SetFTPValues()
    {
      if (textBoxFTPServer.Text=="")
      {
        MessageBox.Show("Set FTP server name");
        return false;
      }
      string srv=textBoxFTPServer.Text;
      srv = srv.Trim();
      if (srv.Length>6)
        if (srv.Substring(0, 6) == "ftp://")
          srv = srv.Remove(0, 6);

      crJob.ftpSettings.FTPServer=srv;
      // An empty port box means 21. Text that does not parse as an integer, or a value of 0 or
      // below, is refused, for example "abc" or "0".
      int port=21;
      if (textBoxPort.Text != "")
      {
        if ((!Int32.TryParse(textBoxPort.Text, out port)) || port<=0)
        {
          MessageBox.Show("Set correct port number");
          return false;
        }
      }
      crJob.ftpSettings.FTPPort = port;

      string folder=textBoxFolder.Text;
      folder = folder.Trim();
      // Removes one leading slash or backslash, so "/backups/sql" is stored as "backups/sql".
      if (folder.Length > 0)
        if ((folder.Substring(0, 1) == "/") || (folder.Substring(0, 1) == "\\"))
          folder = folder.Remove(0, 1);
      crJob.ftpSettings.FTPFolder=folder;

      // The user name is required, but an empty password is accepted.
      if (textBoxUserName.Text=="")
      {
        MessageBox.Show("Set user name");
        return false;
      }
      crJob.ftpSettings.FTPUserName = textBoxUserName.Text;
      crJob.ftpSettings.FTPPassword = textBoxPassword.Text;
      return true;
    }

    /// <summary>
    /// Handles Click, not CheckedChanged, so it runs only for user clicks.
    /// CompleteazaControaleCuDateJob and CleanControls set Checked in code without triggering it,
    /// so they set Enabled and Text themselves.
    /// </summary>
    private void checkBoxEnableEmail_Click(object sender, EventArgs e)
    {
      textBoxEMailTo.Enabled = checkBoxEnableEmail.Checked;
      if (checkBoxEnableEmail.Checked)
      {
        textBoxEMailTo.Text = appSettings.EMailDestinatar;
      }
      else
        textBoxEMailTo.Text = "";

    }

    /// <summary>
    /// Checks the license first. A failed signature check, or a failed SID check, shows a warning
    /// and refreshes the buttons, which turns on the Activation item. The list view then gets its
    /// only column, with width -2 for automatic sizing, and the saved jobs are loaded.
    /// </summary>
    private void FormCfg_Load(object sender, EventArgs e)
    {
      if (!LicenseData.chkSign())
      {
        MessageBox.Show("To get all product functionalities, request a free license!\r\nSelect Help -> Activation menu item!",titleMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        ModificaStareButoane();
      }
      else
      {
        if (!LicenseData.chkSID())
        {
          MessageBox.Show("This software is not licensed for this computer!\r\nRequest a new free license for this computer (Select Help -> Activation menu item)",titleMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          ModificaStareButoane();
        }
      }

      
      listViewJobs.Columns.Add("Backup job", -2, HorizontalAlignment.Left);
      LoadJobsFromXML();
    }

    /// <summary>
    /// Only an OK result replaces the folder text, so cancelling the dialog keeps the previous
    /// folder.
    /// </summary>
    private void buttonBrowseFolder_Click(object sender, EventArgs e)
    {
      FolderBrowserDialog fd = new FolderBrowserDialog();
      if (fd.ShowDialog() == DialogResult.OK)
      {
        textBox_LocalFolder.Text = fd.SelectedPath;
      }
    }

    
    /// <summary>
    /// Reads BackupJobs.xml into listJobs. A missing or unreadable file leaves the list empty and
    /// shows no message. Each job is given type 1 so later saves replace it by id, and its
    /// passwords are decrypted. maxID becomes the highest id read, and the license limits run
    /// before the list view is filled.
    /// </summary>
    private void LoadJobsFromXML()
    {
            StreamReader file = null;
      JobElement resXML;
      try
      {
        file = new StreamReader("BackupJobs.xml");
        XmlSerializer reader = new XmlSerializer(typeof(JobElement));
        resXML=(JobElement)reader.Deserialize(file);
        file.Close();
      }
      catch (Exception)
      {
        if (file != null)
          file.Close();
        return;
      }

      Crypto crp = new Crypto();


      int max = 0;
      // A file with no job elements returns here, leaving the list empty and maxID at 0.
      if (resXML.Items == null)
        return;

      for (int i = 0; i < resXML.Items.GetLength(0); ++i)
      {
        JobType job = new JobType();
        job.id=Convert.ToInt32(resXML.Items[i].id);
        job.type = 1;
        if (job.id > max)
          max = job.id;
        job.sqlConnData.sqlServerName=resXML.Items[i].DatabaseServerName;
        job.sqlConnData.sqlUserName=resXML.Items[i].DBUser;
        job.sqlConnData.sqlPassword = crp.DecryptString(resXML.Items[i].DBPassword);

        job.enableSaveToFolder=resXML.Items[i].EnableLocalFolderBackup;
        job.folder=resXML.Items[i].LocalFolderBackup;
        job.enableSaveToFTP=resXML.Items[i].EnableFTPBackup;
        job.ftpSettings.FTPServer=resXML.Items[i].FTPServer;
        job.ftpSettings.FTPPort=resXML.Items[i].FTPPort;
        job.ftpSettings.FTPFolder=resXML.Items[i].FTPFolder;
        job.ftpSettings.FTPUserName=resXML.Items[i].FTPUser;
        job.ftpSettings.FTPPassword = crp.DecryptString(resXML.Items[i].FTPPassword);

        job.enableEMailConfirmation=resXML.Items[i].EnableEmailAck;
        job.EmailDestinatar=resXML.Items[i].EMailDestination;

        job.schedule=resXML.Items[i].Schedule;
        DateTime dtNow = DateTime.Now;
        // Only the hour and minute are taken from the file. The date is today and the seconds are
        // zero, so a stored 02:30 becomes today at 02:30:00.
        job.timeSchedule=new DateTime(dtNow.Year,dtNow.Month,dtNow.Day,resXML.Items[i].ScheduleTime.Hour,resXML.Items[i].ScheduleTime.Minute,0);
        job.databases=new string[resXML.Items[i].Databases.GetLength(0)];
        for (int j = 0; j < resXML.Items[i].Databases.GetLength(0); ++j)
        {
          job.databases[j] = resXML.Items[i].Databases[j].Value;
        }
        listJobs.Add(job);
      }
      // The limits are applied after max was computed, so the ids of dropped jobs still count
      // toward maxID and are not reused.
      VerificaLimiteLicenta();
      maxID = max;
      file.Close();
      IncarcaListaJoburiInListView();
    }

    /// <summary>
    /// Opens the selected job for editing. A job in progress is settled first: Cancel aborts, No
    /// discards it, and Yes saves it but aborts if validation fails. A job that is only being
    /// viewed is simply closed. The matching job then becomes crJob in EditJob mode, and filling
    /// the controls reconnects to its SQL server.
    /// </summary>
    private void toolStripButtonJobEdit_Click(object sender, EventArgs e)
    {
      if (listViewJobs.SelectedItems.Count == 0)
        return;
      // Each list item's Tag holds the job id set in IncarcaListaJoburiInListView, not its
      // position in the list.
      // Read before a save below reloads the list and clears its selection.
      int idJob = Convert.ToInt32(listViewJobs.SelectedItems[0].Tag);
      if (stare != StariType.inactiv)
      {
        if ((stare == StariType.newJob) || (stare == StariType.EditJob))
        {
          DialogResult res = MessageBox.Show("Do you want to save current edited job?", titleMsgBox, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
          if (res == System.Windows.Forms.DialogResult.Cancel)
            return;
          if (res == System.Windows.Forms.DialogResult.No)
          {
            crJob.Clean();
            CleanControls();
            stare = StariType.inactiv;
          }
          else if (res == System.Windows.Forms.DialogResult.Yes)
          {
            if (!SalveazaJobInEditare())
              return;
            crJob.Clean();
            CleanControls();
            stare = StariType.inactiv;
          }
        }
        else if(stare==StariType.ViewJob)
        {
          crJob.Clean();
          CleanControls();
          stare = StariType.inactiv;
        }
      }

      // If the id is no longer in listJobs, nothing is loaded and the form stays in the inactiv
      // state left by the settling step.
      bool bFound = false;
      foreach (JobType job in listJobs)
        if (job.id == idJob)
        {
          crJob = job;
          bFound = true;
          break;
        }
      if (!bFound)
        return;
      stare = StariType.EditJob;
      CompleteazaControaleCuDateJob();
      SetStatus();
      ModificaStareButoane();

    }
    /// <summary>
    /// Builds the status text "Editing job: " followed by the server and its databases, in the same
    /// format as the list tooltip. View mode uses the same prefix. crJob.databases must be set when
    /// this runs.
    /// </summary>
    private void SetStatus()
    {
      string tt = crJob.sqlConnData.sqlServerName;
      tt = tt + " | ";
      for (int j = 0; j < crJob.databases.GetLength(0); ++j)
      {
        if (j == 0)
          tt = tt + crJob.databases[j];
        else
          tt = tt + ", " + crJob.databases[j];
      }
      toolStripStatusLabelCrJob.Text = "Editing job: " + tt;
    }
    /// <summary>
    /// Writes crJob into every control. The database tree is read again from the live server, and
    /// children whose names match the job's list, ignoring case, are checked. Databases the server
    /// no longer reports get no node, so they drop out of the job on its next save. If the
    /// connection fails, only the root node remains.
    /// </summary>
    private void CompleteazaControaleCuDateJob()
    {
      //Lista BD
      treeViewListDatabases.Nodes.Clear();
      treeViewListDatabases.Nodes.Add(crJob.sqlConnData.sqlServerName);
      try
      {
        Microsoft.SqlServer.Management.Common.ServerConnection srvConn = new Microsoft.SqlServer.Management.Common.ServerConnection();
        srvConn.ServerInstance = crJob.sqlConnData.sqlServerName;
        srvConn.LoginSecure = false;
        srvConn.Login = crJob.sqlConnData.sqlUserName;
        srvConn.Password = crJob.sqlConnData.sqlPassword;
        srvConn.ConnectTimeout = 60;

        Microsoft.SqlServer.Management.Smo.Server dbServer = new Microsoft.SqlServer.Management.Smo.Server(srvConn);
        foreach (Microsoft.SqlServer.Management.Smo.Database db in dbServer.Databases)
        {
          TreeNode nod=treeViewListDatabases.Nodes[0].Nodes.Add(db.Name);
          
          for (int i = 0; i < crJob.databases.GetLength(0); ++i)
          {
            if (crJob.databases[i].ToLower() == db.Name.ToLower())
            {
              nod.Checked=true;
              break;
            }
          }
        }
        treeViewListDatabases.Nodes[0].Expand();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
      // The panel is enabled here, but the callers run ModificaStareButoane afterwards, and that
      // sets the final pattern for the mode.
      splitContainer2.Panel2.Enabled = true;
      if (crJob.enableSaveToFolder)
      {
        // Setting Checked fires the CheckedChanged handler when the value changes, and that
        // handler writes the default folder. The next lines overwrite it with the job's folder, so
        // this order must be kept.
        checkBox_EnableLocalFolderBak.Checked = true;
        textBox_LocalFolder.Enabled = true;
        textBox_LocalFolder.Text = crJob.folder;
      }
      else
      {
        checkBox_EnableLocalFolderBak.Checked = false;
        textBox_LocalFolder.Enabled = false;
        textBox_LocalFolder.Text = "";
      }
      if (crJob.enableSaveToFTP)
      {
        // The same order applies here: the FTP CheckedChanged handler prefills the defaults first,
        // and the job values written after it replace them.
        checkBox_FTPBackup.Checked = true;
        panelFTP.Enabled = true;

        textBoxFTPServer.Text =crJob.ftpSettings.FTPServer;
        textBoxPort.Text = crJob.ftpSettings.FTPPort.ToString();
        textBoxFolder.Text = crJob.ftpSettings.FTPFolder;
        textBoxUserName.Text = crJob.ftpSettings.FTPUserName;
        textBoxPassword.Text = crJob.ftpSettings.FTPPassword;
      }
      else
      {
        checkBox_FTPBackup.Checked = false;
        panelFTP.Enabled = false;
        textBoxFTPServer.Text = "";
        textBoxPort.Text = "";
        textBoxFolder.Text = "";
        textBoxUserName.Text = "";
        textBoxPassword.Text = "";
      }
      if (crJob.enableEMailConfirmation)
      {
        checkBoxEnableEmail.Checked = true;
        textBoxEMailTo.Enabled = true;
        textBoxEMailTo.Text = crJob.EmailDestinatar;
      }
      else
      {
        checkBoxEnableEmail.Checked = false;
        textBoxEMailTo.Enabled = false;
        textBoxEMailTo.Text = "";
      }
      // Each day box is the AND of the mask with that day's DaySchedule flag.
      checkBoxMon.Checked = (crJob.schedule & (int)DaySchedule.Monday) != 0;
      checkBoxTue.Checked = (crJob.schedule & (int)DaySchedule.Tuesday) != 0;
      checkBoxWed.Checked = (crJob.schedule & (int)DaySchedule.Wednesday) != 0;
      checkBoxThu.Checked = (crJob.schedule & (int)DaySchedule.Thursday) != 0;
      checkBoxFri.Checked = (crJob.schedule & (int)DaySchedule.Friday) != 0;
      checkBoxSat.Checked = (crJob.schedule & (int)DaySchedule.Saturday) != 0;
      checkBoxSun.Checked = (crJob.schedule & (int)DaySchedule.Sunday) != 0;

      dateTimePickerHour.Value = crJob.timeSchedule;
    }
    /// <summary>
    /// Follows the same save path as toolStripButtonSaveJob_Click, without the status bar update.
    /// It returns false when validation fails, so the calling handler can leave the job open.
    /// </summary>
    private bool SalveazaJobInEditare()
    {
      if (VerificaValiditateJob(false))//editeaza job
      {
        if (crJob.type == 0)//nou
        {
          crJob.type = 1;//editat
          listJobs.Add(crJob);
          VerificaLimiteLicenta();
        }
        else
        {
          for (int i = 0; i < listJobs.Count; ++i)
          {
            if (crJob.id == listJobs[i].id)
            {
              listJobs[i] = crJob;
              break;
            }
          }
        }
        VerificaLimiteLicenta();
        SalveazaListaJoburiInXML();
        IncarcaListaJoburiInListView();
        return true;
      }
      return false;
    }
    /// <summary>
    /// Resets every detail control and disables both right-hand panels. Unchecking the two Save to
    /// boxes also fires their CheckedChanged handlers, which blank the same fields. The job list,
    /// crJob and stare are left for the caller to handle.
    /// </summary>
    private void CleanControls()
    {
      treeViewListDatabases.Nodes.Clear();
      splitContainer1.Panel2.Enabled = false;
      splitContainer2.Panel2.Enabled = false;
      checkBox_EnableLocalFolderBak.Checked = false;
      textBox_LocalFolder.Enabled = false;
      textBox_LocalFolder.Text = "";
      checkBox_FTPBackup.Checked = false;
      panelFTP.Enabled = false;
      textBoxFTPServer.Text = "";
      textBoxPort.Text = "";
      textBoxFolder.Text = "";
      textBoxUserName.Text = "";
      textBoxPassword.Text = "";
      checkBoxEnableEmail.Checked = false;
      textBoxEMailTo.Enabled = false;
      textBoxEMailTo.Text = "";
      checkBoxMon.Checked = false;
      checkBoxTue.Checked = false;
      checkBoxWed.Checked = false;
      checkBoxThu.Checked = false;
      checkBoxFri.Checked = false;
      checkBoxSat.Checked = false;
      checkBoxSun.Checked = false;

    }

    /// <summary>
    /// Reads AppSettings.xml from the working directory and decrypts the sender email password when
    /// it is not empty. Any failure, including a missing file, falls back silently to blank values
    /// with FTP port 21.
    /// </summary>
    private void LoadAppSettings()
    {
      System.IO.StreamReader file = null;
      try
      {
        file = new System.IO.StreamReader("AppSettings.xml");
        XmlSerializer reader = new XmlSerializer(typeof(AppSettings));
        appSettings=(AppSettings)reader.Deserialize(file);
        if (appSettings.EMailExpeditorPassword != "")
        {
          Crypto crp = new Crypto();
          appSettings.EMailExpeditorPassword = crp.DecryptString(appSettings.EMailExpeditorPassword);
        }
        file.Close();
      }
      catch (Exception)
      {
        if (file != null)
          file.Close();
        appSettings = new AppSettings();
        appSettings.DefaultFTPFolder = "";
        appSettings.DefaultFTPPort = 21;
        appSettings.DefaultFTPServer = "";
        appSettings.DefaultFTPUser = "";
        appSettings.DefaultLocalFolder = "";
        appSettings.DefaultTempSharedFolder = "";
        appSettings.EMailDestinatar = "";
        appSettings.EMailExpeditorPassword = "";
        appSettings.EMailExpeditorUserName = "";
        appSettings.SMTPServer = "";
      }
    }

    /// <summary>
    /// Passes the current settings to FormSettings and keeps the returned object on OK. It then
    /// builds a new AppSettings from it, encrypts that object's email password and writes it out.
    /// If the write fails, the error is shown but the new settings stay in use for this session.
    /// </summary>
    private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      FormSettings frmSet = new FormSettings();
      frmSet.appSettings = appSettings;
      if (frmSet.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        appSettings = frmSet.appSettings;

        try
        {
          AppSettings appSetNew = new AppSettings(appSettings);
          if (appSetNew.EMailExpeditorPassword != "")
          {
            Crypto crp = new Crypto();
            appSetNew.EMailExpeditorPassword = crp.EncryptString(appSetNew.EMailExpeditorPassword);
          }
          System.IO.StreamWriter file = new System.IO.StreamWriter("AppSettings.xml");
          XmlSerializer writer = new XmlSerializer(typeof(AppSettings));
          writer.Serialize(file, appSetNew);
          file.Close();
        }
        catch (Exception ex)
        {
          MessageBox.Show("Settings not saved: " + ex.Message, titleMsgBox);
        }
      }
      frmSet.Dispose();
    }

    /// <summary>
    /// Ends work on a new or edited job after asking whether to save it. Cancel, or a save that
    /// fails validation, keeps the job open. In the other modes only ModificaStareButoane runs.
    /// </summary>
    private void toolStripButtonClose_Click(object sender, EventArgs e)
    {
      if (stare == StariType.newJob || stare==StariType.EditJob)
      {
        DialogResult res = MessageBox.Show("Do you want to save current edited job?", titleMsgBox, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
        if (res == System.Windows.Forms.DialogResult.Cancel)
          return;
        if (res == System.Windows.Forms.DialogResult.No)
        {
          crJob.Clean();
          CleanControls();
          stare = StariType.inactiv;
        }
        else if (res == System.Windows.Forms.DialogResult.Yes)
        {
          if (!SalveazaJobInEditare())
            return;
          crJob.Clean();
          CleanControls();
          stare = StariType.inactiv;
        }
        toolStripStatusLabelCrJob.Text = "";
      }
      ModificaStareButoane();

    }

    /// <summary>
    /// Settles any job in progress the same way the edit button does. It then asks about the job
    /// with the selected id and removes it on Yes. The XML is rewritten whenever the handler gets
    /// past its early returns, even when nothing was removed.
    /// </summary>
    private void toolStripButtonJobRemove_Click(object sender, EventArgs e)
    {
      if (listViewJobs.SelectedItems.Count == 0)
        return;
      // Read before a save below reloads the list and clears its selection.
      int idJob = Convert.ToInt32(listViewJobs.SelectedItems[0].Tag);
      if (stare != StariType.inactiv)
      {
        if ((stare == StariType.newJob) || (stare == StariType.EditJob))
        {
          DialogResult res = MessageBox.Show("Do you want to save current edited job?", titleMsgBox, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
          if (res == System.Windows.Forms.DialogResult.Cancel)
            return;
          if (res == System.Windows.Forms.DialogResult.No)
          {
            crJob.Clean();
            CleanControls();
            stare = StariType.inactiv;
          }
          else if (res == System.Windows.Forms.DialogResult.Yes)
          {
            if (!SalveazaJobInEditare())
              return;
            crJob.Clean();
            CleanControls();
            stare = StariType.inactiv;
          }
        }
        else if (stare == StariType.ViewJob)
        {
          crJob.Clean();
          CleanControls();
          stare = StariType.inactiv;
        }
      }

      bool bFound = false;
      int idx = 0;
      foreach (JobType job in listJobs)
      {
        if (job.id == idJob)
        {
          if (MessageBox.Show("Do you want to delete selected job?", titleMsgBox, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
          {
            // The break right after RemoveAt ends the foreach before the changed list is
            // enumerated again.
            listJobs.RemoveAt(idx);
            bFound = true;
            break;
          }
        }
        // idx follows the position of the current job in the list, so RemoveAt removes the
        // matching entry.
        idx++;
      }
      if (bFound)
      {
        IncarcaListaJoburiInListView();
      }
      
      ModificaStareButoane();
      SalveazaListaJoburiInXML();
    }

    /// <summary>
    /// Enables controls according to stare. The Activation item is on only when the signature check
    /// or the SID check fails. Each mode sets only some controls, so the rest keep the values left
    /// by the previous call.
    /// </summary>
    private void ModificaStareButoane()
    {
      if (!LicenseData.chkSign() || !LicenseData.chkSID())
      {
        activationToolStripMenuItem.Enabled = true;
      }
      else
        activationToolStripMenuItem.Enabled = false;


      if (stare == StariType.inactiv)
      {
        toolStripButtonAddJob.Enabled = true;
        toolStripButtonJobEdit.Enabled = true;
        toolStripButtonJobRemove.Enabled = true;
        toolStripButtonClose.Enabled = false;
        toolStripButtonViewJob.Enabled = true;
        // In inactiv mode the whole right-hand side is disabled and only the job list buttons
        // work.
        splitContainer1.Panel2.Enabled = false;
      }
      else if (stare == StariType.ViewJob)
      {
        // ViewJob shows the details read-only: the database panel and the option groups are off,
        // but Run now stays on so the stored job can be run. The job list buttons keep the inactiv
        // settings, so another job can be picked while one is being viewed.
        splitContainer1.Panel2.Enabled = true;
        splitContainer2.Panel1.Enabled = false;
        splitContainer2.Panel2.Enabled = true;
        groupBoxSaveTo.Enabled = false;
        groupBoxEmail.Enabled = false;
        groupBoxSchedule.Enabled = false;
        toolStripButtonSaveJob.Enabled = false;
        toolStripButtonRunNow.Enabled = true;
      }
      else if (stare == StariType.EditJob)
      {
        toolStripButtonAddJob.Enabled = false;
        toolStripButtonJobEdit.Enabled = false;
        toolStripButtonJobRemove.Enabled = false;
        toolStripButtonClose.Enabled = true;
        toolStripButtonViewJob.Enabled = false;
        splitContainer1.Panel2.Enabled = true;
        splitContainer2.Panel1.Enabled = true;
        // Edit mode keeps the job's server: connect and disconnect are off, and only the database
        // choice and the options can change.
        toolStripButtonConnectSrv.Enabled = false;
        toolStripButtonDisconnectSrv.Enabled = false;
        groupBoxSaveTo.Enabled = true;
        groupBoxEmail.Enabled = true;
        groupBoxSchedule.Enabled = true;
        toolStripButtonSaveJob.Enabled = true;
        toolStripButtonRunNow.Enabled = true;
      }
      else if (stare == StariType.newJob)
      {
        toolStripButtonAddJob.Enabled = false;
        toolStripButtonJobEdit.Enabled = false;
        toolStripButtonJobRemove.Enabled = false;
        toolStripButtonClose.Enabled = true;
        toolStripButtonViewJob.Enabled = false;
        splitContainer1.Panel2.Enabled = true;
        splitContainer2.Panel1.Enabled = true;
        toolStripButtonConnectSrv.Enabled = true;
        toolStripButtonDisconnectSrv.Enabled = true;
        groupBoxSaveTo.Enabled = true;
        groupBoxEmail.Enabled = true;
        groupBoxSchedule.Enabled = true;
        toolStripButtonSaveJob.Enabled = true;
        toolStripButtonRunNow.Enabled = true;
      }
    }

    /// <summary>
    /// Shows the "BakSQLOverFTP" event log in EventLogViewer as a modal dialog.
    /// </summary>
    private void logToolStripMenuItem_Click(object sender, EventArgs e)
    {
      EventLog evtLog = new EventLog("BakSQLOverFTP");
      EventLogViewer viewer = new EventLogViewer(evtLog);
      viewer.ShowDialog();
      viewer.Dispose();

    }

    /// <summary>
    /// Restarts the local "BackupBD" Windows service in two stages, stop and then start, each in
    /// its own try block. Waiting for the stop has no time limit, while the start waits up to 30
    /// seconds. Only a failure in the start stage is shown. exc holds a stop error until a start
    /// error replaces it.
    /// </summary>
    private void restartServiceToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ServiceController sc = new ServiceController();
      sc.MachineName = ".";
      sc.ServiceName = "BackupBD";

      
      Exception exc=null;
      // A start that does not reach Running within this time is reported as an error.
      TimeSpan timeout = TimeSpan.FromSeconds(30);
      try
      {
        // Reading the status throws when the service is not installed.
        // First makes sure the service is stopped, waiting for a stop already under way. An error
        // here is kept but not shown, and the start attempt still runs.
        if (sc.Status != ServiceControllerStatus.Stopped)
        {
          switch (sc.Status)
          {
            case ServiceControllerStatus.StopPending:
              sc.WaitForStatus(ServiceControllerStatus.Stopped);
              break;
            default:
              sc.Stop();
              sc.WaitForStatus(ServiceControllerStatus.Stopped);
              break;
          }
        }
      }
      catch (Exception ex)
      {
        exc = ex;
      }
      try
      {
        // After the first stage this normally finds Stopped. The other cases cover a service that
        // changed state in between, or one whose stop stage threw.
        if (sc.Status != ServiceControllerStatus.Running)
        {
          switch (sc.Status)
          {
            case ServiceControllerStatus.Stopped:
              sc.Start();
              // When the 30 seconds pass, WaitForStatus throws, and the catch below reports it as
              // a start error.
              sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
              break;
            case ServiceControllerStatus.StopPending:
              sc.WaitForStatus(ServiceControllerStatus.Stopped);
              sc.Start();
              sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
              break;
            case ServiceControllerStatus.StartPending:
              sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
              break;
            default:
              sc.Start();
              sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
              break;
          }
        }
      }
      catch (Exception ex)
      {
        exc = ex;
        MessageBox.Show("Error start service: " + exc.Message);
      }

      
    }

    /// <summary>
    /// Asks on every close whether to restart the service so it picks up changed jobs, and never
    /// cancels the close. The restart handler is called directly with null event arguments, which
    /// it does not read.
    /// </summary>
    private void FormCfg_FormClosing(object sender, FormClosingEventArgs e)
    {
      if(MessageBox.Show("If you made backup jobs changes it is necessary to restart the service\r\nDo you want to restart the service", 
                                titleMsgBox,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
        restartServiceToolStripMenuItem_Click(this, null);

    }

    private void activationToolStripMenuItem_Click(object sender, EventArgs e)
    {
      FormActivation frm = new FormActivation();
      frm.ShowDialog();
    }

    /// <summary>
    /// Uses the same selection lookup and the same settling of a job in progress as the edit
    /// button. It then loads the job in ViewJob mode, which still reconnects to its SQL server to
    /// fill the tree.
    /// </summary>
    private void toolStripButtonViewJob_Click(object sender, EventArgs e)
    {


      if (listViewJobs.SelectedItems.Count == 0)
        return;
      // Read before a save below reloads the list and clears its selection.
      int idJob = Convert.ToInt32(listViewJobs.SelectedItems[0].Tag);
      if (stare != StariType.inactiv)
      {
        if ((stare == StariType.newJob) || (stare == StariType.EditJob))
        {
          DialogResult res = MessageBox.Show("Do you want to save current edited job?", titleMsgBox, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
          if (res == System.Windows.Forms.DialogResult.Cancel)
            return;
          if (res == System.Windows.Forms.DialogResult.No)
          {
            crJob.Clean();
            CleanControls();
            stare = StariType.inactiv;
          }
          else if (res == System.Windows.Forms.DialogResult.Yes)
          {
            if (!SalveazaJobInEditare())
              return;
            crJob.Clean();
            CleanControls();
            stare = StariType.inactiv;
          }
        }
        else if (stare == StariType.ViewJob)
        {
          crJob.Clean();
          CleanControls();
          stare = StariType.inactiv;
        }
      }

      bool bFound = false;
      foreach (JobType job in listJobs)
        if (job.id == idJob)
        {
          crJob = job;
          bFound = true;
          break;
        }
      if (!bFound)
        return;
      stare = StariType.ViewJob;
      CompleteazaControaleCuDateJob();
      SetStatus();
      ModificaStareButoane();
    }

    private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
    {
      AboutBox fAbout = new AboutBox();
      fAbout.ShowDialog();
      fAbout.Dispose();
    }

    private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
    {
                // The help file is looked up in the current directory, not the executable's
                // folder, and is opened through a file URL.
                string curDir = Directory.GetCurrentDirectory();
                Help.ShowHelp(this, "file://" + curDir + "\\BakBD.chm");
    }

    private void toolStripStatusLabelLinkDorsanor_Click(object sender, EventArgs e)
    {
      // Opens the web address through Process.Start, which passes it to the system's default
      // handler.
      Process.Start("http://www.softwarestore.example/");
    }
  }
}
