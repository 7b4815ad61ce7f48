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
      ClientSize = new Size(320, 130);
      textBoxServer = AddField("Server", 12);
      textBoxUser = AddField("User", 40);
      textBoxPassword = AddField("Password", 68);
      textBoxPassword.PasswordChar = '*';

      Button buttonOK = new Button();
      buttonOK.Text = "OK";
      buttonOK.Location = new Point(152, 98);
      buttonOK.Click += new EventHandler(buttonOK_Click);
      Button buttonCancel = new Button();
      buttonCancel.Text = "Cancel";
      buttonCancel.Location = new Point(236, 98);
      buttonCancel.DialogResult = DialogResult.Cancel;
      Controls.Add(buttonOK);
      Controls.Add(buttonCancel);
      AcceptButton = buttonOK;
      CancelButton = buttonCancel;
    }

    private TextBox AddField(string label, int y)
    {
      Label l = new Label();
      l.Text = label;
      l.Location = new Point(12, y + 3);
      l.AutoSize = true;
      TextBox t = new TextBox();
      t.Name = "textBox" + label;
      t.Location = new Point(90, y);
      t.Size = new Size(218, 20);
      Controls.Add(l);
      Controls.Add(t);
      return t;
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      srvName = textBoxServer.Text.Trim();
      usrName = textBoxUser.Text;
      passwd = textBoxPassword.Text;
      DialogResult = DialogResult.OK;
    }
  }
}
