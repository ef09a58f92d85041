using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RadioDiscoveryTool.ToKML;

namespace AliasEditor
{
    /// <summary>
    /// The voice call log window, the voice-call counterpart of the GPS log window (MainForm4).
    /// Each tab keeps its calls in a KmlExportSession whose TimelineControl shows the grid and
    /// plays the calls' WAV files. MainForm keeps one instance, so a user close only hides it.
    /// </summary>
    public class VoiceLogOptions : Form
    {
        private List<KmlExportSession> sessions;
        private string windowBounds;
        private bool volumeAsPercentage;
        private bool useMetricMeasurements = true;
        private System.Media.SoundPlayer player;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mapMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mapSelectedMenuItem;
        private System.Windows.Forms.TabControl callsTabControl;
        private System.Windows.Forms.TabPage callsTabPage;

        /// <summary>
        /// The designer page becomes the default tab; its text is the tab key MainForm passes.
        /// </summary>
        public VoiceLogOptions()
        {
            InitializeComponent();
            sessions = new List<KmlExportSession>();
            callsTabPage.Text = StringTable.ReadString(1301);
            // TabControl.SelectTab(string) finds a page by Name, so Name must equal the text
            // MainForm passes to SelectTab.
            callsTabPage.Name = callsTabPage.Text;
            var session = new KmlExportSession();
            // Every lookup finds a session by comparing TabName with the page text, so the two
            // must stay equal.
            session.TabName = callsTabPage.Text;
            InitializeTabGrid(session);
            callsTabPage.Controls.Add(session.Timeline);
            sessions.Add(session);
            this.Load += new System.EventHandler(VoiceLogOptions_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(VoiceLogOptions_FormClosing);
            this.Resize += new System.EventHandler(VoiceLogOptions_Resize);
            openMenuItem.Click += new System.EventHandler(OpenMenuItem_Click);
            mapSelectedMenuItem.Click += new System.EventHandler(MapSelectedMenuItem_Click);
        }

        /// <summary>
        /// Shows the RX volume as a percentage instead of the raw 0-255 value.
        /// </summary>
        public bool VolumeAsPercentage
        {
            set { volumeAsPercentage = value; }
        }

        /// <summary>
        /// Altitudes in metres when true, in feet when false.
        /// </summary>
        public bool UseMetricMeasurements
        {
            set { useMetricMeasurements = value; }
        }

        /// <summary>
        /// Folder the open dialog starts in, and where maps go when a tab has no export yet.
        /// </summary>
        public string InitialDirectory { get; set; }

        internal void RestoreWindowBounds()
        {
            // Only SaveWindowBounds writes this, as "x,y,width,height", for example
            // "100,50,1200,500". Before the first save nothing is restored.
            if (!string.IsNullOrWhiteSpace(windowBounds))
            {
                int[] bounds = windowBounds.Split(',').Select(int.Parse).ToArray();
                Location = new System.Drawing.Point(bounds[0], bounds[1]);
                Size = new System.Drawing.Size(bounds[2], bounds[3]);
            }
            // Without this, a window hidden while minimized would come back minimized.
            WindowState = FormWindowState.Normal;
        }

        private void SaveWindowBounds()
        {
            // For a minimized or maximized window, Bounds is not its normal rectangle but
            // RestoreBounds is, so a restore never brings back the minimized size.
            System.Drawing.Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            windowBounds = string.Join(",", bounds.X, bounds.Y, bounds.Width, bounds.Height);
        }

        private void VoiceLogOptions_Resize(object sender, System.EventArgs e)
        {
            // Saving on minimize keeps the last normal bounds for a later RestoreWindowBounds.
            // Plain resizes are not saved here.
            if (WindowState == FormWindowState.Minimized)
                SaveWindowBounds();
        }

        private void VoiceLogOptions_Load(object sender, System.EventArgs e)
        {
            // Records the starting bounds, so RestoreWindowBounds has a value even if the window
            // is never minimized.
            SaveWindowBounds();
        }

        private void VoiceLogOptions_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closes the user did not start, such as application exit, go through, so the form
            // really closes and is disposed.
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            // The player is one field shared by all tabs. A null session from Find still stops it
            // and leaves every timeline as it is.
            StopPlaying(sessions.Find(x => x.TabName == callsTabControl.SelectedTab.Text));
            Hide();
            // Cancelling keeps this instance, its tabs and their calls for the next time it is
            // shown.
            e.Cancel = true;
        }

        private void InitializeTabGrid(KmlExportSession session)
        {
            session.Table = CreateDataTable();
            session.Timeline = new TimelineControl();
            session.Timeline.Dock = DockStyle.Fill;
            session.Timeline.EntryGrid.DataSource = session.Table;
            session.Timeline.HideSecondaryRow();
            session.Timeline.SetDetailsVisible(true);
            // Each handler captures its own session, so a tab's buttons act only on that tab's
            // calls.
            session.Timeline.PlayRequested += (s, e) => PlayCall(session, 0);
            session.Timeline.StopRequested += (s, e) => StopPlaying(session);
            session.Timeline.NextRequested += (s, e) => PlayCall(session, 1);
            session.Timeline.PreviousRequested += (s, e) => PlayCall(session, -1);
        }

