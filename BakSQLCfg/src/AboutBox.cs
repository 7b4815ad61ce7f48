using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BakSQLCfg
{
  /// <summary>
  /// The product's name, version and copyright, read from the assembly's attributes.
  /// </summary>
  public class AboutBox : Form
  {
    public AboutBox()
    {
      Assembly asm = Assembly.GetExecutingAssembly();
      // Both attributes must be present: GetCustomAttribute returns null for a missing one, and
      // reading its property then throws.
      string product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyProductAttribute))).Product;
      string copyright = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyCopyrightAttribute))).Copyright;

      Text = "About " + product;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(320, 130);

      Label labelInfo = new Label();
      labelInfo.Location = new Point(12, 12);
      labelInfo.Size = new Size(296, 76);
      labelInfo.Text = product + "\r\nVersion " + asm.GetName().Version + "\r\n" + copyright;
      Button buttonOK = new Button();
      buttonOK.Text = "OK";
      buttonOK.Location = new Point(233, 98);
      buttonOK.DialogResult = DialogResult.OK;
      Controls.Add(labelInfo);
      Controls.Add(buttonOK);
      // OK is both the accept and the cancel button, so Enter and Esc each close the dialog.
      AcceptButton = buttonOK;
      CancelButton = buttonOK;
    }
  }
}
