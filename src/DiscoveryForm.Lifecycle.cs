/*
 * Sets up and tears down the discovery window: the constructor builds the unit table, binds it to
 * the grid, wires the UI and link events, and creates the poll timer without starting it. Showing
 * the form re-reads the configured COM port, refreshes the button and status, and starts the
 * timer. Closing captures column widths, stops scanning, empties the table and history, and turns
 * a user's close into a hide. The scan button toggles hasPortSelected, which RefreshButtonState
 * and StopScanning also read or reset. RefreshButtonState marshals onto the UI thread when needed,
 * so it can be called from timer threads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace AliasEditor
{
    public partial class DiscoveryForm : Form
    {
        #region --> ctor

        /// <summary>
        /// Field state is set before InitializeComponent, and the grid and table setup after it,
        /// because the grid and button controls only exist once InitializeComponent has run.
        /// </summary>
        public DiscoveryForm()
        {
            isShowingAllUnits = true;
            placemarks = new Dictionary<String, PageEntry>();
            exportLock = new object();
            lastRefreshTime = DateTime.MinValue;
            isLogging = true;

            // Column widths start at their defaults. They are applied to the grid columns further
            // down, after the table is bound.
            firstColumnWidth = DefaultTalkGroupWidth;
            secondColumnWidth = DefaultUnitIdWidth;
            rssiColumnWidth = DefaultRssiWidth;

            InitializeComponent();
            // Taking Size right after InitializeComponent makes the designer's initial size the
            // smallest the user can shrink the window to.
            MinimumSize = Size;

            VisibleChanged += HandleVisibleChanged;
            FormClosing += HandleFormClosing;
            Resize += HandleResize;

            configuration = new RadioDiscoveryTool.IDASConfigurationItems();

            connectButton.Click += HandleScanButtonClick;
            // The longer of the two captions that RefreshButtonState switches between is set
            // first, and AutoSize is then turned off. If AutoSize was on, this leaves the button
            // wide enough for either caption, so toggling does not resize it. The same pattern is
            // used for the display and units drop-downs below.
            connectButton.Text = StringTable.ReadString(19418).Length > StringTable.ReadString(19397).Length ? StringTable.ReadString(19418) : StringTable.ReadString(19397);
            connectButton.AutoSize = false;
            connectButton.Text = StringTable.ReadString(19418);
            // The button stays disabled until RefreshButtonState finds a configured COM port.
            connectButton.Enabled = false;

            hasPortSelected = false;

            firstColumnWidth = Math.Max(firstColumnWidth, DefaultTalkGroupWidth);
            secondColumnWidth = Math.Max(secondColumnWidth, DefaultUnitIdWidth);

            dataGrid.ColumnHeadersDefaultCellStyle.Font = new Font(dataGrid.Font, FontStyle.Bold);
            dataGrid.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGrid.ReadOnly = true;
            dataGrid.AutoGenerateColumns = true;
            dataGrid.AllowUserToAddRows = false;
            dataGrid.AllowUserToResizeColumns = true;
            dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dataGrid.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGrid.ShowCellToolTips = true;

            // With AutoGenerateColumns on, the grid's columns follow the order of these Add calls.
            // Each column name comes from StringTable, and the grid lookups below use the same
            // string ids, so an id changed in one place must be changed in the other. Otherwise
            // Columns[name] finds nothing and the setup fails. The Boolean columns default to
            // false, so rows added without those values read false rather than DBNull.
            unitTable = new DataTable();
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19440),
                DataType = typeof(Boolean),
                DefaultValue = false
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19514),
                DataType = typeof(Boolean),
                DefaultValue = false
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(1139),
                DataType = typeof(DateTime)
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19533),
                DataType = typeof(String)
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19554),
                DataType = typeof(String)
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(4282),
                DataType = typeof(String)
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19585),
                DataType = typeof(String)
            });
            // Hidden, as in the P25 monitor: whether any row of the unit held a position.
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(25265),
                DataType = typeof(Boolean),
                DefaultValue = false
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19604),
                DataType = typeof(String)
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19463),
                DataType = typeof(String)
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19480),
                DataType = typeof(String)
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19613),
                DataType = typeof(String)
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19630),
                DataType = typeof(String)
            });
            unitTable.Columns.Add(new DataColumn
            {
                ColumnName = StringTable.ReadString(19645),
                DataType = typeof(String)
            });

            // Setting the grid's DataSource generates its columns from unitTable, so every
            // dataGrid.Columns[...] call below depends on this step coming first.
            bindingSource = new BindingSource();
            bindingSource.DataSource = unitTable;
            dataGrid.DataSource = bindingSource;

            dataGrid.Columns[StringTable.ReadString(19440)].SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGrid.Columns[StringTable.ReadString(19440)].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGrid.Columns[StringTable.ReadString(19440)].Width = 85;
            // A hidden column keeps its values in unitTable and stays reachable from code. It is
            // only left out of the display.
            dataGrid.Columns[StringTable.ReadString(19514)].Visible = false;
            dataGrid.Columns[StringTable.ReadString(1139)].SortMode = DataGridViewColumnSortMode.Automatic;
            dataGrid.Columns[StringTable.ReadString(1139)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            // MinimumWidth stops DisplayedCells auto-sizing from shrinking the column below
            // gridColumnWidthLarge when the visible cells are short.
            dataGrid.Columns[StringTable.ReadString(1139)].MinimumWidth = gridColumnWidthLarge;
            // HeaderText replaces the column-name caption with a different string. Lookups still
            // use the column name, so they are unaffected.
            dataGrid.Columns[StringTable.ReadString(19533)].HeaderText = StringTable.ReadString(25163);
            dataGrid.Columns[StringTable.ReadString(19533)].SortMode = DataGridViewColumnSortMode.Automatic;
            dataGrid.Columns[StringTable.ReadString(19533)].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGrid.Columns[StringTable.ReadString(19533)].Resizable = DataGridViewTriState.True;
            // The fixed columns take their widths from firstColumnWidth, secondColumnWidth and
            // rssiColumnWidth, which were set at the top of the constructor.
            dataGrid.Columns[StringTable.ReadString(19533)].Width = firstColumnWidth;
            dataGrid.Columns[StringTable.ReadString(19533)].DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGrid.Columns[StringTable.ReadString(19554)].HeaderText = StringTable.ReadString(19554);
            dataGrid.Columns[StringTable.ReadString(19554)].SortMode = DataGridViewColumnSortMode.Automatic;
            dataGrid.Columns[StringTable.ReadString(19554)].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGrid.Columns[StringTable.ReadString(19554)].Resizable = DataGridViewTriState.True;
            dataGrid.Columns[StringTable.ReadString(19554)].Width = gridColumnWidthLarge;
            dataGrid.Columns[StringTable.ReadString(19554)].DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGrid.Columns[StringTable.ReadString(4282)].HeaderText = StringTable.ReadString(6529);
            dataGrid.Columns[StringTable.ReadString(4282)].SortMode = DataGridViewColumnSortMode.Automatic;
            dataGrid.Columns[StringTable.ReadString(4282)].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGrid.Columns[StringTable.ReadString(4282)].Resizable = DataGridViewTriState.True;
            dataGrid.Columns[StringTable.ReadString(4282)].Width = secondColumnWidth;
            dataGrid.Columns[StringTable.ReadString(4282)].DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGrid.Columns[StringTable.ReadString(19585)].HeaderText = StringTable.ReadString(25192);
            dataGrid.Columns[StringTable.ReadString(19585)].SortMode = DataGridViewColumnSortMode.Automatic;
            dataGrid.Columns[StringTable.ReadString(19585)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGrid.Columns[StringTable.ReadString(19585)].Resizable = DataGridViewTriState.True;
            dataGrid.Columns[StringTable.ReadString(19585)].DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGrid.Columns[StringTable.ReadString(25265)].Visible = false;
            dataGrid.Columns[StringTable.ReadString(19604)].HeaderText = StringTable.ReadString(25213);
            dataGrid.Columns[StringTable.ReadString(19604)].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGrid.Columns[StringTable.ReadString(19604)].Resizable = DataGridViewTriState.True;
            dataGrid.Columns[StringTable.ReadString(19604)].Width = rssiColumnWidth;
            dataGrid.Columns[StringTable.ReadString(19463)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGrid.Columns[StringTable.ReadString(19480)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            // A Fill column takes whatever width the fixed and auto-sized columns leave, so
            // widening the window grows only this column.
            dataGrid.Columns[StringTable.ReadString(19613)].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGrid.Columns[StringTable.ReadString(19630)].Visible = false;
            dataGrid.Columns[StringTable.ReadString(19645)].Visible = false;

            // Handlers are attached only after the columns are configured, so they never see the
            // grid in its half-built state.
            dataGrid.CellClick += OnCellClick;
            dataGrid.ColumnWidthChanged += OnColumnWidthChanged;
            dataGrid.CellToolTipTextNeeded += OnCellToolTipNeeded;
            dataGrid.DataBindingComplete += OnDataBindingComplete;
            dataGrid.CellFormatting += OnCellFormatting;
            // Copying from the grid puts only cell values on the clipboard, without the header
            // row.
            dataGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGrid.MouseUp += OnGridMouseUp;
            dataGrid.MouseClick += OnGridRightClick;

            displayUnitsDropDown.Text = StringTable.ReadString(20714).Length > StringTable.ReadString(20768).Length ? StringTable.ReadString(20714) : StringTable.ReadString(20768);
            displayUnitsDropDown.AutoSize = false;
            displayUnitsDropDown.Text = StringTable.ReadString(20714);

            validGpsMenuItem.Click += OnRowFilterClick;
            allUnitsMenuItem.Click += OnRowFilterClick;
            isShowingAllUnits = true;

            unitsButton.Text = StringTable.ReadString(21100).Length > StringTable.ReadString(21160).Length ? StringTable.ReadString(21100) : StringTable.ReadString(21160);
            unitsButton.AutoSize = false;
            unitsButton.Text = StringTable.ReadString(21100);

            imperialMenuItem.Click += OnUnitsMenuClick;
            metricMenuItem.Click += OnUnitsMenuClick;
            helpButton.Click += OnHelpClick;
            modeButton.Click += ToggleButtonClick;
            isActiveMode = false;

            // The mode label starts in the state that matches isActiveMode being false.
            modeLabel.Text = StringTable.ReadString(397);
            modeLabel.ForeColor = Color.Black;
            statusLabel.Text = StringTable.ReadString(25234);
            settingsButton.Enabled = false;
            settingsButton.Visible = false;
            lastExportTime = DateTime.MinValue;

            // The link's FrameReceived and Closed handlers are attached once here, for the life of
            // the form. Hiding and re-showing the form reuses the same MessageReceiver.
            comLink = new MessageReceiver();
            history = new List<HistoryEntry>();
            talkGroupNames = new Dictionary<int, String>();
            comLink.FrameReceived += OnMessageReceived;
            comLink.Closed += OnLinkClosed;

            UpdateStatusDisplay();

            // A System.Timers.Timer raises Elapsed on a thread-pool thread, so any UI work it
            // leads to has to be marshaled, as RefreshButtonState does. AutoReset makes it fire
            // every UpdateIntervalMs. It stays off until HandleVisibleChanged enables it.
            pollTimer = new Timer();
            pollTimer.Elapsed += OnPollTimerElapsed;
            pollTimer.AutoReset = true;
            pollTimer.Interval = UpdateIntervalMs;
        }

        #endregion

        #region --> Methods / Functions

        private void HandleResize(object sender, EventArgs e)
        {
        }

        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            // Widths are read from the grid before the table is cleared, while the columns still
            // hold what the user set.
            CaptureColumnWidths();
            StopScanning();
            unitTable.Clear();
            history.Clear();
            // Cancelling a user's close keeps this form instance alive for reuse; any other close
            // (application exit, shutdown) goes through. Scanning is stopped and the table and
            // history are cleared first, so the next time the form is shown it starts empty with
            // no port open.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on both hide and show. Only the show path does any work, which puts the form back
        /// into a live state after a hide.
        /// </summary>
        private void HandleVisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
                return;

            // Clears the stop flag that StopScanning set when the form was last closed.
            isStopRequested = false;

            // Whether a port counts as selected is re-derived from the configuration each time the
            // form is shown. A configured port makes the button start in its selected state.
            if (!string.IsNullOrEmpty(configuration.IDASComPort))
                hasPortSelected = true;
            else
                hasPortSelected = false;

            RefreshButtonState();
            UpdateStatusDisplay();
            MarkRefreshPending();
            // Polling restarts here, after StopScanning turned it off when the form closed.
            pollTimer.Enabled = true;
            CheckMonitoringState();
        }

        /// <summary>
        /// Closing and disposing are each wrapped separately, so a failure in Close does not skip
        /// Dispose. Either way, the field is always set to null at the end. With the null guard,
        /// calling this again is harmless.
        /// </summary>
        private void ClosePort()
        {
            if (serialPort == null)
                return;

            try
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
            }
            catch
            {
            }

            try
            {
                serialPort.Dispose();
            }
            catch
            {
            }

            serialPort = null;
        }

        /// <summary>
        /// Puts the form into the stopped state. The flags are cleared first, then the timer is
        /// turned off, the link is stopped, and the port is released.
        /// </summary>
        private void StopScanning()
        {
            isStopRequested = true;
            hasPortSelected = false;
            deviceOnline = false;
            wasLinkRunning = false;
            pollTimer.Enabled = false;
            comLink.Stop();
            ClosePort();
            // Interlocked.Exchange resets the operation counter atomically, so the reset cannot be
            // interleaved with other Interlocked updates to activeOperations.
            Interlocked.Exchange(ref activeOperations, 0);
        }

        /// <summary>
        /// When called off the UI thread, such as from a timer thread, it re-runs itself on the UI
        /// thread through the blocking Invoke and then returns. The control updates below therefore
        /// always happen on the UI thread.
        /// </summary>
        private void RefreshButtonState()
        {
            if (InvokeRequired)
            {
                Invoke(new RefreshCallback(RefreshButtonState));
                return;
            }

            bool hasComPort = !string.IsNullOrEmpty(configuration.IDASComPort);
            // Enabled depends only on whether a port is configured. Caption and colour depend only
            // on hasPortSelected: selected shows one caption in light coral, and unselected shows
            // the other in green.
            connectButton.Enabled = hasComPort;

            if (hasPortSelected)
            {
                connectButton.Text = StringTable.ReadString(19397);
                connectButton.ForeColor = Color.LightCoral;
                return;
            }

            connectButton.Text = StringTable.ReadString(19418);
            connectButton.ForeColor = Color.Green;
        }

        /// <summary>
        /// Turning the selection off stops the link and marks the device offline, but it leaves the
        /// serial port and the poll timer as they are, unlike StopScanning. Turning it on changes
        /// only the flag and the button here.
        /// </summary>
        private void HandleScanButtonClick(object sender, EventArgs e)
        {
            hasPortSelected = !hasPortSelected;

            if (!hasPortSelected)
            {
                comLink.Stop();
                deviceOnline = false;
            }

            RefreshButtonState();
        }

        #endregion
    }
}