        /// <summary>
        /// Column order is the order RefreshTab fills rows. CallIndex holds the call's position in
        /// VoiceCallLogs, so the player finds the call even if the grid is sorted.
        /// </summary>
        private DataTable CreateDataTable()
        {
            DataTable table = new DataTable();
            // This order must match the object array RefreshTab adds, because Rows.Add fills cells
            // by position.
            foreach (string column in new[] { "File", "Date", "Direction", "Type of call", "Freq", "Call type", "To", "From", "RSSI", "Volume", "Zone", "Channel", "Duration", "Altitude" })
                table.Columns.Add(column, typeof(string));
            table.Columns.Add("CallIndex", typeof(int));
            return table;
        }

        public void SelectTab(string tabName)
        {
            // With only the default tab there is nothing to switch to.
            if (callsTabControl.TabCount > 1) callsTabControl.SelectTab(tabName);
        }

        public void ClearCalls(string tabName)
        {
            var session = sessions.Find(x => x.TabName == tabName);
            if (session != null)
            {
                StopPlaying(session);
                session.VoiceCallLogs.Clear();
                // With no export file, a later map goes to InitialDirectory.
                session.KMLFileName = string.Empty;
            }
        }

        /// <summary>
        /// Adds the calls to the tab without redrawing (call RefreshTab afterwards). kmlFileName is
        /// the call map the export wrote; its folder is where later maps of this tab go.
        /// </summary>
        public void PopulateVoiceLogGridFromList(string tabName, List<VoiceCallLogInfo> calls, string kmlFileName)
        {
            var session = sessions.Find(x => x.TabName == tabName);
            if (session != null)
            {
                // This appends and does not replace, so callers clear first to avoid duplicate
                // calls. A null list throws ArgumentNullException.
                session.VoiceCallLogs.AddRange(calls);
                session.KMLFileName = kmlFileName;
            }
        }

        /// <summary>
        /// Rebuilds the tab's table from its calls. An unknown tab name does nothing.
        /// </summary>
        public void RefreshTab(string tabName)
        {
            var session = sessions.Find(x => x.TabName == tabName);
            if (session == null)
                return;
            // Rows are rebuilt from scratch, so CallIndex i always equals the call's position in
            // VoiceCallLogs.
            session.Table.Rows.Clear();
            session.Timeline.SetHeader("Radio", new CallLogParser().FirstRadioSeries(session.VoiceCallLogs));
            for (int i = 0; i < session.VoiceCallLogs.Count; i++)
            {
                VoiceCallLogInfo call = session.VoiceCallLogs[i];
                string altitude = call.CallInfo.LocalLatLong.IsAltValid ? UnitConverter.FormatDistance(call.CallInfo.LocalLatLong.Altitude, !useMetricMeasurements) : string.Empty;
                // Duration shows minutes, seconds and hundredths, so 65.25 s gives "01:05.25". The
                // mm part leaves out whole hours.
                session.Table.Rows.Add(new object[] {
                    call.FileName,
                    call.CreationDate,
                    call.CallDirection,
                    call.TypeOfCall,
                    call.FreqOfCall,
                    call.CallInfo.CallType,
                    call.CallInfo.CallTo,
                    call.CallInfo.CallFromUnit,
                    call.CallDetails.RxRSSI,
                    volumeAsPercentage ? call.CallDetails.LocalVolumePercentage : call.CallDetails.LocalVolume,
                    call.CallDetails.LocalZone,
                    call.CallDetails.LocalChannel,
                    call.DurationOfFile.ToString("mm\\:ss\\.ff"),
                    altitude,
                    i });
            }
            session.entryCount = session.VoiceCallLogs.Count;
            // The column is needed only to map rows back to calls, so it stays hidden after each
            // rebuild.
            session.Timeline.EntryGrid.Columns["CallIndex"].Visible = false;
        }

        /// <summary>
        /// Plays the selected call (step 0) or the one after or before it. The WAV is taken from
        /// the export's copy, or from where it was read when there is no copy.
        /// </summary>
        private void PlayCall(KmlExportSession session, int step)
        {
            DataGridView grid = session.Timeline.EntryGrid;
            if (grid.Rows.Count == 0)
                return;
            // With no current row, playing starts from the first row.
            int row = grid.CurrentRow == null ? 0 : grid.CurrentRow.Index;
            // The row is clamped to the grid, so Next on the last row, or Previous on the first,
            // plays that row again.
            row = Math.Max(0, Math.Min(grid.Rows.Count - 1, row + step));
            // Moving the current cell makes the next Next or Previous step from this row.
            grid.CurrentCell = grid.Rows[row].Cells[0];
            // The row's CallIndex picks the call, not its position, so sorting the grid does not
            // change which file plays.
            VoiceCallLogInfo call = session.VoiceCallLogs[(int)grid.Rows[row].Cells["CallIndex"].Value];
            string path = Path.Combine(call.WavFileStorageLocation, call.FileName);
            // An empty storage location or a missing copy falls back to LongFileName, where the
            // call was read from.
            if (string.IsNullOrEmpty(call.WavFileStorageLocation) || !File.Exists(path))
                path = call.LongFileName;
            // There is one player for all tabs, so the previous call stops even when it was on
            // another tab.
            StopPlaying(session);
            session.pageIndex = row;
            session.Timeline.ShowEntry(call.FileName, call.DurationOfFile);
            try
            {
                // SoundPlayer.Play throws for a missing or unreadable WAV, so timing and the
                // highlight start only if it did not throw.
                player = new System.Media.SoundPlayer(path);
                player.Play();
                session.Timeline.StartTiming();
                session.Timeline.SetPlayHighlight(true);
            }
            catch (Exception ex)
            {
                // A call that cannot play is only logged. The timeline shows it but is not timed.
                DailyFileLog.WriteLog(string.Format("Cannot play {0}: {1}", path, ex.Message), Mode.Error);
            }
        }

