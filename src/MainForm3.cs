/*
 * Declares the state of a Windows Forms window, as one part of a partial class: fixed label texts
 * and timing and width settings, mode and connection flags, caches and tables, a serial port with
 * a polling timer, and the status strip, tool bar, tab and grid controls. These fields are shared
 * by every part of the class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Windows.Forms;

namespace AliasEditor
{
	public partial class MainForm3 : Form
	{
		private const string kmlFileName = "rdtLive_update.kml";

		private const string validGpsUnitsOption = "Display Units - Valid GPS";

		private const string allUnitsOption = "Display Units - All";

		private const string imperialUnitsLabel = "Units - Imperial (Feet)";

		private const string metricUnitsLabel = "Units - Metric (Meters)";

		private const string connectLabel = "Connect";

		private const string disconnectLabel = "Disconnect";

		/// <summary>
		/// 1000 ms, which is one second between polls.
		/// </summary>
		private const int pollIntervalMs = 1000;

		private const int sampleCount = 30;

		/// <summary>
		/// 2000 ms, which is two seconds.
		/// </summary>
		private const int TimeoutMs = 2000;

		private const int retryCount = 2;

		private bool isShowingAllUnits;

		private bool isActiveMode;

		private const int DefaultTalkGroupWidth = 115;

		private const int DefaultUnitIdWidth = 55;

		private const int DefaultRssiWidth = 65;

		private const int mediumWidth = 130;

		private const int smallWidth = 110;

		private Dictionary<string, MainForm3.ChannelEntry> savedSections;

		/// <summary>
		/// Being nullable, this starts as null, a third state apart from true and false, until it
		/// is first assigned.
		/// </summary>
		private bool? lastSnapshotFullCompare;

		/// <summary>
		/// It is readonly so that the lock object can't be replaced, because a lock taken on a
		/// swapped object would no longer exclude other threads.
		/// </summary>
		private readonly object fileLock = new object();

		private bool isRefreshPending;

		private DateTime lastRefreshTime;

		private const int batchSize = 50;

		private bool wasLinkRunning;

		private bool isPaused;

		private List<HistoryEntry> logEntries;

		private Dictionary<int, string> aliasCache;

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread unless SynchronizingObject is
		/// set, so its handlers may run off the UI thread.
		/// </summary>
		private System.Timers.Timer pollTimer;

		private SerialPort serialPort;

		private int pollingGate;

		/// <summary>
		/// Volatile makes a write from one thread visible to reads on other threads without taking
		/// a lock.
		/// </summary>
		private volatile bool isClosing;

		private bool comPortConfigured;

		private bool deviceOnline;

		private bool loggedDeviceOnline;

		private DateTime lastExportTime;

		private DataTable unitTable;

		private BindingSource aliasBindingSource;

		/// <summary>
		/// These current widths are separate from the Default constants, so they can change at run
		/// time while the defaults stay fixed.
		/// </summary>
		private int talkGroupWidth;

		private int unitIdWidth;

		private int rssiWidth;

		private bool isApplyingColumnWidths;

		private MessageReceiver connection;

		private RadioDiscoveryTool.P25ConfigurationItems configuration;

		private MainForm dataSink;

		private IContainer components;

		private StatusStrip statusStrip;

		private ToolStripStatusLabel comPortLabel;

		private ToolStripStatusLabel linkStatusLabel;

		private ToolStripStatusLabel statusLabel;

		private NoActivateToolStrip toolBar;

		private ToolStripButton connectButton;

		private ToolStripSeparator connectSeparator;

		private ToolStripButton modeButton;

		private ToolStripSeparator exportSeparator;

		private ToolStripButton settingsButton;

		private ToolStripSeparator settingsSeparator;

		private ToolStripButton helpButton;

		private ToolStripSeparator helpSeparator;

		private TabPage unitsTab;

		private OwnerDrawTabControl tabControl;

		private DataGridView unitGrid;

		private ToolStripLabel modeLabel;

		private ToolStripDropDownButton filterButton;

		private ToolStripMenuItem showValidGpsItem;

		private ToolStripMenuItem showAllItem;

		private ToolStripSeparator menuSeparator;

		private ToolStripDropDownButton measurementButton;

		private ToolStripMenuItem imperialItem;

		private ToolStripMenuItem metricItem;
	}
}
