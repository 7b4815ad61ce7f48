namespace BakSQLCfg
{
  partial class FormCfg
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCfg));
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.restartServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.activationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.listViewJobs = new System.Windows.Forms.ListView();
      this.label6 = new System.Windows.Forms.Label();
      this.toolStripJobs = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonAddJob = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonViewJob = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonJobEdit = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonClose = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonJobRemove = new System.Windows.Forms.ToolStripButton();
      this.splitContainer2 = new System.Windows.Forms.SplitContainer();
      this.treeViewListDatabases = new System.Windows.Forms.TreeView();
      this.label7 = new System.Windows.Forms.Label();
      this.toolStripConnDatabases = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonConnectSrv = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonDisconnectSrv = new System.Windows.Forms.ToolStripButton();
      this.label8 = new System.Windows.Forms.Label();
      this.groupBoxSchedule = new System.Windows.Forms.GroupBox();
      this.dateTimePickerHour = new System.Windows.Forms.DateTimePicker();
      this.checkBoxSun = new System.Windows.Forms.CheckBox();
      this.checkBoxSat = new System.Windows.Forms.CheckBox();
      this.checkBoxFri = new System.Windows.Forms.CheckBox();
      this.checkBoxThu = new System.Windows.Forms.CheckBox();
      this.checkBoxWed = new System.Windows.Forms.CheckBox();
      this.checkBoxTue = new System.Windows.Forms.CheckBox();
      this.checkBoxMon = new System.Windows.Forms.CheckBox();
      this.toolStripBackup = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonRunNow = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonSaveJob = new System.Windows.Forms.ToolStripButton();
      this.groupBoxEmail = new System.Windows.Forms.GroupBox();
      this.textBoxEMailTo = new System.Windows.Forms.TextBox();
      this.checkBoxEnableEmail = new System.Windows.Forms.CheckBox();
      this.groupBoxSaveTo = new System.Windows.Forms.GroupBox();
      this.label5 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.buttonBrowseFolder = new System.Windows.Forms.Button();
      this.textBox_LocalFolder = new System.Windows.Forms.TextBox();
      this.checkBox_FTPBackup = new System.Windows.Forms.CheckBox();
      this.checkBox_EnableLocalFolderBak = new System.Windows.Forms.CheckBox();
      this.shapeContainer1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
      this.lineShape1 = new Microsoft.VisualBasic.PowerPacks.LineShape();
      this.panelFTP = new System.Windows.Forms.Panel();
      this.textBoxFTPServer = new System.Windows.Forms.TextBox();
      this.textBoxPort = new System.Windows.Forms.TextBox();
      this.textBoxFolder = new System.Windows.Forms.TextBox();
      this.textBoxUserName = new System.Windows.Forms.TextBox();
      this.textBoxPassword = new System.Windows.Forms.TextBox();
      this.buttonTestFTP = new System.Windows.Forms.Button();
      this.statusStripDetails = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabelCrJob = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabelLinkDorsanor = new System.Windows.Forms.ToolStripStatusLabel();
      this.menuStrip1.SuspendLayout();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.toolStripJobs.SuspendLayout();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      this.toolStripConnDatabases.SuspendLayout();
      this.groupBoxSchedule.SuspendLayout();
      this.toolStripBackup.SuspendLayout();
      this.groupBoxEmail.SuspendLayout();
      this.groupBoxSaveTo.SuspendLayout();
      this.panelFTP.SuspendLayout();
      this.statusStripDetails.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(877, 24);
      this.menuStrip1.TabIndex = 2;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // toolsToolStripMenuItem
      // 
      this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem,
            this.logToolStripMenuItem,
            this.restartServiceToolStripMenuItem});
      this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
      this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
      this.toolsToolStripMenuItem.Text = "Tools";
      // 
      // settingsToolStripMenuItem
      // 
      this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
      this.settingsToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
      this.settingsToolStripMenuItem.Text = "Settings";
      this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
      // 
      // logToolStripMenuItem
      // 
      this.logToolStripMenuItem.Name = "logToolStripMenuItem";
      this.logToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
      this.logToolStripMenuItem.Text = "Log";
      this.logToolStripMenuItem.Click += new System.EventHandler(this.logToolStripMenuItem_Click);
      // 
      // restartServiceToolStripMenuItem
      // 
      this.restartServiceToolStripMenuItem.Name = "restartServiceToolStripMenuItem";
      this.restartServiceToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
      this.restartServiceToolStripMenuItem.Text = "Restart service";
      this.restartServiceToolStripMenuItem.Click += new System.EventHandler(this.restartServiceToolStripMenuItem_Click);
      // 
      // helpToolStripMenuItem
      // 
      this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.contentsToolStripMenuItem,
            this.activationToolStripMenuItem});
      this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
      this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
      this.helpToolStripMenuItem.Text = "Help";
      // 
      // aboutToolStripMenuItem
      // 
      this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
      this.aboutToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
      this.aboutToolStripMenuItem.Text = "About";
      this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
      // 
      // contentsToolStripMenuItem
      // 
      this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
      this.contentsToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
      this.contentsToolStripMenuItem.Text = "Contents";
      this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
      // 
      // activationToolStripMenuItem
      // 
      this.activationToolStripMenuItem.Name = "activationToolStripMenuItem";
      this.activationToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
      this.activationToolStripMenuItem.Text = "Activation";
      this.activationToolStripMenuItem.Click += new System.EventHandler(this.activationToolStripMenuItem_Click);
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.Location = new System.Drawing.Point(0, 24);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Panel1.Controls.Add(this.listViewJobs);
      this.splitContainer1.Panel1.Controls.Add(this.label6);
      this.splitContainer1.Panel1.Controls.Add(this.toolStripJobs);
      this.splitContainer1.Panel1MinSize = 150;
      this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
      this.splitContainer1.Panel2.Enabled = false;
      this.splitContainer1.Size = new System.Drawing.Size(877, 403);
      this.splitContainer1.SplitterDistance = 212;
      this.splitContainer1.TabIndex = 0;
      // 
      // listViewJobs
      // 
      this.listViewJobs.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listViewJobs.Location = new System.Drawing.Point(0, 67);
      this.listViewJobs.Name = "listViewJobs";
      this.listViewJobs.ShowItemToolTips = true;
      this.listViewJobs.Size = new System.Drawing.Size(212, 336);
      this.listViewJobs.TabIndex = 4;
      this.listViewJobs.UseCompatibleStateImageBehavior = false;
      this.listViewJobs.View = System.Windows.Forms.View.Details;
      // 
      // label6
      // 
      this.label6.Dock = System.Windows.Forms.DockStyle.Top;
      this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label6.Location = new System.Drawing.Point(0, 39);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(212, 28);
      this.label6.TabIndex = 3;
      this.label6.Text = "Job list";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // toolStripJobs
      // 
      this.toolStripJobs.ImageScalingSize = new System.Drawing.Size(32, 32);
      this.toolStripJobs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddJob,
            this.toolStripButtonViewJob,
            this.toolStripButtonJobEdit,
            this.toolStripButtonClose,
            this.toolStripButtonJobRemove});
      this.toolStripJobs.Location = new System.Drawing.Point(0, 0);
      this.toolStripJobs.Name = "toolStripJobs";
      this.toolStripJobs.Size = new System.Drawing.Size(212, 39);
      this.toolStripJobs.TabIndex = 0;
      this.toolStripJobs.Text = "toolStrip1";
      // 
      // toolStripButtonAddJob
      // 
      this.toolStripButtonAddJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonAddJob.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddJob.Image")));
      this.toolStripButtonAddJob.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonAddJob.Name = "toolStripButtonAddJob";
      this.toolStripButtonAddJob.Size = new System.Drawing.Size(36, 36);
      this.toolStripButtonAddJob.Text = "New job";
      this.toolStripButtonAddJob.Click += new System.EventHandler(this.toolStripButtonAddJob_Click);
      // 
      // toolStripButtonViewJob
      // 
      this.toolStripButtonViewJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonViewJob.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonViewJob.Image")));
      this.toolStripButtonViewJob.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonViewJob.Name = "toolStripButtonViewJob";
      this.toolStripButtonViewJob.Size = new System.Drawing.Size(36, 36);
      this.toolStripButtonViewJob.Text = "View job details";
      this.toolStripButtonViewJob.Click += new System.EventHandler(this.toolStripButtonViewJob_Click);
      // 
      // toolStripButtonJobEdit
      // 
      this.toolStripButtonJobEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonJobEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonJobEdit.Image")));
      this.toolStripButtonJobEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonJobEdit.Name = "toolStripButtonJobEdit";
      this.toolStripButtonJobEdit.Size = new System.Drawing.Size(36, 36);
      this.toolStripButtonJobEdit.Text = "View/Edit job";
      this.toolStripButtonJobEdit.Click += new System.EventHandler(this.toolStripButtonJobEdit_Click);
      // 
      // toolStripButtonClose
      // 
      this.toolStripButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonClose.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonClose.Image")));
      this.toolStripButtonClose.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonClose.Name = "toolStripButtonClose";
      this.toolStripButtonClose.Size = new System.Drawing.Size(36, 36);
      this.toolStripButtonClose.Text = "Accept and close job";
      this.toolStripButtonClose.Click += new System.EventHandler(this.toolStripButtonClose_Click);
      // 
      // toolStripButtonJobRemove
      // 
      this.toolStripButtonJobRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonJobRemove.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonJobRemove.Image")));
      this.toolStripButtonJobRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonJobRemove.Name = "toolStripButtonJobRemove";
      this.toolStripButtonJobRemove.Size = new System.Drawing.Size(36, 36);
      this.toolStripButtonJobRemove.Text = "Remove job";
      this.toolStripButtonJobRemove.Click += new System.EventHandler(this.toolStripButtonJobRemove_Click);
      // 
      // splitContainer2
      // 
      this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer2.Location = new System.Drawing.Point(0, 0);
      this.splitContainer2.Name = "splitContainer2";
      this.splitContainer2.Panel1.Controls.Add(this.treeViewListDatabases);
      this.splitContainer2.Panel1.Controls.Add(this.label7);
      this.splitContainer2.Panel1.Controls.Add(this.toolStripConnDatabases);
      this.splitContainer2.Panel2.Controls.Add(this.label8);
      this.splitContainer2.Panel2.Controls.Add(this.groupBoxSchedule);
      this.splitContainer2.Panel2.Controls.Add(this.toolStripBackup);
      this.splitContainer2.Panel2.Controls.Add(this.groupBoxEmail);
      this.splitContainer2.Panel2.Controls.Add(this.groupBoxSaveTo);
      this.splitContainer2.Panel2.Enabled = false;
      this.splitContainer2.Size = new System.Drawing.Size(661, 403);
      this.splitContainer2.SplitterDistance = 220;
      this.splitContainer2.TabIndex = 0;
      // 
      // treeViewListDatabases
      // 
      this.treeViewListDatabases.CheckBoxes = true;
      this.treeViewListDatabases.Dock = System.Windows.Forms.DockStyle.Fill;
      this.treeViewListDatabases.Location = new System.Drawing.Point(0, 67);
      this.treeViewListDatabases.Name = "treeViewListDatabases";
      this.treeViewListDatabases.Size = new System.Drawing.Size(220, 336);
      this.treeViewListDatabases.TabIndex = 2;
      this.treeViewListDatabases.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewListDatabases_AfterCheck);
      // 
      // label7
      // 
      this.label7.Dock = System.Windows.Forms.DockStyle.Top;
      this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label7.Location = new System.Drawing.Point(0, 39);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(220, 28);
      this.label7.TabIndex = 1;
      this.label7.Text = "Databases";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // toolStripConnDatabases
      // 
      this.toolStripConnDatabases.ImageScalingSize = new System.Drawing.Size(32, 32);
      this.toolStripConnDatabases.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonConnectSrv,
            this.toolStripButtonDisconnectSrv});
      this.toolStripConnDatabases.Location = new System.Drawing.Point(0, 0);
      this.toolStripConnDatabases.Name = "toolStripConnDatabases";
      this.toolStripConnDatabases.Size = new System.Drawing.Size(220, 39);
      this.toolStripConnDatabases.TabIndex = 0;
      this.toolStripConnDatabases.Text = "toolStrip2";
      // 
      // toolStripButtonConnectSrv
      // 
      this.toolStripButtonConnectSrv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonConnectSrv.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonConnectSrv.Image")));
      this.toolStripButtonConnectSrv.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonConnectSrv.Name = "toolStripButtonConnectSrv";
      this.toolStripButtonConnectSrv.Size = new System.Drawing.Size(36, 36);
      this.toolStripButtonConnectSrv.Text = "Connect to SQL Server";
      this.toolStripButtonConnectSrv.Click += new System.EventHandler(this.toolStripButtonConnectSrv_Click);
      // 
      // toolStripButtonDisconnectSrv
      // 
      this.toolStripButtonDisconnectSrv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonDisconnectSrv.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDisconnectSrv.Image")));
      this.toolStripButtonDisconnectSrv.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonDisconnectSrv.Name = "toolStripButtonDisconnectSrv";
      this.toolStripButtonDisconnectSrv.Size = new System.Drawing.Size(36, 36);
      this.toolStripButtonDisconnectSrv.Text = "Disconnect";
      this.toolStripButtonDisconnectSrv.Click += new System.EventHandler(this.toolStripButtonDisconnectSrv_Click);
      // 
      // label8
      // 
      this.label8.Dock = System.Windows.Forms.DockStyle.Top;
      this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label8.Location = new System.Drawing.Point(0, 39);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(437, 28);
      this.label8.TabIndex = 13;
      this.label8.Text = "Backup job details";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // groupBoxSchedule
      // 
      this.groupBoxSchedule.Controls.Add(this.dateTimePickerHour);
      this.groupBoxSchedule.Controls.Add(this.checkBoxSun);
      this.groupBoxSchedule.Controls.Add(this.checkBoxSat);
      this.groupBoxSchedule.Controls.Add(this.checkBoxFri);
      this.groupBoxSchedule.Controls.Add(this.checkBoxThu);
      this.groupBoxSchedule.Controls.Add(this.checkBoxWed);
      this.groupBoxSchedule.Controls.Add(this.checkBoxTue);
      this.groupBoxSchedule.Controls.Add(this.checkBoxMon);
      this.groupBoxSchedule.Location = new System.Drawing.Point(15, 271);
      this.groupBoxSchedule.Name = "groupBoxSchedule";
      this.groupBoxSchedule.Size = new System.Drawing.Size(405, 50);
      this.groupBoxSchedule.TabIndex = 12;
      this.groupBoxSchedule.TabStop = false;
      this.groupBoxSchedule.Text = "Schedule";
      // 
      // dateTimePickerHour
      // 
      this.dateTimePickerHour.CustomFormat = "H:mm";
      this.dateTimePickerHour.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dateTimePickerHour.Location = new System.Drawing.Point(314, 17);
      this.dateTimePickerHour.Name = "dateTimePickerHour";
      this.dateTimePickerHour.ShowUpDown = true;
      this.dateTimePickerHour.Size = new System.Drawing.Size(78, 20);
      this.dateTimePickerHour.TabIndex = 7;
      // 
      // checkBoxSun
      // 
      this.checkBoxSun.AutoSize = true;
      this.checkBoxSun.Location = new System.Drawing.Point(222, 19);
      this.checkBoxSun.Name = "checkBoxSun";
      this.checkBoxSun.Size = new System.Drawing.Size(33, 17);
      this.checkBoxSun.TabIndex = 6;
      this.checkBoxSun.Text = "S";
      this.checkBoxSun.UseVisualStyleBackColor = true;
      // 
      // checkBoxSat
      // 
      this.checkBoxSat.AutoSize = true;
      this.checkBoxSat.Location = new System.Drawing.Point(187, 19);
      this.checkBoxSat.Name = "checkBoxSat";
      this.checkBoxSat.Size = new System.Drawing.Size(33, 17);
      this.checkBoxSat.TabIndex = 5;
      this.checkBoxSat.Text = "S";
      this.checkBoxSat.UseVisualStyleBackColor = true;
      // 
      // checkBoxFri
      // 
      this.checkBoxFri.AutoSize = true;
      this.checkBoxFri.Location = new System.Drawing.Point(153, 19);
      this.checkBoxFri.Name = "checkBoxFri";
      this.checkBoxFri.Size = new System.Drawing.Size(32, 17);
      this.checkBoxFri.TabIndex = 4;
      this.checkBoxFri.Text = "F";
      this.checkBoxFri.UseVisualStyleBackColor = true;
      // 
      // checkBoxThu
      // 
      this.checkBoxThu.AutoSize = true;
      this.checkBoxThu.Location = new System.Drawing.Point(118, 19);
      this.checkBoxThu.Name = "checkBoxThu";
      this.checkBoxThu.Size = new System.Drawing.Size(33, 17);
      this.checkBoxThu.TabIndex = 3;
      this.checkBoxThu.Text = "T";
      this.checkBoxThu.UseVisualStyleBackColor = true;
      // 
      // checkBoxWed
      // 
      this.checkBoxWed.AutoSize = true;
      this.checkBoxWed.Location = new System.Drawing.Point(79, 19);
      this.checkBoxWed.Name = "checkBoxWed";
      this.checkBoxWed.Size = new System.Drawing.Size(37, 17);
      this.checkBoxWed.TabIndex = 2;
      this.checkBoxWed.Text = "W";
      this.checkBoxWed.UseVisualStyleBackColor = true;
      // 
      // checkBoxTue
      // 
      this.checkBoxTue.AutoSize = true;
      this.checkBoxTue.Location = new System.Drawing.Point(44, 19);
      this.checkBoxTue.Name = "checkBoxTue";
      this.checkBoxTue.Size = new System.Drawing.Size(33, 17);
      this.checkBoxTue.TabIndex = 1;
      this.checkBoxTue.Text = "T";
      this.checkBoxTue.UseVisualStyleBackColor = true;
      // 
      // checkBoxMon
      // 
      this.checkBoxMon.AutoSize = true;
      this.checkBoxMon.Location = new System.Drawing.Point(7, 19);
      this.checkBoxMon.Name = "checkBoxMon";
      this.checkBoxMon.Size = new System.Drawing.Size(35, 17);
      this.checkBoxMon.TabIndex = 0;
      this.checkBoxMon.Text = "M";
      this.checkBoxMon.UseVisualStyleBackColor = true;
      // 
      // toolStripBackup
      // 
      this.toolStripBackup.ImageScalingSize = new System.Drawing.Size(32, 32);
      this.toolStripBackup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRunNow,
            this.toolStripButtonSaveJob});
      this.toolStripBackup.Location = new System.Drawing.Point(0, 0);
      this.toolStripBackup.Name = "toolStripBackup";
      this.toolStripBackup.Size = new System.Drawing.Size(437, 39);
      this.toolStripBackup.TabIndex = 11;
      this.toolStripBackup.Text = "toolStrip1";
      // 
      // toolStripButtonRunNow
      // 
      this.toolStripButtonRunNow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonRunNow.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRunNow.Image")));
      this.toolStripButtonRunNow.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonRunNow.Name = "toolStripButtonRunNow";
      this.toolStripButtonRunNow.Size = new System.Drawing.Size(36, 36);
      this.toolStripButtonRunNow.Text = "Execute backup now";
      this.toolStripButtonRunNow.Click += new System.EventHandler(this.toolStripButtonRunNow_Click);
      // 
      // toolStripButtonSaveJob
      // 
      this.toolStripButtonSaveJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonSaveJob.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSaveJob.Image")));
      this.toolStripButtonSaveJob.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonSaveJob.Name = "toolStripButtonSaveJob";
      this.toolStripButtonSaveJob.Size = new System.Drawing.Size(36, 36);
      this.toolStripButtonSaveJob.Text = "Save job";
      this.toolStripButtonSaveJob.Click += new System.EventHandler(this.toolStripButtonSaveJob_Click);
      // 
      // groupBoxEmail
      // 
      this.groupBoxEmail.Controls.Add(this.textBoxEMailTo);
      this.groupBoxEmail.Controls.Add(this.checkBoxEnableEmail);
      this.groupBoxEmail.Location = new System.Drawing.Point(15, 326);
      this.groupBoxEmail.Name = "groupBoxEmail";
      this.groupBoxEmail.Size = new System.Drawing.Size(405, 50);
      this.groupBoxEmail.TabIndex = 10;
      this.groupBoxEmail.TabStop = false;
      // 
      // textBoxEMailTo
      // 
      this.textBoxEMailTo.Enabled = false;
      this.textBoxEMailTo.Location = new System.Drawing.Point(133, 17);
      this.textBoxEMailTo.Multiline = true;
      this.textBoxEMailTo.Name = "textBoxEMailTo";
      this.textBoxEMailTo.Size = new System.Drawing.Size(259, 20);
      this.textBoxEMailTo.TabIndex = 1;
      // 
      // checkBoxEnableEmail
      // 
      this.checkBoxEnableEmail.AutoSize = true;
      this.checkBoxEnableEmail.Location = new System.Drawing.Point(7, 20);
      this.checkBoxEnableEmail.Name = "checkBoxEnableEmail";
      this.checkBoxEnableEmail.Size = new System.Drawing.Size(124, 17);
      this.checkBoxEnableEmail.TabIndex = 0;
      this.checkBoxEnableEmail.Text = "EMail confirmation to";
      this.checkBoxEnableEmail.UseVisualStyleBackColor = true;
      this.checkBoxEnableEmail.Click += new System.EventHandler(this.checkBoxEnableEmail_Click);
      // 
      // groupBoxSaveTo
      // 
      this.groupBoxSaveTo.Controls.Add(this.label5);
      this.groupBoxSaveTo.Controls.Add(this.label4);
      this.groupBoxSaveTo.Controls.Add(this.label3);
      this.groupBoxSaveTo.Controls.Add(this.label2);
      this.groupBoxSaveTo.Controls.Add(this.label1);
      this.groupBoxSaveTo.Controls.Add(this.buttonBrowseFolder);
      this.groupBoxSaveTo.Controls.Add(this.textBox_LocalFolder);
      this.groupBoxSaveTo.Controls.Add(this.checkBox_FTPBackup);
      this.groupBoxSaveTo.Controls.Add(this.checkBox_EnableLocalFolderBak);
      this.groupBoxSaveTo.Controls.Add(this.shapeContainer1);
      this.groupBoxSaveTo.Controls.Add(this.panelFTP);
      this.groupBoxSaveTo.Location = new System.Drawing.Point(15, 70);
      this.groupBoxSaveTo.Name = "groupBoxSaveTo";
      this.groupBoxSaveTo.Size = new System.Drawing.Size(405, 195);
      this.groupBoxSaveTo.TabIndex = 8;
      this.groupBoxSaveTo.TabStop = false;
      this.groupBoxSaveTo.Text = "Save to";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label5.Location = new System.Drawing.Point(15, 108);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(47, 16);
      this.label5.TabIndex = 23;
      this.label5.Text = "Folder";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label4.Location = new System.Drawing.Point(219, 137);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(68, 16);
      this.label4.TabIndex = 21;
      this.label4.Text = "Password";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label3.Location = new System.Drawing.Point(15, 137);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(74, 16);
      this.label3.TabIndex = 17;
      this.label3.Text = "User name";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.Location = new System.Drawing.Point(290, 81);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(32, 16);
      this.label2.TabIndex = 15;
      this.label2.Text = "Port";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(14, 81);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(48, 16);
      this.label1.TabIndex = 11;
      this.label1.Text = "Server";
      // 
      // buttonBrowseFolder
      // 
      this.buttonBrowseFolder.Enabled = false;
      this.buttonBrowseFolder.Location = new System.Drawing.Point(336, 20);
      this.buttonBrowseFolder.Name = "buttonBrowseFolder";
      this.buttonBrowseFolder.Size = new System.Drawing.Size(63, 23);
      this.buttonBrowseFolder.TabIndex = 2;
      this.buttonBrowseFolder.Text = "Browse";
      this.buttonBrowseFolder.UseVisualStyleBackColor = true;
      this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowseFolder_Click);
      // 
      // textBox_LocalFolder
      // 
      this.textBox_LocalFolder.Location = new System.Drawing.Point(133, 20);
      this.textBox_LocalFolder.Name = "textBox_LocalFolder";
      this.textBox_LocalFolder.ReadOnly = true;
      this.textBox_LocalFolder.Size = new System.Drawing.Size(195, 20);
      this.textBox_LocalFolder.TabIndex = 1;
      // 
      // checkBox_FTPBackup
      // 
      this.checkBox_FTPBackup.AutoSize = true;
      this.checkBox_FTPBackup.Location = new System.Drawing.Point(7, 57);
      this.checkBox_FTPBackup.Name = "checkBox_FTPBackup";
      this.checkBox_FTPBackup.Size = new System.Drawing.Size(46, 17);
      this.checkBox_FTPBackup.TabIndex = 0;
      this.checkBox_FTPBackup.Text = "FTP";
      this.checkBox_FTPBackup.UseVisualStyleBackColor = true;
      this.checkBox_FTPBackup.CheckedChanged += new System.EventHandler(this.checkBox_FTPBackup_CheckedChanged);
      // 
      // checkBox_EnableLocalFolderBak
      // 
      this.checkBox_EnableLocalFolderBak.AutoSize = true;
      this.checkBox_EnableLocalFolderBak.Location = new System.Drawing.Point(7, 20);
      this.checkBox_EnableLocalFolderBak.Name = "checkBox_EnableLocalFolderBak";
      this.checkBox_EnableLocalFolderBak.Size = new System.Drawing.Size(81, 17);
      this.checkBox_EnableLocalFolderBak.TabIndex = 0;
      this.checkBox_EnableLocalFolderBak.Text = "Local folder";
      this.checkBox_EnableLocalFolderBak.UseVisualStyleBackColor = true;
      this.checkBox_EnableLocalFolderBak.CheckedChanged += new System.EventHandler(this.checkBox_EnableLocalFolderBak_CheckedChanged);
      // 
      // shapeContainer1
      // 
      this.shapeContainer1.Location = new System.Drawing.Point(3, 16);
      this.shapeContainer1.Margin = new System.Windows.Forms.Padding(0);
      this.shapeContainer1.Name = "shapeContainer1";
      this.shapeContainer1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.lineShape1});
      this.shapeContainer1.Size = new System.Drawing.Size(399, 176);
      this.shapeContainer1.TabIndex = 24;
      this.shapeContainer1.TabStop = false;
      // 
      // lineShape1
      // 
      this.lineShape1.BorderColor = System.Drawing.SystemColors.ButtonShadow;
      this.lineShape1.Name = "lineShape1";
      this.lineShape1.X1 = 1;
      this.lineShape1.X2 = 399;
      this.lineShape1.Y1 = 34;
      this.lineShape1.Y2 = 34;
      // 
      // panelFTP
      // 
      this.panelFTP.Controls.Add(this.textBoxFTPServer);
      this.panelFTP.Controls.Add(this.textBoxPort);
      this.panelFTP.Controls.Add(this.textBoxFolder);
      this.panelFTP.Controls.Add(this.textBoxUserName);
      this.panelFTP.Controls.Add(this.textBoxPassword);
      this.panelFTP.Controls.Add(this.buttonTestFTP);
      this.panelFTP.Enabled = false;
      this.panelFTP.Location = new System.Drawing.Point(15, 76);
      this.panelFTP.Name = "panelFTP";
      this.panelFTP.Size = new System.Drawing.Size(384, 113);
      this.panelFTP.TabIndex = 25;
      // 
      // textBoxFTPServer
      // 
      this.textBoxFTPServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxFTPServer.Location = new System.Drawing.Point(53, 2);
      this.textBoxFTPServer.Name = "textBoxFTPServer";
      this.textBoxFTPServer.Size = new System.Drawing.Size(198, 22);
      this.textBoxFTPServer.TabIndex = 12;
      // 
      // textBoxPort
      // 
      this.textBoxPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxPort.Location = new System.Drawing.Point(316, 2);
      this.textBoxPort.Name = "textBoxPort";
      this.textBoxPort.Size = new System.Drawing.Size(56, 22);
      this.textBoxPort.TabIndex = 13;
      // 
      // textBoxFolder
      // 
      this.textBoxFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxFolder.Location = new System.Drawing.Point(53, 30);
      this.textBoxFolder.Name = "textBoxFolder";
      this.textBoxFolder.Size = new System.Drawing.Size(198, 22);
      this.textBoxFolder.TabIndex = 14;
      // 
      // textBoxUserName
      // 
      this.textBoxUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxUserName.Location = new System.Drawing.Point(75, 58);
      this.textBoxUserName.Name = "textBoxUserName";
      this.textBoxUserName.Size = new System.Drawing.Size(106, 22);
      this.textBoxUserName.TabIndex = 16;
      // 
      // textBoxPassword
      // 
      this.textBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxPassword.Location = new System.Drawing.Point(273, 58);
      this.textBoxPassword.Name = "textBoxPassword";
      this.textBoxPassword.PasswordChar = '*';
      this.textBoxPassword.Size = new System.Drawing.Size(99, 22);
      this.textBoxPassword.TabIndex = 18;
      // 
      // buttonTestFTP
      // 
      this.buttonTestFTP.Location = new System.Drawing.Point(146, 87);
      this.buttonTestFTP.Name = "buttonTestFTP";
      this.buttonTestFTP.Size = new System.Drawing.Size(75, 23);
      this.buttonTestFTP.TabIndex = 19;
      this.buttonTestFTP.Text = "Test FTP";
      this.buttonTestFTP.UseVisualStyleBackColor = true;
      this.buttonTestFTP.Click += new System.EventHandler(this.buttonTestFTP_Click);
      // 
      // statusStripDetails
      // 
      this.statusStripDetails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCrJob,
            this.toolStripStatusLabelLinkDorsanor});
      this.statusStripDetails.Location = new System.Drawing.Point(0, 405);
      this.statusStripDetails.Name = "statusStripDetails";
      this.statusStripDetails.Size = new System.Drawing.Size(877, 22);
      this.statusStripDetails.TabIndex = 1;
      this.statusStripDetails.Text = "statusStrip1";
      // 
      // toolStripStatusLabelCrJob
      // 
      this.toolStripStatusLabelCrJob.Name = "toolStripStatusLabelCrJob";
      this.toolStripStatusLabelCrJob.Size = new System.Drawing.Size(0, 17);
      this.toolStripStatusLabelCrJob.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // toolStripStatusLabelLinkDorsanor
      // 
      this.toolStripStatusLabelLinkDorsanor.IsLink = true;
      this.toolStripStatusLabelLinkDorsanor.Name = "toolStripStatusLabelLinkDorsanor";
      this.toolStripStatusLabelLinkDorsanor.Size = new System.Drawing.Size(831, 17);
      this.toolStripStatusLabelLinkDorsanor.Spring = true;
      this.toolStripStatusLabelLinkDorsanor.Text = "www.softwarestore.example";
      this.toolStripStatusLabelLinkDorsanor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.toolStripStatusLabelLinkDorsanor.Click += new System.EventHandler(this.toolStripStatusLabelLinkDorsanor_Click);
      // 
      // FormCfg
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(877, 427);
      this.Controls.Add(this.statusStripDetails);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.menuStrip1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MainMenuStrip = this.menuStrip1;
      this.Name = "FormCfg";
      this.Text = "BakSQL-OverFTP";
      this.Load += new System.EventHandler(this.FormCfg_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCfg_FormClosing);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.toolStripJobs.ResumeLayout(false);
      this.toolStripJobs.PerformLayout();
      this.splitContainer2.Panel1.ResumeLayout(false);
      this.splitContainer2.Panel1.PerformLayout();
      this.splitContainer2.Panel2.ResumeLayout(false);
      this.splitContainer2.Panel2.PerformLayout();
      this.splitContainer2.ResumeLayout(false);
      this.toolStripConnDatabases.ResumeLayout(false);
      this.toolStripConnDatabases.PerformLayout();
      this.groupBoxSchedule.ResumeLayout(false);
      this.groupBoxSchedule.PerformLayout();
      this.toolStripBackup.ResumeLayout(false);
      this.toolStripBackup.PerformLayout();
      this.groupBoxEmail.ResumeLayout(false);
      this.groupBoxEmail.PerformLayout();
      this.groupBoxSaveTo.ResumeLayout(false);
      this.groupBoxSaveTo.PerformLayout();
      this.panelFTP.ResumeLayout(false);
      this.panelFTP.PerformLayout();
      this.statusStripDetails.ResumeLayout(false);
      this.statusStripDetails.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.SplitContainer splitContainer2;
    private System.Windows.Forms.ToolStrip toolStripJobs;
    private System.Windows.Forms.ToolStrip toolStripConnDatabases;
    private System.Windows.Forms.GroupBox groupBoxEmail;
    private System.Windows.Forms.TextBox textBoxEMailTo;
    private System.Windows.Forms.CheckBox checkBoxEnableEmail;
    private System.Windows.Forms.CheckBox checkBox_FTPBackup;
    private System.Windows.Forms.GroupBox groupBoxSaveTo;
    private System.Windows.Forms.Button buttonBrowseFolder;
    private System.Windows.Forms.TextBox textBox_LocalFolder;
    private System.Windows.Forms.CheckBox checkBox_EnableLocalFolderBak;
    private System.Windows.Forms.TextBox textBoxFolder;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Button buttonTestFTP;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox textBoxUserName;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox textBoxPort;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox textBoxFTPServer;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ToolStripButton toolStripButtonAddJob;
    private System.Windows.Forms.ToolStripButton toolStripButtonConnectSrv;
    private System.Windows.Forms.ToolStripButton toolStripButtonDisconnectSrv;
    private System.Windows.Forms.ToolStrip toolStripBackup;
    private System.Windows.Forms.ToolStripButton toolStripButtonRunNow;
    private System.Windows.Forms.ToolStripButton toolStripButtonSaveJob;
    private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer1;
    private Microsoft.VisualBasic.PowerPacks.LineShape lineShape1;
    private System.Windows.Forms.GroupBox groupBoxSchedule;
    private System.Windows.Forms.CheckBox checkBoxMon;
    private System.Windows.Forms.CheckBox checkBoxSun;
    private System.Windows.Forms.CheckBox checkBoxSat;
    private System.Windows.Forms.CheckBox checkBoxFri;
    private System.Windows.Forms.CheckBox checkBoxThu;
    private System.Windows.Forms.CheckBox checkBoxWed;
    private System.Windows.Forms.CheckBox checkBoxTue;
    private System.Windows.Forms.DateTimePicker dateTimePickerHour;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.ListView listViewJobs;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Panel panelFTP;
    private System.Windows.Forms.TreeView treeViewListDatabases;
    private System.Windows.Forms.ToolStripButton toolStripButtonJobRemove;
    private System.Windows.Forms.ToolStripButton toolStripButtonJobEdit;
    private System.Windows.Forms.StatusStrip statusStripDetails;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCrJob;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton toolStripButtonClose;
    private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem restartServiceToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem activationToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton toolStripButtonViewJob;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLinkDorsanor;
  }
}