        private void StopPlaying(KmlExportSession session)
        {
            if (player != null)
                player.Stop();
            if (session != null)
            {
                session.Timeline.StopTiming();
                session.Timeline.SetPlayHighlight(false);
            }
        }

        /// <summary>
        /// Loads a call list saved by an export (FullSizeMap.kml) into the selected tab.
        /// </summary>
        private void OpenMenuItem_Click(object sender, System.EventArgs e)
        {
            string tabName = callsTabControl.SelectedTab.Text;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = InitialDirectory;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                List<VoiceCallLogInfo> calls = null;
                string kmlFileName = string.Empty;
                // Only a successful read replaces the tab's calls. A failed read leaves them as
                // they were.
                if (new CallLogParser().LoadCallLogs(dialog.FileName, ref calls, ref kmlFileName))
                {
                    ClearCalls(tabName);
                    PopulateVoiceLogGridFromList(tabName, calls, kmlFileName);
                    RefreshTab(tabName);
                }
                else
                {
                    DailyFileLog.WriteLog(string.Format("Cannot read the call log {0}", dialog.FileName), Mode.Error);
                }
            }
        }

        /// <summary>
        /// Writes a map of the selected calls (WavFiles\doc.kml beside the tab's export) and copies
        /// their WAV files to WavFiles\Current.
        /// </summary>
        private void MapSelectedMenuItem_Click(object sender, System.EventArgs e)
        {
            var session = sessions.Find(x => x.TabName == callsTabControl.SelectedTab.Text);
            if (session == null)
                return;
            // Rows go in grid order, not the order they were selected in. No selection gives an
            // empty list.
            List<VoiceCallLogInfo> calls = session.Timeline.EntryGrid.SelectedRows.Cast<DataGridViewRow>()
                .OrderBy(r => r.Index)
                .Select(r => session.VoiceCallLogs[(int)r.Cells["CallIndex"].Value]).ToList();
            // Maps go beside the tab's export, or to InitialDirectory when the tab has none.
            string folder = string.IsNullOrEmpty(session.KMLFileName) ? InitialDirectory : Path.GetDirectoryName(session.KMLFileName);
            try
            {
                // The last argument is true for feet, the inverse of useMetricMeasurements.
                new KmlExporter2().RefreshKmlFolder(folder, calls, volumeAsPercentage, !useMetricMeasurements);
            }
            catch (Exception ex)
            {
                DailyFileLog.WriteLog(string.Format("An error occurred creating the KML file. {0}", ex.Message), Mode.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mapMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mapSelectedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.callsTabControl = new System.Windows.Forms.TabControl();
            this.callsTabPage = new System.Windows.Forms.TabPage();
            this.menuStrip.SuspendLayout();
            this.callsTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileMenuItem, this.mapMenuItem });
            this.menuStrip.Name = "menuStrip";
            this.fileMenuItem.DropDownItems.Add(this.openMenuItem);
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Text = "&File";
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Text = "&Open call log...";
            this.mapMenuItem.DropDownItems.Add(this.mapSelectedMenuItem);
            this.mapMenuItem.Name = "mapMenuItem";
            this.mapMenuItem.Text = "&Map";
            this.mapSelectedMenuItem.Name = "mapSelectedMenuItem";
            this.mapSelectedMenuItem.Text = "&Show selected calls";
            // 
            // callsTabControl
            // 
            this.callsTabControl.Controls.Add(this.callsTabPage);
            this.callsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.callsTabControl.Name = "callsTabControl";
            this.callsTabControl.SelectedIndex = 0;
            this.callsTabControl.TabIndex = 1;
            // 
            // callsTabPage
            // 
            this.callsTabPage.Name = "callsTabPage";
            this.callsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.callsTabPage.TabIndex = 0;
            this.callsTabPage.UseVisualStyleBackColor = true;
            // 
            // VoiceLogOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 500);
            this.Controls.Add(this.callsTabControl);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new System.Drawing.Size(800, 400);
            this.Name = StringTable.ReadString(30561);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Voice call log";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.callsTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
