using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace AliasEditor
{
    /// <summary>
    /// The LTE event log. A GpsConnectionManager talks to the LTE GPS server; the records it
    /// passes on are folded into a DeviceGroup, written to each unit's log file and shown: the
    /// first tab lists every unit with its latest status, and a double click on a unit opens its
    /// history in a tab of its own, which its cross closes. Closing the window only hides it.
    /// </summary>
    public class EventLogForm : Form
    {
        private GpsConnectionManager connectionManager;
        private DeviceGroup deviceGroup;
        private List<TabItem> tabItems;
        private OwnerDrawTabControl tabControl;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel connectionLabel;
        private ToolStripStatusLabel statusLabel;

        public EventLogForm()
        {
            tabControl = new OwnerDrawTabControl();
            tabControl.Dock = DockStyle.Fill;
            connectionLabel = new ToolStripStatusLabel();
            statusLabel = new ToolStripStatusLabel();
            statusStrip = new StatusStrip();
            statusStrip.Items.AddRange(new ToolStripItem[] { connectionLabel, statusLabel });
            ClientSize = new Size(900, 300);
            Controls.Add(tabControl);
            Controls.Add(statusStrip);
            Name = StringTable.ReadString(29736);
            Text = StringTable.ReadString(29736);
            FormClosing += EventLogForm_FormClosing;
            tabControl.MouseDown += TabControl_MouseDown;

            tabItems = new List<TabItem>();
            deviceGroup = new DeviceGroup();
            AddTab(StringTable.ReadString(1301), null);
            connectionManager = new GpsConnectionManager();
            connectionManager.ConfigurationUpdated += ConnectionManager_ConfigurationUpdated;
            ShowConnection(false);
        }

        /// <summary>
        /// A changed address, port, user or password drops the link; the new values are kept for
        /// the next StartMonitoring, or used at once when reconnect is set.
        /// </summary>
        internal void SetLteConfiguration(RadioDiscoveryTool.LTEConfigurationItems configuration, bool reconnect)
        {
            bool changed = connectionManager.IsConfigChanged(configuration);
            connectionManager.ApplyConfiguration(configuration);
            if (changed && reconnect)
            {
                StartMonitoring();
            }
        }

        internal void StartMonitoring()
        {
            connectionManager.TryConnect();
        }

        internal void StopMonitoring()
        {
            connectionManager.Disconnect();
        }

        internal void ShowLog(string tabName)
        {
            if (tabControl.TabPages.ContainsKey(tabName))
            {
                tabControl.SelectedTab = tabControl.TabPages[tabName];
            }
        }

        internal void RestoreWindowBounds()
        {
            WindowState = FormWindowState.Normal;
        }

        private void EventLogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Raised on the manager's timer and socket threads, so it moves itself to the UI thread.
        /// </summary>
        private void ConnectionManager_ConfigurationUpdated(object sender, DeviceEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ConfigurationUpdatedHandler(ConnectionManager_ConfigurationUpdated), sender, e);
                return;
            }
            statusLabel.Text = e.Title;
            ShowConnection(e.IsRunning);
            foreach (ParsedRecord record in e.Records)
            {
                deviceGroup.AddOrUpdate(record, connectionManager.GetStatusMessages(record.Tenant), connectionManager.GetAliases(record.Tenant));
            }
            if (e.Records.Count > 0)
            {
                SaveLogs();
                RefreshTabs();
            }
        }

        private void ShowConnection(bool running)
        {
            if (running)
            {
                connectionLabel.BackColor = Color.LawnGreen;
                connectionLabel.Text = StringTable.ReadString(20013);
            }
            else
            {
                connectionLabel.BackColor = Color.LightCoral;
                connectionLabel.Text = StringTable.ReadString(20032);
            }
        }

        /// <summary>
        /// Each unit's new history lines go to its log file, in a folder named after the server.
        /// </summary>
        private void SaveLogs()
        {
            string sourceName = connectionManager.GpsIpAddress;
            foreach (DeviceEntry entry in deviceGroup.Entries)
            {
                List<string> lines = entry.BuildLogLines(sourceName);
                if (lines.Count > 0)
                {
                    try
                    {
                        entry.SaveLog(sourceName, lines);
                    }
                    catch (Exception ex)
                    {
                        DailyFileLog.WriteLog(ex.Message, Mode.Error);
                    }
                }
            }
        }

        /// <summary>
        /// The first tab gets every unit's latest status; a unit's tab gets its whole history.
        /// </summary>
        private void RefreshTabs()
        {
            foreach (TabItem item in tabItems)
            {
                item.Table.Rows.Clear();
                if (item.Unit == null)
                {
                    foreach (DeviceEntry entry in deviceGroup.Entries)
                    {
                        AddRow(item.Table, entry, entry.History[0]);
                    }
                }
                else
                {
                    foreach (StatusEntry status in item.Unit.History)
                    {
                        AddRow(item.Table, item.Unit, status);
                    }
                }
                item.Tracker.RefreshGrid();
            }
        }

        private static void AddRow(DataTable table, DeviceEntry entry, StatusEntry status)
        {
            table.Rows.Add(status.TimeText, entry.UnitId, entry.UnitAlias, entry.UnitName, status.Category, status.Severity, status.Message, status.Details);
        }

        /// <summary>
        /// A tab with a grid; unit is null for the first tab, which lists all units. The columns are
        /// those of MainForm2's grid, the same layout without a data source.
        /// </summary>
        private void AddTab(string tabName, DeviceEntry unit)
        {
            TabItem item = new TabItem();
            item.TabName = tabName;
            item.Unit = unit;
            item.Table = new DataTable();
            item.Table.Columns.Add(StringTable.ReadString(1139), typeof(string));
            item.Table.Columns.Add(StringTable.ReadString(4323), typeof(int));
            item.Table.Columns.Add(StringTable.ReadString(35091), typeof(string));
            item.Table.Columns.Add(StringTable.ReadString(25213), typeof(string));
            item.Table.Columns.Add(StringTable.ReadString(35120), typeof(string));
            item.Table.Columns.Add(StringTable.ReadString(35139), typeof(string));
            item.Table.Columns.Add(StringTable.ReadString(35154), typeof(string));
            item.Table.Columns.Add(StringTable.ReadString(35068), typeof(string));
            item.Tracker = new GridView();
            item.Tracker.Dock = DockStyle.Fill;
            item.Tracker.Grid.DataSource = item.Table;
            if (unit == null)
            {
                item.Tracker.Grid.CellMouseDoubleClick += Grid_CellMouseDoubleClick;
            }
            else
            {
                item.UnitId = unit.UnitId;
            }
            TabPage page = new TabPage();
            page.Text = tabName;
            page.Name = tabName;
            page.Controls.Add(item.Tracker);
            tabControl.TabPages.Add(page);
            tabItems.Add(item);
        }

        /// <summary>
        /// Opens, or selects, the tab of the unit double clicked in the first tab; the unit's key
        /// names the tab.
        /// </summary>
        private void Grid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // The first tab's rows are made in the group's order; the grid may show them sorted.
            DataRow row = ((DataRowView)((DataGridView)sender).Rows[e.RowIndex].DataBoundItem).Row;
            DeviceEntry entry = deviceGroup.Entries[row.Table.Rows.IndexOf(row)];
            if (!tabControl.TabPages.ContainsKey(entry.Key))
            {
                AddTab(entry.Key, entry);
                RefreshTabs();
            }
            ShowLog(entry.Key);
        }

        /// <summary>
        /// A left click on a tab's cross (see OwnerDrawTabControl) closes it; the first tab has
        /// none.
        /// </summary>
        private void TabControl_MouseDown(object sender, MouseEventArgs e)
        {
            for (int index = 1; index < tabControl.TabCount; index++)
            {
                Rectangle tabRect = tabControl.GetTabRect(index);
                tabRect.Inflate(-2, -2);
                Rectangle closeRect = new Rectangle(tabRect.Right - 15, tabRect.Top, 15, 15);
                if (e.Button == MouseButtons.Left && closeRect.Contains(e.Location))
                {
                    string tabName = tabControl.TabPages[index].Name;
                    tabItems.RemoveAll(item => item.TabName == tabName);
                    tabControl.TabPages.RemoveAt(index);
                    return;
                }
            }
        }
    }
}
