/*
 * Fills a details ListView with one row per entry of the EventLog it is given. The list is docked
 * over the whole window, and the entries are walked from the last index down.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace BakSQLCfg
{
  /// <summary>
  /// Lists the entries of the event log FormCfg hands it: type, time and message.
  /// </summary>
  public class EventLogViewer : Form
  {
    private ListView listViewEntries;

    /// <summary>
    /// The rows are read only once, here, so the window is a snapshot: entries written to the log
    /// after it opens do not appear.
    /// </summary>
    public EventLogViewer(EventLog log)
    {
      Text = "Event log " + log.Log;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(760, 400);

      listViewEntries = new ListView();
      listViewEntries.Dock = DockStyle.Fill;
      listViewEntries.View = View.Details;
      listViewEntries.FullRowSelect = true;
      listViewEntries.Columns.Add("Type", 90);
      listViewEntries.Columns.Add("Time", 140);
      listViewEntries.Columns.Add("Message", 510);
      Controls.Add(listViewEntries);

      // The newest entry comes first.
      for (int i = log.Entries.Count - 1; i >= 0; --i)
      {
        EventLogEntry entry = log.Entries[i];
        ListViewItem item = new ListViewItem(entry.EntryType.ToString());
        item.SubItems.Add(entry.TimeGenerated.ToString());
        item.SubItems.Add(entry.Message);
        listViewEntries.Items.Add(item);
      }
    }
  }
}
