/*
 * Shows battery samples as grid rows on tabs, keeping one ReportTab per tab with its samples,
 * DataTable and TimelineControl. The constructor takes the designer's single page as the default
 * tab, binds a fresh table through InitializeTabGrid and hides the ChargeRemaining column. Callers
 * change a tab's samples by name with AppendSamples or ClearSamples, then RefreshTab rebuilds the
 * rows, and Grid_CellFormatting tints them using the index kept in that hidden column. Window
 * bounds are captured on load and on minimize and read back by RestoreWindowBounds, while a user
 * close only hides the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

namespace AliasEditor
{
    public class MainForm4 : Form
    {
        /// <summary>
        /// Entries are found by comparing TabName with the selected page's Text; within this class
        /// only the constructor adds one.
        /// </summary>
        private List<ReportTab> reportTabs;  // array of TabPage with grid logger
        /// <summary>
        /// Four numbers joined by the separator from StringTable entry 284; SaveWindowBounds writes
        /// it and RestoreWindowBounds parses it with the same separator.
        /// </summary>
        private string windowBounds;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl utp_tabControl;
        private System.Windows.Forms.TabPage reportTabPage;
        public MainForm4()
        {
            // Must run first, since the lines below read utp_tabControl.SelectedTab.
            InitializeComponent();
            Text = Strings.Report;
            reportTabs = new List<ReportTab>();  // array of TabPage with grid logger

            // add a default TabPage to existing  tab control
            utp_tabControl.SelectedIndex = 0;
            // Index 0 is reportTabPage. Its Text becomes both the tab's name and the page's Name,
            // so lookups by Text and SelectTab by Name reach the same page.
            var defaultTab = new ReportTab();
            defaultTab.TabName = utp_tabControl.SelectedTab.Text;
            var tabPage = utp_tabControl.SelectedTab;
            tabPage.Name = defaultTab.TabName;
            InitializeTabGrid(ref defaultTab);
            // The column only carries each row's sample index for Grid_CellFormatting, so it stays
            // out of view.
            defaultTab.timeline.EntryGrid.Columns["ChargeRemaining"].Visible = false;
            tabPage.Controls.Add(defaultTab.timeline);
            reportTabs.Add(defaultTab);
            this.Load += new System.EventHandler(MainForm4_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainForm4_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(MainForm4_KeyDown);
            this.Resize += new System.EventHandler(MainForm4_Resize);
            utp_tabControl.SelectedIndexChanged += new System.EventHandler(TabControl_SelectedIndexChanged);
            utp_tabControl.MouseClick += new System.Windows.Forms.MouseEventHandler(TabControl_MouseClick);
        }
        /// <summary>
        /// Reads x, y, width and height as SaveWindowBounds joins them, e.g. 100, 50, 1400 and 600
        /// give location (100,50) and size 1400x600. With fewer than two parts the window goes to
        /// (0,0); with fewer than four the current size stays. Non-numeric parts make int.Parse throw.
        /// </summary>
        internal void RestoreWindowBounds()
        {
            System.Drawing.Point p = new System.Drawing.Point(0, 0);
            System.Drawing.Size sz = Size;
            if (!string.IsNullOrWhiteSpace(windowBounds))
            {
                // StringSplitOptions.None keeps empty parts, so an empty field reaches int.Parse
                // instead of shifting the later numbers into the wrong places.
                string[] parts = windowBounds.Split(new[] { StringTable.ReadString(284) }, System.StringSplitOptions.None);
                if (parts.Length >= 2)
                    p = new System.Drawing.Point(int.Parse(parts[0]), int.Parse(parts[1]));
                if (parts.Length >= 4)
                    sz = new System.Drawing.Size(int.Parse(parts[2]), int.Parse(parts[3]));
            }
            Size = sz;
            Location = p;
            // Set last so the form shows as a normal window with the bounds just applied.
            WindowState = FormWindowState.Normal;
        }
        /// <summary>
        /// When the form is maximized or minimized, RestoreBounds gives the rectangle of the normal
        /// window, so that is what is stored. For example, a form at 100,50 sized 1400x600 stores
        /// 100, 50, 1400 and 600 joined by the separator, even while it is maximized.
        /// </summary>
        private void SaveWindowBounds()
        {
            System.Drawing.Point p = Location;
            System.Drawing.Size sz = Size;
            if (WindowState != FormWindowState.Normal)
            {
                p = RestoreBounds.Location;
                sz = RestoreBounds.Size;
            }
            windowBounds = string.Join(StringTable.ReadString(284), p.X, p.Y, sz.Width, sz.Height);
        }
        private void MainForm4_Resize(object sender, System.EventArgs e)
        {
            // Bounds are recorded only on load and when minimizing, so other resizes are kept only
            // once a later minimize records them.
            if (WindowState == System.Windows.Forms.FormWindowState.Minimized)
                SaveWindowBounds();
        }
        private void TabControl_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void MainForm4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form sees F5 even while the grid
            // has focus. Comparing KeyData exactly means Ctrl+F5 or Shift+F5 do not refresh.
            if (e.KeyData == Keys.F5)
                RefreshTab(utp_tabControl.SelectedTab.Text);
        }

        private void MainForm4_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only closes started by the user are cancelled. Other reasons, such as application
            // exit or shutdown, let the form close normally.
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            // Hiding keeps the tabs and their samples, so showing the form again displays the same
            // data.
            Hide();
            e.Cancel = true;
        }
        private void MainForm4_Load(object sender, System.EventArgs e)
        {
            SaveWindowBounds();
        }
        private void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var tabName = utp_tabControl.SelectedTab.Text;
            // Hides the column again on every tab switch; a page with no matching entry is left as
            // it is.
            if (reportTabs.Exists(x => x.TabName == tabName))
            {
                var reportTab = reportTabs.Find(x => x.TabName == tabName);
                reportTab.timeline.EntryGrid.Columns["ChargeRemaining"].Visible = false;
            }
        }
        /// <summary>
        /// Tints a row from the sample it came from. The hidden ChargeRemaining cell holds that
        /// sample's index in samples, written by RefreshTab, so the tint follows the sample even if
        /// the grid reorders rows.
        /// </summary>
        private void Grid_CellFormatting(object sender, System.EventArgs eventArgs)
        {
            // The tint always uses the selected tab's samples, since the event arguments carry no
            // tab.
            var tabName = utp_tabControl.SelectedTab.Text;
            var e = (DataGridViewCellFormattingEventArgs)eventArgs;
            if (reportTabs.Exists(x => x.TabName == tabName))
            {
                var reportTab = reportTabs.Find(x => x.TabName == tabName);
                // Rows at or past the sample count, for example a new-row placeholder, are left
                // untouched.
                if (e.RowIndex < reportTab.samples.Count())
                {
                    try
                    {
                        if (reportTab.timeline.EntryGrid.Rows[e.RowIndex].Cells["ChargeRemaining"].Value != null)
                        {
                            // get Array index for cell
                            var arrIndex = reportTab.timeline.EntryGrid.Rows[e.RowIndex].Cells["ChargeRemaining"].Value;
                            try
                            {
                                // The column is typed int in CreateDataTable, so a filled cell
                                // unboxes here. A DBNull value fails the cast and the row keeps
                                // its default color.
                                int sampleIndex = (int)arrIndex;
                                // update table colors depending on the column visible and row value
                                if (reportTab.samples[sampleIndex].batteryHealthInfo == BatterySample.HealthStatus.BelowDesign)
                                {
                                    e.CellStyle.BackColor = System.Drawing.Color.LightCyan;
                                }
                                else if (reportTab.samples[sampleIndex].batteryHealthInfo == BatterySample.HealthStatus.Below80Percent)
                                {
                                    e.CellStyle.BackColor = System.Drawing.Color.LightGoldenrodYellow;
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                    catch (Exception) { }
                }
            }
        }
        private void Grid_CellClicked(object sender, System.EventArgs eventArgs)
        {
            var tabName = utp_tabControl.SelectedTab.Text;
            var e = (DataGridViewCellMouseEventArgs)eventArgs;

            if (reportTabs.Exists(x => x.TabName == tabName))
            {
                var reportTab = reportTabs.Find(x => x.TabName == tabName);
            }
        }
        /// <summary>
        /// Gives the tab a new TimelineControl filling its page and bound to an empty table from
        /// CreateDataTable, and hooks this form's click and formatting handlers.
        /// </summary>
        internal void InitializeTabGrid(ref ReportTab reportTab)
        {
            // create a data table
            CreateDataTable(out System.Data.DataTable dt);


            reportTab.timeline = new TimelineControl();
            // dock the table in new tab page
            reportTab.timeline.Dock = System.Windows.Forms.DockStyle.Fill;
            // set the data source to the data table
            reportTab.timeline.EntryGrid.DataSource = dt;
            //  assign evnt handlers to grid
            reportTab.timeline.CellClicked += new System.EventHandler(Grid_CellClicked);
            reportTab.timeline.CellFormatting += new System.EventHandler(Grid_CellFormatting);
            // The same DataTable object stays on the tab, so RefreshTab fills it and the grid
            // shows the rows through the binding.
            reportTab.table = dt;

        }
        /// <summary>
        /// New samples follow the existing ones, so their indices continue from the current count.
        /// An unknown tab or a null list drops them.
        /// </summary>
        internal void AppendSamples(string tabName, List<BatterySample> samples)
        {
            if (reportTabs.Exists(x => x.TabName == tabName))
            {
                var reportTab = reportTabs.Find(x => x.TabName == tabName);
                if (reportTab.samples != null)
                    reportTab.samples.AddRange(samples);
            }
        }
        public void ClearSamples(string tabName)
        {
            if (reportTabs.Exists(x => x.TabName == tabName))
            {
                var reportTab = reportTabs.Find(x => x.TabName == tabName);
                // The list instance itself is kept, so later appends go into the same list.
                if (reportTab.samples != null)
                    reportTab.samples.Clear();
            }
        }
        public void SelectTab(string tabName)
        {
            // The name is matched against the page Name. With a single page nothing is switched.
            if (utp_tabControl.TabCount > 1) utp_tabControl.SelectTab(tabName);
        }
        /// <summary>
        /// Rebuilds the table from samples. AppendSamples and ClearSamples do not touch the grid,
        /// so call this afterwards. An unknown tab name does nothing.
        /// </summary>
        public void RefreshTab(string tabName)
        {
            // Position of each sample in samples, stored in the last column for
            // Grid_CellFormatting; e.g. the third sample gets 2.
            int sampleIndex = 0;
            if (reportTabs.Exists(x => x.TabName == tabName))
            {
                var reportTab = reportTabs.Find(x => x.TabName == tabName);
                // clear table
                reportTab.table.Rows.Clear();
                if (reportTab.samples != null)
                {
                    // The timeline is set to this compact layout before the rows are added.
                    reportTab.timeline.HidePrimaryRow();
                    reportTab.timeline.HideSecondaryRow();
                    reportTab.timeline.CollapseHeader();

                    foreach (BatterySample sample in reportTab.samples)
                    {
                        string date = string.Empty;
                        string time = string.Empty;
                        // A sample without LocalWhen shows blank date and time cells.
                        if (sample.LocalWhen.HasValue)
                        {
                            // Uses the current culture's short date and long time patterns.
                            date = sample.LocalWhen.Value.ToShortDateString();
                            time = sample.LocalWhen.Value.ToLongTimeString();
                        }

                        // Values must stay in the same order and count as the columns made in
                        // CreateDataTable; the final sampleIndex fills ChargeRemaining.
                        reportTab.table.Rows.Add(new object[] {
                  date,
                  time,
                  sample.GetBatteryLevelText(),
                  sample.GetBatteryHealthText(),
                  sample.GetHealthStatusText(),
                  sample.batteryCycleCount.ToString(),
                  sample.batteryChargePercentage.ToString(),
                  sample.batteryVoltage.ToString(),
                  sample.GetPowerStateText(),
                  sampleIndex});
                        // Counts once per sample, so each stored value equals that sample's
                        // position in samples.
                        sampleIndex++;
                    }
                }
            }
        }
        private void CreateDataTable(out DataTable table)
        {
            DataTable dt = new System.Data.DataTable();
            // The nine display columns take localized header names from Strings.
            dt.Columns.Add(Strings.Date, typeof(string));
            dt.Columns.Add(Strings.Time, typeof(string));
            dt.Columns.Add(Strings.BatteryLevel, typeof(string));
            dt.Columns.Add(Strings.BatteryHealth, typeof(string));
            dt.Columns.Add(Strings.BatteryHealthS, typeof(string));
            dt.Columns.Add(Strings.CycleCount, typeof(string));
            dt.Columns.Add(Strings.ChargePercentage, typeof(string));
            dt.Columns.Add(Strings.Power, typeof(string));
            dt.Columns.Add(Strings.PowerState, typeof(string));
            // The fixed, untranslated name lets code find this column by "ChargeRemaining" in any
            // language, and the int type lets Grid_CellFormatting unbox its value.
            dt.Columns.Add("ChargeRemaining", typeof(int));

            table = dt;
        }

        protected override void Dispose(bool disposing)
        {
            // Frees designer-created components before the base form releases its controls.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds one tab control filling the form, with one page titled from StringTable entry
        /// 1301. It sets KeyPreview for F5 and a 1400x600 minimum size.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm4));
            this.utp_tabControl = new System.Windows.Forms.TabControl();
            this.reportTabPage = new System.Windows.Forms.TabPage();
            this.utp_tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // utp_tabControl
            // 
            this.utp_tabControl.Controls.Add(this.reportTabPage);
            this.utp_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.utp_tabControl.Location = new System.Drawing.Point(0, 0);
            this.utp_tabControl.Margin = new System.Windows.Forms.Padding(6);
            this.utp_tabControl.Name = "utp_tabControl";
            this.utp_tabControl.SelectedIndex = 0;
            this.utp_tabControl.Size = new System.Drawing.Size(1472, 529);
            this.utp_tabControl.TabIndex = 1;
            // 
            // reportTabPage
            // 
            this.reportTabPage.Location = new System.Drawing.Point(8, 39);
            this.reportTabPage.Margin = new System.Windows.Forms.Padding(6);
            this.reportTabPage.Name = "reportTabPage";
            this.reportTabPage.Padding = new System.Windows.Forms.Padding(6);
            this.reportTabPage.Size = new System.Drawing.Size(1456, 482);
            this.reportTabPage.TabIndex = 0;
            this.reportTabPage.Text = StringTable.ReadString(1301);
            this.reportTabPage.UseVisualStyleBackColor = true;
            // 
            // Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1472, 529);
            this.Controls.Add(this.utp_tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MinimumSize = new System.Drawing.Size(1400, 600);
            this.Name = StringTable.ReadString(1337);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Form";
            this.utp_tabControl.ResumeLayout(false);
            this.ResumeLayout(false);



        }
    }
}
