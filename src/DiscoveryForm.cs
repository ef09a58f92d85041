using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;
using System.Data;
using System.Windows.Forms;
using System.Device.Location;
using SharpKml.Engine;
using System.Threading;

namespace AliasEditor
{
    public partial class DiscoveryForm : System.Windows.Forms.Form
    {
        // Private constants
        const string LiveUpdateKmlFileName = "rdtLive_update.kml";

        const string DisplayValidGpsText = "Display Units - Valid GPS";
        const string DisplayAllText = "Display Units - All";

        const string ImperialUnitsText = "Units - Imperial (Feet)";
        const string MetricUnitsText = "Units - Metric (Meters)";

        const string ConnectText = "Connect";
        const string DisconnectText = "Disconnect";
        const int UpdateIntervalMs = 1000;
        const int UpdatePeriodSeconds = 30;

        const int ReconnectDelayMs = 2000;

        const int KmlWriteDelaySeconds = 2;

        bool showValidGpsOnly;
        bool useMetric;

        const int DateColumnWidth = 115;
        const int NarrowColumnWidth = 55;
        const int ShortColumnWidth = 65;
        const int WideColumnWidth = 130;
        const int MediumColumnWidth = 110;

        private System.Collections.Generic.Dictionary<string, DiscoveryForm.PageEntry> pages;

        /// <summary>
        /// Nullable, so unlike showValidGpsOnly it can hold a third state besides true and false.
        /// </summary>
        private bool? gpsFilterState;
        /// <summary>
        /// Readonly, so it can only be assigned in a constructor or initializer, and every lock on
        /// it uses the same object for the life of the form.
        /// </summary>
        private readonly object syncLock;

        private bool throttleActive;
        private DateTime lastRefreshTime;
        const int RefreshThrottleMs = 50;

        private bool isClosing;
        private bool isLoaded;

        private List<UnitRecord> units;

        private Dictionary<int, string> aliasNames;

        /// <summary>
        /// Fully qualified because System.Threading is also imported and has its own Timer, so the
        /// bare name would be ambiguous. A System.Timers.Timer raises Elapsed on a thread-pool
        /// thread unless SynchronizingObject is set, so its handler does not run on the UI thread.
        /// </summary>
        System.Timers.Timer refreshTimer;
        /// <summary>
        /// Our serial port
        /// </summary>
        /// <remarks></remarks>
        System.IO.Ports.SerialPort serialPort;

        int messageCount;

        /// <summary>
        /// Volatile, so every read sees the latest write from any thread without taking syncLock.
        /// The other flags here are plain fields and have no such guarantee.
        /// </summary>
        private volatile bool stopRequested;

        private bool isReading;

        private bool isUpdatingGrid;

        private bool kmlWritePending;
        private DateTime kmlWriteDueTime;


        private System.Data.DataTable unitTable;
        private BindingSource unitBindingSource;
        private int sortColumnIndex;
        private int firstVisibleRow;
        private int selectedRowIndex;
        private bool suppressSelection;


        private MessageReceiver messageReceiver;
        RadioDiscoveryTool.IDASConfigurationItems configuration;

        MainForm mainForm;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.StatusStrip statusBar;

        private System.Windows.Forms.ToolStripStatusLabel statusLabel;

        private System.Windows.Forms.ToolStripStatusLabel messageCountLabel;

        private System.Windows.Forms.ToolStripStatusLabel connectionLabel;

        private NoActivateToolStrip toolStrip;

        private System.Windows.Forms.ToolStripButton connectButton;

        private System.Windows.Forms.ToolStripSeparator connectSeparator;

        private System.Windows.Forms.ToolStripButton clearButton;

        private System.Windows.Forms.ToolStripSeparator clearSeparator;

        private System.Windows.Forms.ToolStripButton exportButton;

        private System.Windows.Forms.ToolStripSeparator exportSeparator;

        private System.Windows.Forms.ToolStripButton settingsButton;

        private System.Windows.Forms.ToolStripSeparator settingsSeparator;

        private System.Windows.Forms.TabPage unitsTabPage;

        private OwnerDrawTabControl tabControl;

        private System.Windows.Forms.DataGridView unitGrid;

        private System.Windows.Forms.ToolStripLabel filterLabel;

        private System.Windows.Forms.ToolStripDropDownButton displayDropDown;

        private System.Windows.Forms.ToolStripMenuItem displayValidGpsMenuItem;

        private System.Windows.Forms.ToolStripMenuItem displayAllMenuItem;

        private System.Windows.Forms.ToolStripSeparator displaySeparator;

        private System.Windows.Forms.ToolStripDropDownButton unitsDropDown;

        private System.Windows.Forms.ToolStripMenuItem imperialMenuItem;

        private System.Windows.Forms.ToolStripMenuItem metricMenuItem;
    }
}
