/*
 * Collects what a licence request needs in three text boxes laid out by FormConnSQL.AddField. Load
 * fills the read-only computer ID from a WMI query of local accounts, and the user types the name
 * and code. Save copies the three boxes into a LicenseData and writes it as XML to a file picked
 * in a save dialog. Save does not check the boxes, so the request holds whatever they contain when
 * it is clicked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;
using BakUtils;

namespace BakSQLCfg
{
  /// <summary>
  /// The licence request for this computer: the user's name and code and this computer's ID, the
  /// encrypted SID of its built-in Administrator account, saved to a file to send for signing.
  /// </summary>
  public class FormActivation : Form
  {
    private TextBox textBoxUserName;
    private TextBox textBoxUserCode;
    private TextBox textBoxComputerID;

    public FormActivation()
    {
      Text = "Activation";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(420, 160);
      textBoxUserName = FormConnSQL.AddField(this, "User name", 12, 308);
      textBoxUserCode = FormConnSQL.AddField(this, "User code", 40, 308);
      textBoxComputerID = FormConnSQL.AddField(this, "Computer ID", 68, 308);
      // Read-only, so the ID can come only from FormActivation_Load.
      textBoxComputerID.ReadOnly = true;

      Button buttonSave = new Button();
      buttonSave.Text = "Save request";
      buttonSave.Location = new Point(214, 126);
      buttonSave.Size = new Size(110, 23);
      buttonSave.Click += new EventHandler(buttonSave_Click);
      Button buttonClose = new Button();
      buttonClose.Text = "Close";
      buttonClose.Location = new Point(333, 126);
      buttonClose.DialogResult = DialogResult.Cancel;
      Controls.Add(buttonSave);
      Controls.Add(buttonClose);
      CancelButton = buttonClose;
      Load += new EventHandler(FormActivation_Load);
    }

    private void FormActivation_Load(object sender, EventArgs e)
    {
      try
      {
        // The same account that LicenseData.chkSID matches: a local SID ending in -500.
        ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * from Win32_UserAccount where LocalAccount = TRUE");
        // The first account whose SID has the built-in Administrator's -500 ending is used; if
        // there is none, the ID box is left unchanged.
        foreach (ManagementObject account in query.Get())
        {
          string sid = (string)account["sid"];
          if (sid.StartsWith("S-1-5-") && sid.EndsWith("-500"))
          {
            textBoxComputerID.Text = new Crypto().EncryptString(sid);
            break;
          }
        }
      }
      catch (Exception ex)
      {
        // A failed query only shows its message, and the form stays open without a computer ID.
        MessageBox.Show(ex.Message, "Activation");
      }
    }

    private void buttonSave_Click(object sender, EventArgs e)
    {
      SaveFileDialog dlg = new SaveFileDialog();
      dlg.Filter = "License request (*.xml)|*.xml";
      dlg.FileName = "LicenseRequest.xml";
      if (dlg.ShowDialog() != DialogResult.OK)
        return;
      LicenseData request = new LicenseData();
      request.UserName = textBoxUserName.Text;
      request.UserCode = textBoxUserCode.Text;
      request.ID = textBoxComputerID.Text;
      // StreamWriter replaces any existing file of that name.
      using (StreamWriter file = new StreamWriter(dlg.FileName))
        new XmlSerializer(typeof(LicenseData)).Serialize(file, request);
      MessageBox.Show("The request was saved to " + dlg.FileName + ". Send it to get your license.", "Activation");
    }
  }
}
