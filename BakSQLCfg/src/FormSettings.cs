/*
 * Shows AppSettings in a PropertyGrid that fills the window above OK and Cancel and is anchored so
 * it grows when the window is resized. The caller assigns appSettings before showing the form.
 * Load gives the grid a new AppSettings built from it, and OK writes the grid's object back to the
 * field and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BakUtils;

namespace BakSQLCfg
{
  /// <summary>
  /// Edits the application settings in a PropertyGrid. The grid edits a copy, which replaces
  /// appSettings only on OK, so Cancel leaves the caller's settings as they were.
  /// </summary>
  public class FormSettings : Form
  {
    public AppSettings appSettings;

    private PropertyGrid propertyGridSettings;

    public FormSettings()
    {
      Text = "Settings";
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = false;
      ClientSize = new Size(420, 400);

      propertyGridSettings = new PropertyGrid();
      propertyGridSettings.Location = new Point(0, 0);
      propertyGridSettings.Size = new Size(420, 360);
      propertyGridSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

      Button buttonOK = new Button();
      buttonOK.Text = "OK";
      buttonOK.Location = new Point(252, 368);
      buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      buttonOK.Click += new EventHandler(buttonOK_Click);
      Button buttonCancel = new Button();
      buttonCancel.Text = "Cancel";
      buttonCancel.Location = new Point(336, 368);
      buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      buttonCancel.DialogResult = DialogResult.Cancel;
      Controls.Add(propertyGridSettings);
      Controls.Add(buttonOK);
      Controls.Add(buttonCancel);
      AcceptButton = buttonOK;
      CancelButton = buttonCancel;
      Load += new EventHandler(FormSettings_Load);
    }

    private void FormSettings_Load(object sender, EventArgs e)
    {
      // The copy is made on Load, so appSettings has to be set before ShowDialog, not after it.
      propertyGridSettings.SelectedObject = new AppSettings(appSettings);
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // The field now refers to the grid's object rather than the one the caller assigned, so the
      // caller should read it again after OK.
      appSettings = (AppSettings)propertyGridSettings.SelectedObject;
      DialogResult = DialogResult.OK;
    }
  }
}
