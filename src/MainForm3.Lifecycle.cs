/*
 * Builds the form's state and unit grid, and starts and stops the receiver and serial-port
 * monitoring as the window is shown, hidden or closed. The constructor sets defaults, creates a
 * DataTable and binds it through a BindingSource to the grid, then configures the grid's columns
 * by the table's column names. It wires the button, menu, grid, receiver and timer handlers,
 * leaving the one-second timer created but off. Showing the window recomputes the port flag from
 * the configuration, refreshes the status labels and enables the timer. Closing saves widths,
 * calls StopMonitoring and empties the table and log; a user's close then only hides the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Resources;

namespace AliasEditor
{
    public partial class MainForm3 : Form
    {
        /// <summary>
        /// Field defaults are set before InitializeComponent, and everything that touches designer
        /// controls follows it.
        /// </summary>
        public MainForm3()
        {
            isShowingAllUnits = true;
            savedSections = new Dictionary<string, ChannelEntry>();
            fileLock = new object();
            lastRefreshTime = DateTime.MinValue;

            isPaused = true;
            talkGroupWidth = DefaultTalkGroupWidth;
            unitIdWidth = DefaultUnitIdWidth;
            rssiWidth = DefaultRssiWidth;

            InitializeComponent();

            // Read after InitializeComponent, so the designer's starting size becomes the smallest
            // size the user can shrink the form to.
            MinimumSize = Size;

            this.VisibleChanged += HandleVisibleChanged;
            this.FormClosing += HandleFormClosing;

            this.Resize += HandleResize;

            configuration = new RadioDiscoveryTool.P25ConfigurationItems();

            connectButton.Click += OnPollingToggled;
            // While AutoSize is still on, the button sizes itself to the longer of two captions;
            // turning AutoSize off keeps that width when the real caption is set and when
            // RefreshPortStatus later swaps between these same two captions.
            connectButton.Text = StringTable.ReadString(19418).Length > StringTable.ReadString(19397).Length ? StringTable.ReadString(19418) : StringTable.ReadString(19397);
            connectButton.AutoSize = false;
            connectButton.Text = StringTable.ReadString(19418);
            // Stays disabled until RefreshPortStatus finds a non-empty port name in the
            // configuration.
            connectButton.Enabled = false;

            comPortConfigured = false;
            // Keeps each width at no less than its default.
            talkGroupWidth = Math.Max(talkGroupWidth, DefaultTalkGroupWidth);
            unitIdWidth = Math.Max(unitIdWidth, DefaultUnitIdWidth);

            unitGrid.ColumnHeadersDefaultCellStyle.Font = new Font(unitGrid.Font, FontStyle.Bold);
            unitGrid.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;

            unitGrid.ReadOnly = true;
            unitGrid.AutoGenerateColumns = true;
            unitGrid.AllowUserToAddRows = false;
            unitGrid.AllowUserToResizeColumns = true;
            unitGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None; // Disable automatic row sizing for performance
            unitGrid.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            
            // Tooltip text is supplied per cell by OnCellToolTipTextNeeded, wired below.
            unitGrid.ShowCellToolTips = true;

            //  Create the backing table
            unitTable = new DataTable();

            //  Define columns programmatically
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19440), DataType = typeof(bool), DefaultValue = false });
            // The first two columns are booleans defaulting to false, so new rows start unset; the
            // DateTime column has no default and holds DBNull until assigned.
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19514), DataType = typeof(bool), DefaultValue = false });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(1139), DataType = typeof(DateTime) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19533), DataType = typeof(string) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19554), DataType = typeof(string) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(4282), DataType = typeof(string) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19585), DataType = typeof(string) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(25265), DataType = typeof(string) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19604), DataType = typeof(string) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19463), DataType = typeof(string) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19480), DataType = typeof(string) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19613), DataType = typeof(string) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19630), DataType = typeof(string) });
            unitTable.Columns.Add(new DataColumn { ColumnName = StringTable.ReadString(19645), DataType = typeof(string) });

            //  Create BindingSource for better binding control
            aliasBindingSource = new BindingSource();
            // The grid binds to this BindingSource and not to the table directly, and the table
            // stays the single store of rows.
            aliasBindingSource.DataSource = unitTable;

            //  Bind DataGridView to BindingSource
            unitGrid.DataSource = aliasBindingSource;

            //  Configure columns after binding
            unitGrid.Columns[StringTable.ReadString(19440)].SortMode = DataGridViewColumnSortMode.NotSortable;
            // Columns are looked up by the table's column names, because AutoGenerateColumns gives
            // each grid column its DataTable column's name; a changed string here would throw on
            // lookup.
            unitGrid.Columns[StringTable.ReadString(19440)].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            
            unitGrid.Columns[StringTable.ReadString(19440)].Width = 85; // Fixed default width

            // Hidden in the grid only; the column and its values stay in the table.
            unitGrid.Columns[StringTable.ReadString(19514)].Visible = false;

            unitGrid.Columns[StringTable.ReadString(1139)].SortMode = DataGridViewColumnSortMode.Automatic;
            unitGrid.Columns[StringTable.ReadString(1139)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            // DisplayedCells sizes from the rows on screen, and mediumWidth stops it shrinking
            // below that floor when few or short values are shown.
            unitGrid.Columns[StringTable.ReadString(1139)].MinimumWidth = mediumWidth;

            // The header text can differ from the column name, which stays the key used for
            // lookups.
            unitGrid.Columns[StringTable.ReadString(19533)].HeaderText = StringTable.ReadString(25163);
            unitGrid.Columns[StringTable.ReadString(19533)].SortMode = DataGridViewColumnSortMode.Automatic;
            unitGrid.Columns[StringTable.ReadString(19533)].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            unitGrid.Columns[StringTable.ReadString(19533)].Resizable = DataGridViewTriState.True;
            // Fixed width taken from talkGroupWidth so a user-resized width can be restored;
            // OnColumnWidthChanged is wired below.
            unitGrid.Columns[StringTable.ReadString(19533)].Width = talkGroupWidth;

            unitGrid.Columns[StringTable.ReadString(19533)].DefaultCellStyle.WrapMode = DataGridViewTriState.False;

            unitGrid.Columns[StringTable.ReadString(19554)].HeaderText = StringTable.ReadString(19554);
            unitGrid.Columns[StringTable.ReadString(19554)].SortMode = DataGridViewColumnSortMode.Automatic;
            unitGrid.Columns[StringTable.ReadString(19554)].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            unitGrid.Columns[StringTable.ReadString(19554)].Resizable = DataGridViewTriState.True;
            unitGrid.Columns[StringTable.ReadString(19554)].Width = mediumWidth;
            unitGrid.Columns[StringTable.ReadString(19554)].DefaultCellStyle.WrapMode = DataGridViewTriState.False;

            unitGrid.Columns[StringTable.ReadString(4282)].HeaderText = StringTable.ReadString(6529);
            unitGrid.Columns[StringTable.ReadString(4282)].SortMode = DataGridViewColumnSortMode.Automatic;
            unitGrid.Columns[StringTable.ReadString(4282)].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            unitGrid.Columns[StringTable.ReadString(4282)].Resizable = DataGridViewTriState.True;
            unitGrid.Columns[StringTable.ReadString(4282)].Width = unitIdWidth;
            unitGrid.Columns[StringTable.ReadString(4282)].DefaultCellStyle.WrapMode = DataGridViewTriState.False;

            unitGrid.Columns[StringTable.ReadString(19585)].HeaderText = StringTable.ReadString(25192);
            unitGrid.Columns[StringTable.ReadString(19585)].SortMode = DataGridViewColumnSortMode.Automatic;
            unitGrid.Columns[StringTable.ReadString(19585)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            unitGrid.Columns[StringTable.ReadString(19585)].Resizable = DataGridViewTriState.True;
            unitGrid.Columns[StringTable.ReadString(19585)].DefaultCellStyle.WrapMode = DataGridViewTriState.False;

            // Hidden columns still carry their data in the table, like the ones hidden further
            // down.
            unitGrid.Columns[StringTable.ReadString(25265)].Visible = false;

            unitGrid.Columns[StringTable.ReadString(19604)].HeaderText = StringTable.ReadString(25213);
            unitGrid.Columns[StringTable.ReadString(19604)].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            unitGrid.Columns[StringTable.ReadString(19604)].Resizable = DataGridViewTriState.True;
            unitGrid.Columns[StringTable.ReadString(19604)].Width = rssiWidth;

            unitGrid.Columns[StringTable.ReadString(19463)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            unitGrid.Columns[StringTable.ReadString(19480)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            // Fill gives this column whatever width the fixed and auto-sized columns leave over.
            unitGrid.Columns[StringTable.ReadString(19613)].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            unitGrid.Columns[StringTable.ReadString(19630)].Visible = false;
            unitGrid.Columns[StringTable.ReadString(19645)].Visible = false;
            // The grid is read-only, so cell clicks are handed to ToggleBoolCell.
            unitGrid.CellClick += ToggleBoolCell;

            unitGrid.ColumnWidthChanged += OnColumnWidthChanged;
            unitGrid.CellToolTipTextNeeded += OnCellToolTipTextNeeded;

            unitGrid.DataBindingComplete += OnDataBindingComplete;
            unitGrid.CellFormatting += OnCellFormatting;

            // Copying puts cell values on the clipboard without the header row.
            unitGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;

            unitGrid.MouseUp += OnGridMouseUp;
            unitGrid.MouseClick += ShowGridContextMenu;

            // Same sizing pattern as the connect button: size to the longer caption, freeze the
            // width, then set the caption shown.
            filterButton.Text = StringTable.ReadString(20714).Length > StringTable.ReadString(20768).Length ? StringTable.ReadString(20714) : StringTable.ReadString(20768);
            filterButton.AutoSize = false;
            filterButton.Text = StringTable.ReadString(20714);


            showValidGpsItem.Click += OnFilterMenuClick;

            showAllItem.Click += OnFilterMenuClick;

            isShowingAllUnits = true;

            // The comparison here is <=, so when both captions have equal length the second one
            // sizes the button.
            measurementButton.Text = StringTable.ReadString(21100).Length <= StringTable.ReadString(21160).Length ? StringTable.ReadString(21160) : StringTable.ReadString(21100);
            measurementButton.AutoSize = false;
            measurementButton.Text = StringTable.ReadString(21100);

            imperialItem.Click += OnMeasurementMenuClick;

            metricItem.Click += OnMeasurementMenuClick;

            helpButton.Click += OnHelpClick;

            modeButton.Click += OnModeToggled;

            // The form starts in the non-active mode, shown by the mode label's initial text in
            // black.
            isActiveMode = false;

            modeLabel.Text = StringTable.ReadString(397);
            modeLabel.ForeColor = Color.Black;

            statusLabel.Text = StringTable.ReadString(25234);

            // Hidden and disabled from the start.
            settingsButton.Enabled = false;
            settingsButton.Visible = false;

            // MinValue marks that no export has happened yet.
            lastExportTime = DateTime.MinValue;

            connection = new MessageReceiver();
            logEntries = new List<HistoryEntry>();
            aliasCache = new Dictionary<int, string>();

            connection.FrameReceived += OnFrameReceived;
            // The receiver's Closed event is routed to OnLinkClosed.
            connection.Closed += OnLinkClosed;
            // Called once both receiver handlers are attached, so the labels show the initial
            // state.
            RefreshStatusLabels();

            // A System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread;
            // AutoReset with 1000 ms repeats each second, and it stays off until
            // HandleVisibleChanged enables it.
            pollTimer = new System.Timers.Timer();
            pollTimer.Elapsed += OnPollTimerElapsed;
            pollTimer.AutoReset = true;
            pollTimer.Interval = 1000.0;
        }
        private void HandleResize(object sender, EventArgs ev)
        {
        }

        /// <summary>
        /// A user's close is cancelled and the window only hides, so the form, its grid and its
        /// receiver stay alive to be shown again; any other close (application exit, shutdown)
        /// goes through. Widths are saved and monitoring stopped before the table is emptied.
        /// </summary>
        private void HandleFormClosing(object Sender, FormClosingEventArgs ev)
        {
            // Widths are saved while the columns still exist, before monitoring stops and rows are
            // removed.
            SaveColumnWidths();
            StopMonitoring();
            
            // Clear removes rows only; the columns and their grid settings remain for the next
            // time the form is shown.
            this.unitTable.Clear();

            // Clear collections to help GC
            logEntries.Clear();

            if (ev.CloseReason == CloseReason.UserClosing)
            {
                this.Hide(); //Remove form from view until we open again
                ev.Cancel = true;
            }
        }

        private void HandleVisibleChanged(object sender, EventArgs ev)
        {
            // VisibleChanged also fires on Hide, so only the transition to visible does work here.
            if (!Visible) return;

            // Undoes the flags StopMonitoring set on the last close, since the form object is
            // reused after hiding.
            isClosing = false;
            // The flag is rederived from the configuration on each show, because StopMonitoring
            // forces it to false.
            if (!String.IsNullOrEmpty(configuration.P25ComPort))
                comPortConfigured = true;
            else
                comPortConfigured = false;

            RefreshPortStatus();
            RefreshStatusLabels();
            MarkRefreshPending();

            // Restarts the timer that StopMonitoring turned off.
            pollTimer.Enabled = true;

            UpdatePolling();
        }

        /// <summary>
        /// Close and release the serial port
        /// </summary>
        private void ClosePort()
        {
            // Returns when no port is open, so repeated calls, such as from StopMonitoring on
            // every close, do nothing.
            if (serialPort == null) return;

            // Close and Dispose are guarded separately so an exception in Close still lets Dispose
            // run.
            try
            {
                if (serialPort.IsOpen)
                {
                    serialPort.Close();
                }
            }
            catch 
            { 
                // do not care
            }

            try
            {
                serialPort.Dispose();
            }
            catch
            {
                // do not care
            }

            // Cleared so the next call returns early instead of disposing the same object again.
            serialPort = null;

        }

        private void StopMonitoring()
        {
            // Sets isClosing first, and HandleVisibleChanged clears it again when the form is
            // shown.
            isClosing = true;
            comPortConfigured = false;
            deviceOnline = false;
            wasLinkRunning = false;

            // The timer is turned off before the connection stops and the port closes.
            pollTimer.Enabled = false;

            connection.Stop();
            ClosePort();
            // Resets pollingGate to 0 with an atomic write that other threads, such as the
            // timer's, can see.
            Interlocked.Exchange(ref pollingGate, 0);
        }
        private void RefreshPortStatus()
        {
            bool isVisible;

            // The timer and receiver can call in from other threads, so the update is re-run on
            // the UI thread before touching controls.
            if (InvokeRequired)
            {
                Invoke(new RefreshHandler(RefreshPortStatus));
                return;
            }

            // Despite its name, this value sets only whether the button is enabled, not whether it
            // is visible.
            isVisible = (!String.IsNullOrEmpty(configuration.P25ComPort));

            connectButton.Enabled = isVisible;

            // The caption follows comPortConfigured, not the port name: with a name set and the
            // flag true, the button is enabled with the first caption in light coral; with an
            // empty name it is disabled with the second caption in green.
            if (comPortConfigured)
            {
                connectButton.Text = StringTable.ReadString(19397);
                connectButton.ForeColor = Color.LightCoral;
            }
            else
            {
                connectButton.Text = StringTable.ReadString(19418);
                connectButton.ForeColor = Color.Green;
            }
        }
        /// <summary>
        /// Reports the port flag, the device-online flag and the port name, with "" when no configuration
        /// or port name exists.
        /// </summary>
        public (bool portConfigured, bool deviceOnline, string portName) GetPortState()
        {
            // The fields are read without locking or marshaling to the UI thread, so a caller gets
            // whatever values they hold at that moment.
            return (comPortConfigured, deviceOnline, configuration?.P25ComPort ?? "");
        }
    }
}
