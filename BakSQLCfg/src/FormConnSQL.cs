/*
 * Builds a small login dialog in code and hands its values back through public fields. The OK
 * handler copies the three boxes into srvName, usrName and passwd before closing with OK, so the
 * caller reads them after ShowDialog returns OK. Cancel closes the dialog without touching them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BakSQLCfg
{
  /// <summary>
  /// Asks for the SQL Server name, user and password; FormCfg reads them after OK.
  /// </summary>
  public class FormConnSQL : Form
  {
    /// <summary>
    /// These keep their initial values unless OK was clicked.
    /// </summary>
    public string srvName = "";
    public string usrName = "";
    public string passwd = "";

    private TextBox textBoxServer;
    private TextBox textBoxUser;
    private TextBox textBoxPassword;

    public FormConnSQL()
    {
      Text = "Connect to SQL Server";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(330, 130);
      textBoxServer = AddField(this, "Server", 12, 218);
      textBoxUser = AddField(this, "User", 40, 218);
      textBoxPassword = AddField(this, "Password", 68, 218);
      textBoxPassword.PasswordChar = '*';

      Button buttonOK = new Button();
      buttonOK.Text = "OK";
      buttonOK.Location = new Point(162, 98);
      buttonOK.Click += new EventHandler(buttonOK_Click);
      Button buttonCancel = new Button();
      buttonCancel.Text = "Cancel";
      buttonCancel.Location = new Point(246, 98);
      buttonCancel.DialogResult = DialogResult.Cancel;
      Controls.Add(buttonOK);
      Controls.Add(buttonCancel);
      AcceptButton = buttonOK;
      CancelButton = buttonCancel;
    }

    /// <summary>Adds one row of a dialog, a label and its text box; the dialogs here share it.</summary>
    internal static TextBox AddField(Form form, string label, int y, int width)
    {
      Label l = new Label();
      l.Text = label;
      // The label sits 3 pixels lower than its box so the two texts line up; every box starts at x
      // = 100.
      l.Location = new Point(12, y + 3);
      l.AutoSize = true;
      TextBox t = new TextBox();
      // The name is the label with its spaces removed: for example, "Computer ID" gives
      // textBoxComputerID.
      t.Name = "textBox" + label.Replace(" ", "");
      t.Location = new Point(100, y);
      t.Size = new Size(width, 20);
      form.Controls.Add(l);
      form.Controls.Add(t);
      return t;
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // Only the server name is trimmed; the user and password are kept exactly as typed.
      srvName = textBoxServer.Text.Trim();
      usrName = textBoxUser.Text;
      passwd = textBoxPassword.Text;
      DialogResult = DialogResult.OK;
    }
  }
}
