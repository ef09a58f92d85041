/*
 * Hosts the program's main window: it builds the menus and the two button groups, sends clicks
 * through two Tag-based dispatchers (OnToolButtonClick and OnMenuItemClick) to child windows
 * created once in the constructor, and keeps a DiscoveryController whose m_settings object is the
 * state the handlers share and change. The license state and the DistanceUnit radio type decide
 * which controls are enabled. ApplyLicenseState sets the broad on/off state, and ConfigureControls
 * then narrows it for the selected RadioModel, so the two must run in that order. Controller
 * messages are queued as colored items, and a one-second timer shows them one at a time in the
 * status label. GPS logs are imported on the UI thread, while voice logs are parsed on a
 * BackgroundWorker whose completion handler fills the voice log window. The window's position and
 * size are saved on close and restored on load unless Shift is held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using RadioDiscoveryTool;
using System.IO;
using RadioDiscoveryTool.ToKML;

namespace AliasEditor
{
    /// <summary>
    /// Holds one instance of each non-modal child window for the form's lifetime and reuses it, so
    /// handlers show, restore or focus that instance. The settings, about, support, utility and
    /// activation dialogs are instead built for each use and shown modally.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Opened from the RtLog menu command with this form as owner, and set capturing each time
        /// it is brought up.
        /// </summary>
        private LogViewerForm m_LogViewerForm;
        /// <summary>
        /// Gets display options from the voice log settings, and gets the parsed call list from the
        /// background worker's completion handler.
        /// </summary>
        private VoiceLogOptions m_frmVoiceLog;
        /// <summary>
        /// Receives the BatterySample list produced by ImportGpsLogs after the user picks GPS log
        /// files.
        /// </summary>
        private MainForm4 m_GpsLogForm;
        /// <summary>
        /// Shown modally only for voice log runs of more than 15 files;
        /// BackgroundVoiceKmzWorker_RunWorkerCompleted closes it.
        /// </summary>
        private ProgressForm m_KMZProgressIndicator;
        /// <summary>
        /// Its monitoring is stopped whenever the battery, P25 or IDAS window is brought up, and
        /// restarted when the event log button is pressed.
        /// </summary>
        private EventLogForm m_EventLogForm;
        private BatteryLogForm m_BatteryLogForm;
        private MainForm3 m_P25Form;
        private DiscoveryForm m_IdasForm;
        private MainForm2 m_SecondaryForm;
        /// <summary>
        /// Owns the radio connection and the m_settings object that nearly all handlers here read
        /// and write.
        /// </summary>
        private DiscoveryController m_Controller;
        private ContextHelper m_ContextHelper;
        /// <summary>
        /// One-second UI timer that both refreshes the clock label and counts down how long a
        /// status message stays visible.
        /// </summary>
        private System.Windows.Forms.Timer m_TimerStatusBar;
        /// <summary>
        /// Starts as the value passed in and is replaced by OnCommonFormShown and
        /// ShowActivationDialog; ConfigureControls and UpdateModelMenu act only when it is Trial or
        /// Licensed.
        /// </summary>
        private LicenseState m_eLicenseState;
        /// <summary>
        /// Holds FileOnly, Limited or Full, which selects the title suffix, the model menu items
        /// allowed, the forced RadioModel, and which voice log files are converted.
        /// </summary>
        private DistanceUnit m_eRadioType;
        /// <summary>
        /// Queue of ColoredItem messages plus a Countdown in timer ticks; OnControllerMessage adds
        /// to it and OnStatusBarClock_Tick drains it.
        /// </summary>
        private ItemGroup m_StatusMessages;
        /// <summary>
        /// Runs ParseVoiceCallLogs off the UI thread; it can run one job at a time, so
        /// OpenExistingVoiceLogClick checks IsBusy before starting it.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_BackgroundVoiceKmzWorker;

        // Names of the child windows
        public const string EventLogFormName = "frmEventLog";
        public const string VoiceLogFormName = "frmVoiceLog";
        public const string BatteryLogFormName = "frmBatteryLog";
        public const string ProgressFormName = "frmProgress";
        public const string LteLogFormName = "frmLTELog";
        public const string RtLogFormName = "frmRTLog";

        // If the Prefs are set to open a preset location for the GPS Log or Voice Log we want to open the old location
        private string m_OldGpsLocation;
        /// <summary>
        /// Both remembered folders start from the configured KML/KMZ locations and are replaced
        /// whenever the user picks a folder through FileBrowser, so the next browse opens where the
        /// last one ended.
        /// </summary>
        private string m_OldVoiceLocation;

        // General Help Popup Menu
        private System.Windows.Forms.ToolTip m_HelperMenu;
        private const string m_Gps_Conversion_Tooltip = "Convert GPS Logs. In F3400 series, revision RR 2.6G or higher, Power Information may be available in these logs.";

        /// <summary>
        /// Designer container released in Dispose; radioContextMenu is registered with it when it
        /// is created.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusClockLabel;
        private System.Windows.Forms.ToolStripMenuItem logsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rtLogMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel statusSpacerLabel;
        private System.Windows.Forms.ToolStripMenuItem settingsMenuItem;
        private System.Windows.Forms.ToolStripSeparator fileMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem helpTopicsMenuItem;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Label radioLabel1;
        private System.Windows.Forms.Label radioLabel2;
        private System.Windows.Forms.GroupBox radioGroupBox;
        private System.Windows.Forms.Button btnVoiceLog;
        private System.Windows.Forms.Button btnGpsLog;
        private System.Windows.Forms.ToolStripMenuItem spareMenuItem;
        private System.Windows.Forms.ToolStripMenuItem voiceLogMenuItem;
        private System.Windows.Forms.Button btnTools;
        private System.Windows.Forms.ToolStripSeparator helpMenuSeparator1;
        private System.Windows.Forms.ToolStripMenuItem activateMenuItem;
        private System.Windows.Forms.ToolStripSeparator helpMenuSeparator2;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.Button btnTestRadio;
        private System.Windows.Forms.ToolStripStatusLabel licenseStatusLabel;
        private System.Windows.Forms.Label lblStatusMessage;
        private System.Windows.Forms.ContextMenuStrip radioContextMenu;
        private System.Windows.Forms.ToolStripMenuItem disconnectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gpsLogMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel modelStatusLabel;
        private System.Windows.Forms.ToolStripMenuItem modelMenuItem;
        private System.Windows.Forms.ToolStripMenuItem standardModelMenuItem;
        private System.Windows.Forms.ToolStripMenuItem advancedModelMenuItem;
        private System.Windows.Forms.ToolStripMenuItem premiumModelMenuItem;
        private System.Windows.Forms.ToolStripMenuItem basicModelMenuItem;
        private System.Windows.Forms.ToolStripMenuItem extendedModelMenuItem;
        private System.Windows.Forms.GroupBox monitorGroupBox;
        private System.Windows.Forms.Button btnEventLog;
        private System.Windows.Forms.Button btnBatteryLog;
        private System.Windows.Forms.Button btnSecondary;
        private System.Windows.Forms.Button btnP25;
        private System.Windows.Forms.Button btnIdas;
        private System.Windows.Forms.Label monitorLabel1;
        private System.Windows.Forms.Label monitorLabel2;

        #region Constructors

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="licenseState"></param>
        /// <param name="radioType"></param>
        public MainForm(LicenseState licenseState, DistanceUnit radioType)
        {
            // Must run first: every control field used below is created inside
            // InitializeComponent, and the texts, tags and tab indexes assigned afterwards replace
            // the designer's values.
            this.InitializeComponent();
            this.Text = System.Windows.Forms.Application.ProductName;
            // Load restores placement and normalizes the model, Shown resolves the license, and
            // FormClosing closes the radio and saves placement.
            this.Load += new System.EventHandler(this.OnCommonFormLoad);
            this.Shown += new System.EventHandler(this.OnCommonFormShown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnCommonFormClosing);

            // These two values drive the title, the enabled controls and the model menu until the
            // license checks in OnCommonFormShown or ShowActivationDialog replace them.
            this.m_eLicenseState = licenseState;
            this.m_eRadioType = radioType;

            // Show the radio type in the title bar
            this.SetFormTitle(this.m_eRadioType);

            // Give all users access to the shared data folder
            this.GrantCommonDataAccess();

            // The queue is created and the handler attached before InitializeRadio, so any message
            // the controller posts while initializing is captured; OnControllerMessage adds to
            // m_StatusMessages and needs it to exist.
            this.m_StatusMessages = new ItemGroup();
            this.m_Controller = new DiscoveryController();
            this.m_Controller.MessagePosted += new ValueChangedHandler(this.OnControllerMessage);
            this.m_Controller.InitializeRadio();
            // Passes the radio type to the controller so it matches the mode this form enforces;
            // every later change of m_eRadioType repeats this call.
            this.m_Controller.SetDistanceUnit(this.m_eRadioType);
            // Captures the configured output folders once; the settings dialog can change the
            // configured locations without updating these remembered copies.
            this.m_OldGpsLocation = this.m_Controller.m_settings.GPSLogConfiguration.KmlFileLocation;
            this.m_OldVoiceLocation = this.m_Controller.m_settings.GPSVoiceLogConfiguration.KmzFileLocation;
            this.m_HelperMenu = new System.Windows.Forms.ToolTip();

            // Radio buttons
            this.btnGpsLog.Text = StringTable.ReadString(32537);
            this.btnGpsLog.Click += new System.EventHandler(this.OnToolButtonClick);
            this.btnGpsLog.Tag = MainForm.ToolButton.GpsLog;
            // Focus is given here, but OnCommonFormLoad later selects btnVoiceLog, which has
            // TabIndex 0.
            this.btnGpsLog.Select();
            this.btnGpsLog.TabIndex = 1;
            this.btnVoiceLog.Text = StringTable.ReadString(34547);
            this.btnVoiceLog.Click += new System.EventHandler(this.OnToolButtonClick);
            this.btnVoiceLog.Tag = MainForm.ToolButton.VoiceLog;
            this.btnVoiceLog.TabIndex = 0;
            this.btnTools.Text = StringTable.ReadString(3326);
            this.btnTools.Click += new System.EventHandler(this.OnToolButtonClick);
            this.btnTools.Tag = MainForm.ToolButton.Utility;
            this.btnTools.TabIndex = 2;
            this.btnTestRadio.Text = StringTable.ReadString(34236);
            this.btnTestRadio.Click += new System.EventHandler(this.OnToolButtonClick);
            // MouseDown on a right click runs before the context menu opens, so
            // OnTestRadioMouseDown can set the disconnect item's state first.
            this.btnTestRadio.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTestRadioMouseDown);
            // Only the test radio button carries this context menu, so OnRadioContextMenuClick
            // serves clicks from this one menu.
            this.btnTestRadio.ContextMenuStrip = this.radioContextMenu;
            this.btnTestRadio.Tag = MainForm.ToolButton.RadioTest;
            this.btnTestRadio.TabIndex = 3;

            // Monitor buttons
            this.btnEventLog.Text = StringTable.ReadString(29755);
            this.btnEventLog.Click += new System.EventHandler(this.OnToolButtonClick);
            this.btnEventLog.Tag = MainForm.ToolButton.EventLog;
            this.btnEventLog.TabIndex = 4;
            this.btnBatteryLog.Text = StringTable.ReadString(404);
            this.btnBatteryLog.Click += new System.EventHandler(this.OnToolButtonClick);
            this.btnBatteryLog.Tag = MainForm.ToolButton.BatteryLog;
            this.btnP25.Text = StringTable.ReadString(532);
            this.btnP25.Click += new System.EventHandler(this.OnToolButtonClick);
            this.btnP25.Tag = MainForm.ToolButton.P25Monitor;
            this.btnIdas.Text = StringTable.ReadString(561);
            this.btnIdas.Click += new System.EventHandler(this.OnToolButtonClick);
            this.btnIdas.Tag = MainForm.ToolButton.IdasMonitor;
            this.btnSecondary.Text = StringTable.ReadString(34099);
            this.btnSecondary.Click += new System.EventHandler(this.OnToolButtonClick);
            this.btnSecondary.Tag = MainForm.ToolButton.Secondary;
            this.btnSecondary.TabIndex = 5;
            // The button is created, tagged and wired but kept hidden here, so the Secondary
            // branch of OnToolButtonClick cannot be reached from the UI while it stays invisible.
            this.btnSecondary.Visible = false;

            // Menu items
            this.settingsMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.settingsMenuItem.Tag = MainForm.MenuCommand.Settings;
            this.supportMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.supportMenuItem.Tag = MainForm.MenuCommand.Support;
            this.helpTopicsMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.helpTopicsMenuItem.Tag = MainForm.MenuCommand.Help;
            this.aboutMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.aboutMenuItem.Tag = MainForm.MenuCommand.About;
            this.activateMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.activateMenuItem.Tag = MainForm.MenuCommand.Activate;
            this.exitMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.exitMenuItem.Tag = MainForm.MenuCommand.Exit;
            this.rtLogMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.rtLogMenuItem.Tag = MainForm.MenuCommand.RtLog;
            this.voiceLogMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.voiceLogMenuItem.Tag = MainForm.MenuCommand.VoiceLog;
            this.gpsLogMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.gpsLogMenuItem.Tag = MainForm.MenuCommand.GpsLog;
            this.basicModelMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.basicModelMenuItem.Tag = MainForm.MenuCommand.SelectBasic;
            // All model items start unchecked with regular text; SelectMenuItem later checks one
            // of them and makes it bold.
            this.basicModelMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.basicModelMenuItem.Checked = false;
            this.standardModelMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.standardModelMenuItem.Tag = MainForm.MenuCommand.SelectStandard;
            this.standardModelMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.standardModelMenuItem.Checked = false;
            this.advancedModelMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.advancedModelMenuItem.Tag = MainForm.MenuCommand.SelectAdvanced;
            this.advancedModelMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.advancedModelMenuItem.Checked = false;
            this.premiumModelMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.premiumModelMenuItem.Tag = MainForm.MenuCommand.SelectPremium;
            this.premiumModelMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.premiumModelMenuItem.Checked = false;
            this.extendedModelMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            this.extendedModelMenuItem.Tag = MainForm.MenuCommand.SelectExtended;
            this.extendedModelMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.extendedModelMenuItem.Checked = false;
            // The disconnect item has its own handler instead of OnMenuItemClick because it
            // carries no MenuCommand tag.
            this.disconnectMenuItem.Click += new System.EventHandler(this.OnRadioContextMenuClick);

            // Uses the same format string as OnStatusBarClock_Tick, so the clock shows a value
            // before the timer's first tick.
            this.toolStripStatusClockLabel.Text = System.DateTime.Now.ToString(StringTable.ReadString(30944));

            // Child windows
            this.m_KMZProgressIndicator = new ProgressForm();
            this.m_LogViewerForm = new LogViewerForm();
            this.m_GpsLogForm = new MainForm4();
            this.m_EventLogForm = new EventLogForm();
            this.m_EventLogForm.SetLteConfiguration(this.m_Controller.m_settings.LTEConfiguration, false);
            this.m_BatteryLogForm = new BatteryLogForm();
            this.m_BatteryLogForm.SetSatConfiguration(this.m_Controller.m_settings.SATConfiguration);
            this.m_P25Form = new MainForm3();
            // Each configuration section is validated before being handed to its window, and the
            // IDAS section is treated the same way.
            this.m_Controller.m_settings.P25Configuration.ValidateP25Settings();
            this.m_P25Form.SetConfiguration(this.m_Controller.m_settings.P25Configuration);
            this.m_IdasForm = new DiscoveryForm();
            this.m_Controller.m_settings.IDASConfiguration.ValidateIdasSettings();
            this.m_IdasForm.ApplyConfiguration(this.m_Controller.m_settings.IDASConfiguration);
            this.m_SecondaryForm = new MainForm2();

            this.m_frmVoiceLog = new VoiceLogOptions();
            this.m_frmVoiceLog.VolumeAsPercentage = this.m_Controller.m_settings.GPSVoiceLogConfiguration.DisplayRxVolumeAsPercentage;
            // The voice log window takes the opposite flag, so metric display is the negation of
            // the imperial setting.
            this.m_frmVoiceLog.UseMetricMeasurements = !this.m_Controller.m_settings.GPSVoiceLogConfiguration.DisplayAsImperialMeasurements;
            this.m_frmVoiceLog.InitialDirectory = this.m_Controller.m_settings.GPSVoiceLogConfiguration.KmzFileLocation;
            // When no KMZ location is configured, the voice log window opens in the common data
            // folder instead.
            if (string.IsNullOrEmpty(this.m_frmVoiceLog.InitialDirectory))
            {
                this.m_frmVoiceLog.InitialDirectory = AppConstants.CommonDataPathD;
            }
            // Background worker for the KMZ conversion
            this.m_BackgroundVoiceKmzWorker = new System.ComponentModel.BackgroundWorker();
            // Progress and cancellation are enabled on the worker; CancelVoiceKmzWorker uses the
            // cancellation support.
            this.m_BackgroundVoiceKmzWorker.WorkerReportsProgress = true;
            this.m_BackgroundVoiceKmzWorker.WorkerSupportsCancellation = true;
            // Because the worker is started from the UI thread, the completion handler runs back
            // on the UI thread and may touch controls directly.
            this.m_BackgroundVoiceKmzWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundVoiceKmzWorker_RunWorkerCompleted);
            this.m_BackgroundVoiceKmzWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundVoiceKmzWorker_DoWork);
            this.m_TimerStatusBar = new System.Windows.Forms.Timer();
            // Ticks every 1000 ms, so the status Countdown of 5 lasts about five seconds; the
            // timer is started in OnCommonFormLoad, not here.
            this.m_TimerStatusBar.Interval = 1000;
            this.m_TimerStatusBar.Tick += new System.EventHandler(this.OnStatusBarClock_Tick);
        }
        /// <summary>
        /// Shows the help tooltip text anchored to the GPS log button through the shared
        /// m_HelperMenu tooltip.
        /// </summary>
        private void OnMenuStripShowToolTip(object sender, System.EventArgs e)
        {
            this.m_HelperMenu.Show(StringTable.ReadString(29844), this.btnGpsLog);
        }
        #endregion
        /// <summary>
        /// Handles clicks from the test radio button's context menu and acts only on the disconnect
        /// entry.
        /// </summary>
        private void OnRadioContextMenuClick(object sender, System.EventArgs e)
        {
            // Ignores senders that are not menu items, and items that are not owned by a context
            // menu strip.
            if (!(sender is System.Windows.Forms.ToolStripMenuItem menuItem))
                return;
            if (!(menuItem.Owner is System.Windows.Forms.ContextMenuStrip))
                return;

            // The comparison uses the same string table entry that InitializeComponent assigns as
            // disconnectMenuItem's text, so it matches that item while both keep that entry.
            if (menuItem.Text == StringTable.ReadString(30070))
            {
                this.m_Controller.CloseRadio();
            }
        }

        /// <summary>
        /// Updates the disconnect entry's state on a right mouse button press, before the context
        /// menu is displayed.
        /// </summary>
        private void OnTestRadioMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // The item is always shown on a right click and is enabled only while the
                // controller reports a connected radio, so it cannot be used with nothing to
                // close.
                this.disconnectMenuItem.Visible = true;
                if (this.m_Controller.IsRadioConnected())
                {
                    this.disconnectMenuItem.Enabled = true;
                }
                else
                {
                    this.disconnectMenuItem.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Turns a controller message into a colored status line queued for the timer. Information
        /// messages use e.Radio, General and Warning messages use e.Status, and any other category
        /// queues nothing.
        /// </summary>
        private void OnControllerMessage(object sender, MessageEventArgs e)
        {
            ColoredItem item = new ColoredItem();
            if (e.Category == MessageCategory.Information)
            {
                // Critical and Fatal go red, Warning green and Info black; any other severity
                // queues nothing.
                switch (e.Radio.Severity)
                {
                    case Severity.Critical:
                    case Severity.Fatal:
                        {
                            // Only critical and fatal radio messages are also written to the daily
                            // log file.
                            DailyFileLog.WriteLog(string.Format(StringTable.ReadString(30108), e.Radio.Text), Mode.Enabled);
                            item.Text = string.Format(StringTable.ReadString(30147), e.Radio.Text);
                            item.Color = System.Drawing.Color.Red;
                            this.m_StatusMessages.Items.Add(item);
                        }
                        break;
                    case Severity.Warning:
                        {
                            item.Text = string.Format(StringTable.ReadString(30220), e.Radio.Text);
                            item.Color = System.Drawing.Color.Green;
                            this.m_StatusMessages.Items.Add(item);
                        }
                        break;
                    case Severity.Info:
                        {
                            item.Text = string.Format(StringTable.ReadString(30261), e.Radio.Text);
                            item.Color = System.Drawing.Color.Black;
                            this.m_StatusMessages.Items.Add(item);
                        }
                        break;
                }
            }
            else if (e.Category == MessageCategory.General)
            {
                // Green or red follows e.Status.Succeeded, so a failed general operation stands
                // out in red.
                item.Text = string.Format(StringTable.ReadString(30302), e.Status.Text);
                if (e.Status.Succeeded)
                {
                    item.Color = System.Drawing.Color.Green;
                }
                else
                {
                    item.Color = System.Drawing.Color.Red;
                }
                this.m_StatusMessages.Items.Add(item);
            }
            else if (e.Category == MessageCategory.Warning)
            {
                // Same coloring rule as General, but formatted with a different string table
                // entry.
                item.Text = string.Format(StringTable.ReadString(30341), e.Status.Text);
                if (e.Status.Succeeded)
                {
                    item.Color = System.Drawing.Color.Green;
                }

                else
                {
                    item.Color = System.Drawing.Color.Red;
                }
                this.m_StatusMessages.Items.Add(item);
            }
        }
        #region Form Events
        /// <summary>
        /// Handle the Main Form Closing Events
        /// </summary>
        /// <param name="sender">Main Form</param>
        /// <param name="e">Closing Event Args</param>
        private void OnCommonFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The radio is closed on every close, before the Shift check, so holding Shift skips
            // only the saving of placement.
            this.m_Controller.CloseRadio();
            // Only save Window position if the Shift key isn't pressed
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == 0)
            {
                // Starts from the current bounds, which are correct only while the window is in
                // Normal state.
                System.Drawing.Point formPosition = this.Location;
                System.Drawing.Size formSize = this.Size;
                // When minimized, RestoreBounds holds the normal-state bounds; saving those avoids
                // storing the minimized position.
                if (this.WindowState != System.Windows.Forms.FormWindowState.Normal)
                {
                    /* If maximized etc, then save that size/placement */
                    formPosition = this.RestoreBounds.Location;
                    formSize = this.RestoreBounds.Size;
                }
                /* Output the sizes and placement */
                string positionList = String.Join(StringTable.ReadString(284), new object[] { formPosition.X, formPosition.Y, formSize.Width, formSize.Height });
                RadioDiscoveryTool.Properties.Settings.Default.InitialLocation = positionList;
                // Save writes the user settings to disk, so the saved placement survives a
                // restart.
                RadioDiscoveryTool.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Perform Initialization before form is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCommonFormLoad(object sender, System.EventArgs e)
        {
            /* Restore the previous screen position if conditions are right */
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == 0)
            {
                /* Shift isn't down so we restore the last position and size if it's set */
                String location = RadioDiscoveryTool.Properties.Settings.Default.InitialLocation;
                // Defaults when nothing is saved: top-left corner of the screen and the designer's
                // size.
                System.Drawing.Point formPosition = new System.Drawing.Point(0, 0);
                System.Drawing.Size formSize = this.Size;
                if (!String.IsNullOrWhiteSpace(location))
                {
                    // Must split on the same separator that OnCommonFormClosing joined with; the
                    // two sides have to agree.
                    String[] segments = location.Split(new[] { StringTable.ReadString(284) }, StringSplitOptions.None);
                    // Two segments restore only the position, and four or more restore the size as
                    // well. Each segment used must parse as an integer, since int.Parse throws
                    // otherwise.
                    if (segments.Length >= 2)
                    {
                        formPosition = new System.Drawing.Point(int.Parse(segments[0]), int.Parse(segments[1]));
                    }
                    if (segments.Length >= 4)
                    {
                        formSize = new System.Drawing.Size(int.Parse(segments[2]), int.Parse(segments[3]));
                    }
                }
                // The designer sets StartPosition to Manual, so the Location assigned here is
                // honored; Minimum and MaximumSize still clamp the restored size.
                this.Size = formSize;
                this.Location = formPosition;

                /* Move the window back if it is no longer on a screen */
                if (!ScreenUtils.IsFormOnScreen(this))
                {
                    // A saved position on a screen that is no longer attached would leave the
                    // window unreachable, so it is moved back to the primary screen's corner.
                    this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    this.Location = new System.Drawing.Point(0, 0);
                    this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                }
            }

            // Normalizes RadioModel to what the radio type allows. Full, or any model of 5 or
            // more, keeps 0 or 1 and turns anything else into 0, so model 7 becomes 0. Limited
            // with a model below 5 is forced to 4. FileOnly with a model below 5 is left
            // unchanged.
            if (this.m_eRadioType == DistanceUnit.Full || this.m_Controller.m_settings.RadioModel >= 5)
            {
                if (this.m_Controller.m_settings.RadioModel != 0 && this.m_Controller.m_settings.RadioModel != 1)
                {
                    this.m_Controller.m_settings.RadioModel = 0;
                }
            }
            else if (this.m_eRadioType == DistanceUnit.Limited)
            {
                this.m_Controller.m_settings.RadioModel = 4;
            }
            // Has effect here only if the license state passed to the constructor is already Trial
            // or Licensed; otherwise OnCommonFormShown configures the controls after resolving the
            // license.
            this.ConfigureControls((FileKind)this.m_Controller.m_settings.RadioModel);

            // Fix the focus on the delayed box.
            this.btnVoiceLog.Select();

            // Reset the status message countdown
            this.m_StatusMessages.Countdown = 0;
            // The first tick comes one second after loading, and from then on the clock and the
            // message queue update every second.
            this.m_TimerStatusBar.Start();
        }

        /// <summary>
        /// Method that is executed when the main form is shown
        /// </summary>
        /// <param name="sender">Main Form Handle</param>
        /// <param name="e">Form Show Args</param>
        private void OnCommonFormShown(object sender, System.EventArgs e)
        {
            // Receives the stored license key through the ref argument of ReadLicenseState, for
            // display and for the activation dialog.
            String PrefString = String.Empty;
            bool bChanged = false;

            // The stored license is read only when the caller passed Unknown or None; a known
            // state skips straight to applying it.
            if ((this.m_eLicenseState == LicenseState.Unknown) ||
                 (this.m_eLicenseState == LicenseState.None))
            {
                LicenseKey frmType = new LicenseKey();
                this.m_eLicenseState = frmType.ReadLicenseState(ref PrefString);

                // As written, the condition holds for every state other than Licensed, so Expired,
                // Trial, None and Unknown all reach the dialog.
                if (this.m_eLicenseState == LicenseState.Expired
                    || this.m_eLicenseState == LicenseState.Trial
                    || this.m_eLicenseState != LicenseState.Licensed)
                {
                    // A trial runs in file-only mode: the radio type and controller unit are
                    // switched, and the title gains the trial suffix.
                    if (this.m_eLicenseState == LicenseState.Trial)
                    {
                        // Change radio type when RDT is brought up in file mode
                        this.m_eRadioType = DistanceUnit.FileOnly;
                        this.m_Controller.SetDistanceUnit(this.m_eRadioType);
                        // Set title of form.
                        this.Text = System.Windows.Forms.Application.ProductName + StringTable.ReadString(30424);
                    }
                    // Shows the license state and stored key; OK means the user wants to activate
                    // now.
                    AboutForm2 ConnectionOptions = new AboutForm2(this.m_eLicenseState);
                    ConnectionOptions.LicenseKey = PrefString;

                    if (ConnectionOptions.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        bChanged = true;
                    }

                    ConnectionOptions.Close();
                    // ShowActivationDialog applies the license state and configures the controls
                    // itself, so the block below is skipped in that case to avoid doing it twice.
                    if (bChanged)
                    {
                        this.ShowActivationDialog(PrefString);
                    }
                }
            }

            if (!bChanged)
            {
                // ApplyLicenseState enables or disables all buttons for the license, and
                // ConfigureControls then disables the ones the model does not allow; in the
                // reverse order the per-model disabling would be undone.
                this.ApplyLicenseState(this.m_eLicenseState, PrefString);
                this.ConfigureControls((FileKind)this.m_Controller.m_settings.RadioModel);
            }
        }

        private void OnToolButtonClick(object sender, System.EventArgs e)
        {
            // Every button wired to this handler is given a ToolButton Tag in the constructor, and
            // the cast depends on it.
            switch ((MainForm.ToolButton)((System.Windows.Forms.Button)sender).Tag)
            {
                case MainForm.ToolButton.GpsLog:
                    this.OpenGpsLogClick();
                    return;

                case MainForm.ToolButton.VoiceLog:
                    this.OpenExistingVoiceLogClick();
                    return;

                case MainForm.ToolButton.Utility:
                    {
                        // The utility window is created for each click and shown modally, so this
                        // handler blocks until it closes.
                        MainForm5 utilityForm = new MainForm5();
                        utilityForm.ShowDialog();
                        utilityForm.Close();
                    }
                    return;

                case MainForm.ToolButton.RadioTest:
                    // USB mode 2, or RadioModel 2 (the value SelectAdvanced writes), tests by
                    // probing for the model; every other setup writes a fixed value to the radio
                    // instead. Both failures show the same error.
                    if (this.m_Controller.m_settings.RadioSerialConfiguration.UseUSBMode == 2 || this.m_Controller.m_settings.RadioModel == 2)
                    {
                        if (!this.m_Controller.ProbeRadio((FileKind)this.m_Controller.m_settings.RadioModel))
                        {
                            this.ShowMessageBox(StringTable.ReadString(30449), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        }
                    }
                    else if (!this.m_Controller.WriteRadioValue(119, 12338))
                    {
                        this.ShowMessageBox(StringTable.ReadString(30449), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                    return;

                case MainForm.ToolButton.EventLog:
                    // A window whose name matches but is hidden counts as not open, so it is shown
                    // again; a visible one is restored instead.
                    if (!this.IsFormNameOpen(StringTable.ReadString(29736)))
                    {
                        this.m_EventLogForm.Show();
                    }
                    else
                    {
                        this.m_EventLogForm.RestoreWindowBounds();
                    }
                    // Stopping before starting restarts monitoring cleanly, even if it was already
                    // running.
                    this.m_EventLogForm.StopMonitoring();
                    this.m_EventLogForm.StartMonitoring();
                    // Shows the log under the same string table tab key that the voice log and GPS
                    // log windows use.
                    this.m_EventLogForm.ShowLog(StringTable.ReadString(1301));
                    this.m_EventLogForm.Focus();
                    return;

                case MainForm.ToolButton.Secondary:
                    if (!this.IsFormNameOpen(StringTable.ReadString(30544)))
                    {
                        this.m_SecondaryForm.Show();
                    }
                    this.m_SecondaryForm.Focus();
                    return;

                case MainForm.ToolButton.BatteryLog:
                    // These monitor windows are checked through Visible instead of the name
                    // lookup, and each is returned to Normal state in case it was minimized.
                    if (!this.m_BatteryLogForm.Visible)
                    {
                        this.m_BatteryLogForm.Show();
                    }
                    // Event log monitoring is stopped before the battery window takes focus;
                    // unlike P25 and IDAS, the battery window starts no monitoring of its own
                    // here.
                    this.m_EventLogForm.StopMonitoring();
                    this.m_BatteryLogForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    this.m_BatteryLogForm.Focus();
                    return;

                case MainForm.ToolButton.P25Monitor:
                    if (!this.m_P25Form.Visible)
                    {
                        this.m_P25Form.Show();
                    }
                    this.m_EventLogForm.StopMonitoring();
                    // P25 and IDAS monitoring start only after the event log monitoring has been
                    // stopped.
                    this.m_P25Form.StartMonitoring();
                    this.m_P25Form.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    this.m_P25Form.Focus();
                    return;

                case MainForm.ToolButton.IdasMonitor:
                    if (!this.m_IdasForm.Visible)
                    {
                        this.m_IdasForm.Show();
                    }
                    this.m_EventLogForm.StopMonitoring();
                    this.m_IdasForm.StartMonitoring();
                    this.m_IdasForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    this.m_IdasForm.Focus();
                    return;
            }
        }

        private void OnMenuItemClick(object sender, System.EventArgs e)
        {
            // The Tag set in the constructor selects the command; items not wired here, such as
            // the disconnect entry, use their own handlers.
            switch ((MainForm.MenuCommand)((System.Windows.Forms.ToolStripMenuItem)sender).Tag)
            {
                case MainForm.MenuCommand.Exit:
                    this.Close();
                    return;

                case MainForm.MenuCommand.Settings:
                    {
                        // The dialog is filled from the current settings, and nothing is written
                        // back unless it returns OK.
                        AliasEditorForm settingsForm = new AliasEditorForm();
                        settingsForm.RadioType = this.m_eRadioType;
                        settingsForm.LteConfiguration = this.m_Controller.m_settings.LTEConfiguration;
                        settingsForm.SatConfiguration = this.m_Controller.m_settings.SATConfiguration;
                        settingsForm.P25Configuration = this.m_Controller.m_settings.P25Configuration;
                        settingsForm.IdasConfig = this.m_Controller.m_settings.IDASConfiguration;
                        settingsForm.UseLocalTime = this.m_Controller.m_settings.GPSLogConfiguration.UseLocalTime;
                        settingsForm.UseRadioIdInFileName = this.m_Controller.m_settings.GPSLogConfiguration.UseRadioIdInFileName;
                        settingsForm.AutoDetectRadioDirectory = this.m_Controller.m_settings.AutoDetectRadioDirectory;
                        settingsForm.KmlFileLocation = this.m_Controller.m_settings.GPSLogConfiguration.KmlFileLocation;
                        settingsForm.KmzFileLocation = this.m_Controller.m_settings.GPSVoiceLogConfiguration.KmzFileLocation;
                        settingsForm.UseKmlPresetLocation = this.m_Controller.m_settings.GPSLogConfiguration.UsePresetLocation;
                        settingsForm.UseKmzPresetLocation = this.m_Controller.m_settings.GPSVoiceLogConfiguration.UsePresetLocation;
                        settingsForm.DisplayRxVolumeAsPercentage = this.m_Controller.m_settings.GPSVoiceLogConfiguration.DisplayRxVolumeAsPercentage;
                        settingsForm.DisplayAsImperialMeasurements = this.m_Controller.m_settings.GPSVoiceLogConfiguration.DisplayAsImperialMeasurements;
                        settingsForm.LteBaudRate = this.m_Controller.m_settings.RadioSerialConfiguration.baudRate;
                        settingsForm.SelectedComPort = this.m_Controller.m_settings.RadioSerialConfiguration.comPort;
                        settingsForm.ModeSelection = this.m_Controller.m_settings.RadioSerialConfiguration.UseUSBMode;

                        if (settingsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // Plain flags are copied back first; serial settings, preset folders
                            // and configuration sections follow with their own rules.
                            this.m_Controller.m_settings.GPSLogConfiguration.UseLocalTime = settingsForm.UseLocalTime;
                            this.m_Controller.m_settings.GPSLogConfiguration.UseRadioIdInFileName = settingsForm.UseRadioIdInFileName;
                            this.m_Controller.m_settings.AutoDetectRadioDirectory = settingsForm.AutoDetectRadioDirectory;
                            this.m_Controller.m_settings.GPSVoiceLogConfiguration.DisplayRxVolumeAsPercentage = settingsForm.DisplayRxVolumeAsPercentage;
                            this.m_Controller.m_settings.GPSVoiceLogConfiguration.DisplayAsImperialMeasurements = settingsForm.DisplayAsImperialMeasurements;

                            // The new serial settings are stored and sent to the controller only
                            // when the baud rate or COM port actually changed.
                            if (settingsForm.LteBaudRate != this.m_Controller.m_settings.RadioSerialConfiguration.baudRate
                                || settingsForm.SelectedComPort != this.m_Controller.m_settings.RadioSerialConfiguration.comPort)
                            {
                                this.m_Controller.m_settings.RadioSerialConfiguration.baudRate = settingsForm.LteBaudRate;
                                this.m_Controller.m_settings.RadioSerialConfiguration.comPort = settingsForm.SelectedComPort;
                                this.m_Controller.WriteRadioSetting(settingsForm.SelectedComPort, settingsForm.LteBaudRate);
                            }

                            this.m_Controller.m_settings.SATConfiguration = new RadioDiscoveryTool.SATConfigurationItems(settingsForm.SatConfiguration);

                            this.m_Controller.m_settings.GPSLogConfiguration.UsePresetLocation = settingsForm.UseKmlPresetLocation;
                            // The preset flag is always stored, but the folder only when the
                            // preset is on, so switching the preset off keeps the earlier folder
                            // in settings.
                            if (settingsForm.UseKmlPresetLocation)
                            {
                                this.m_Controller.m_settings.GPSLogConfiguration.KmlFileLocation = settingsForm.KmlFileLocation;
                            }

                            this.m_Controller.m_settings.GPSVoiceLogConfiguration.UsePresetLocation = settingsForm.UseKmzPresetLocation;
                            if (settingsForm.UseKmzPresetLocation)
                            {
                                this.m_Controller.m_settings.GPSVoiceLogConfiguration.KmzFileLocation = settingsForm.KmzFileLocation;
                            }

                            // USB mode is stored in settings without being sent to the controller;
                            // the RadioTest button reads it on its next press.
                            this.m_Controller.m_settings.RadioSerialConfiguration.UseUSBMode = settingsForm.ModeSelection;

                            // Keep copies of the edited configurations
                            this.m_Controller.m_settings.LTEConfiguration.CopyLteSettingsFrom(settingsForm.LteConfiguration);
                            // LTE settings are copied into the existing object, while SAT, P25 and
                            // IDAS are replaced by new objects built from the dialog's values.
                            this.m_Controller.m_settings.SATConfiguration = new RadioDiscoveryTool.SATConfigurationItems(settingsForm.SatConfiguration);
                            this.m_Controller.m_settings.P25Configuration = new RadioDiscoveryTool.P25ConfigurationItems(settingsForm.P25Configuration);
                            this.m_Controller.m_settings.IDASConfiguration = new RadioDiscoveryTool.IDASConfigurationItems(settingsForm.IdasConfig);

                            // Everything is persisted only after all fields are updated, so the
                            // saved file reflects the complete edit.
                            SettingsStore saveSettings = new SettingsStore();
                            saveSettings.SaveSettings(this.m_Controller.m_settings);

                            // Open child windows are updated from the new values so they match
                            // without a restart.
                            this.m_frmVoiceLog.VolumeAsPercentage = this.m_Controller.m_settings.GPSVoiceLogConfiguration.DisplayRxVolumeAsPercentage;
                            this.m_frmVoiceLog.UseMetricMeasurements = !this.m_Controller.m_settings.GPSVoiceLogConfiguration.DisplayAsImperialMeasurements;
                            this.m_frmVoiceLog.InitialDirectory = this.m_Controller.m_settings.GPSVoiceLogConfiguration.KmzFileLocation;
                            this.m_EventLogForm.SetLteConfiguration(settingsForm.LteConfiguration, false);
                            this.m_BatteryLogForm.SetSatConfiguration(settingsForm.SatConfiguration);
                            this.m_P25Form.SetConfiguration(settingsForm.P25Configuration);
                            this.m_IdasForm.ApplyConfiguration(settingsForm.IdasConfig);
                        }
                        // The dialog is disposed on both the OK and the cancel path because a new
                        // one is built on each use.
                        settingsForm.Close();
                        settingsForm.Dispose();
                    }
                    return;

                case MainForm.MenuCommand.RtLog:
                    // The log viewer is shown with this form as owner the first time; later, while
                    // it is visible, it is restored instead.
                    if (!this.IsFormNameOpen(StringTable.ReadString(12187)))
                    {
                        this.m_LogViewerForm.Show(this);
                    }
                    else
                    {
                        this.m_LogViewerForm.RestoreWindowBounds();
                    }
                    this.m_LogViewerForm.RenderLog();
                    // Capturing is switched on each time the window is brought up, after the
                    // existing log is rendered.
                    this.m_LogViewerForm.IsCapturing = true;
                    this.m_LogViewerForm.Focus();
                    return;

                case MainForm.MenuCommand.VoiceLog:
                    // Failures while showing the voice log window are written to the daily log
                    // only; the user sees no message box.
                    try
                    {
                        if (!this.IsFormNameOpen(StringTable.ReadString(30561)))
                        {
                            this.m_frmVoiceLog.Show();
                        }
                        else
                        {
                            this.m_frmVoiceLog.RestoreWindowBounds();
                        }
                        this.m_frmVoiceLog.SelectTab(StringTable.ReadString(1301));
                        this.m_frmVoiceLog.RefreshTab(StringTable.ReadString(1301));
                        this.m_frmVoiceLog.Focus();
                    }
                    catch (System.Exception ex)
                    {
                        DailyFileLog.WriteLog(string.Format(StringTable.ReadString(30584), ex.Message), Mode.Enabled);
                    }
                    return;

                case MainForm.MenuCommand.GpsLog:
                    try
                    {
                        // Same pattern for the GPS log window, with its own window name and log
                        // message.
                        if (!this.IsFormNameOpen(StringTable.ReadString(1337)))
                        {
                            this.m_GpsLogForm.Show();
                        }
                        else
                        {
                            this.m_GpsLogForm.RestoreWindowBounds();
                        }
                        this.m_GpsLogForm.SelectTab(StringTable.ReadString(1301));
                        this.m_GpsLogForm.RefreshTab(StringTable.ReadString(1301));
                        this.m_GpsLogForm.Focus();
                    }
                    catch (System.Exception ex)
                    {
                        DailyFileLog.WriteLog(string.Format(StringTable.ReadString(30679), ex.Message), Mode.Enabled);
                    }
                    return;

                case MainForm.MenuCommand.Help:
                    try
                    {
                        // The help file path is the executable's folder with a string table suffix
                        // appended by plain concatenation, not joined with Path.Combine.
                        WindowHelpers.OpenAndFocus(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + StringTable.ReadString(30774));
                    }
                    catch (System.Exception ex)
                    {
                        DailyFileLog.WriteLog(string.Format(StringTable.ReadString(30829), ex.Message), Mode.Enabled);
                    }
                    return;

                case MainForm.MenuCommand.About:
                    {
                        AboutForm aboutForm = new AboutForm();
                        aboutForm.ShowDialog(this);
                        aboutForm.Close();
                        aboutForm.Dispose();
                    }
                    return;

                case MainForm.MenuCommand.Activate:
                    // Starts activation with no key; ShowActivationDialog can fill the key from
                    // the stored license.
                    this.ShowActivationDialog(string.Empty);
                    return;

                case MainForm.MenuCommand.Support:
                    {
                        SupportForm supportForm = new SupportForm();
                        supportForm.ShowDialog(this);
                        supportForm.Close();
                        supportForm.Dispose();
                    }
                    return;

                case MainForm.MenuCommand.SelectBasic:
                    // The model commands write 0 to 4 into the in-memory settings and reconfigure
                    // the controls; they do not call SettingsStore themselves.
                    this.m_Controller.m_settings.RadioModel = 0;
                    this.ConfigureControls((FileKind)this.m_Controller.m_settings.RadioModel);
                    return;

                case MainForm.MenuCommand.SelectStandard:
                    this.m_Controller.m_settings.RadioModel = 1;
                    this.ConfigureControls((FileKind)this.m_Controller.m_settings.RadioModel);
                    return;

                case MainForm.MenuCommand.SelectAdvanced:
                    this.m_Controller.m_settings.RadioModel = 2;
                    this.ConfigureControls((FileKind)this.m_Controller.m_settings.RadioModel);
                    return;

                case MainForm.MenuCommand.SelectPremium:
                    this.m_Controller.m_settings.RadioModel = 3;
                    this.ConfigureControls((FileKind)this.m_Controller.m_settings.RadioModel);
                    return;

                case MainForm.MenuCommand.SelectExtended:
                    this.m_Controller.m_settings.RadioModel = 4;
                    this.ConfigureControls((FileKind)this.m_Controller.m_settings.RadioModel);
                    return;
            }
        }

        /// <summary>
        /// Clock event, also cycles through the queued status messages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStatusBarClock_Tick(object sender, System.EventArgs e)
        {
            // Refreshes the clock on every tick, whatever the state of the message queue.
            this.toolStripStatusClockLabel.Text = System.DateTime.Now.ToString(StringTable.ReadString(30944));
            // Countdown 0 means no message is showing. A message is shown with Countdown 5; the
            // next five ticks count 4, 3, 2, 1, 0 and the label is cleared at 0, so each message
            // is visible about five seconds, with a one-second blank before the next.
            if (this.m_StatusMessages.Countdown == 0)
            {
                // If we have anything in the list, show the first one.
                if (this.m_StatusMessages.Items.Count() != 0)
                {
                    ColoredItem message = this.m_StatusMessages.Items.First();
                    this.lblStatusMessage.Text = message.Text;
                    this.lblStatusMessage.ForeColor = message.Color;
                    this.m_StatusMessages.Countdown = 5;
                    // The message is removed as soon as it is shown, so it is never shown twice.
                    this.m_StatusMessages.Items.Remove(message);
                }
            }
            else
            {
                this.m_StatusMessages.Countdown--;
                if (this.m_StatusMessages.Countdown == 0)
                {
                    // Clears only the text; the next tick takes the next queued message.
                    this.lblStatusMessage.Text = "";
                }
            }
        }
        #endregion

        #region GPSLogMenuOptions

        /// <summary>
        /// Checks if a visible form with the given name is open
        /// </summary>
        /// <param name="formName"></param>
        /// <returns></returns>
        private bool IsFormNameOpen(string formName)
        {
            // Reports whether a form with this Name is open and visible; when no open form has
            // that Name it returns false.
            bool bOpen = false;
            // The first form in Application.OpenForms whose Name matches decides the result; a
            // matching form that is hidden gives false.
            foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (form.Name == formName)
                {
                    bOpen = form.Visible;
                    break;
                }
            }
            return bOpen;
        }

        /// <summary>
        /// Pick the directory where the radio files are found
        /// </summary>
        private void SelectLastRadioDirectory()
        {
            // Lets the user pick the radio folder, starting from the last one used; a blank or
            // cancelled choice leaves LastRadioDirectoryUsed unchanged.
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (!String.IsNullOrWhiteSpace(this.m_Controller.m_settings.LastRadioDirectoryUsed))
                {
                    dialog.SelectedPath = this.m_Controller.m_settings.LastRadioDirectoryUsed;
                }
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!String.IsNullOrWhiteSpace(dialog.SelectedPath))
                    {
                        this.m_Controller.m_settings.LastRadioDirectoryUsed = dialog.SelectedPath;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It sorts the chosen files by kind, parses the allowed
        /// ones, and returns the call list and radio ID for the completion handler.
        /// </summary>
        private void BackgroundVoiceKmzWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            // The argument is the two-element array built in OpenExistingVoiceLogClick: file names
            // first, export folder second.
            object[] args = e.Argument as object[];
            string[] fileNames = (string[])args[0];
            string exportFolder = (string)args[1];
            // The controller labels each file with a FileKind, and the loop below files each one
            // into a group by that label.
            Dictionary<string, FileKind> fileKinds = this.m_Controller.GetFileKinds(fileNames);
            List<string> primaryFiles = new List<string>();
            List<string> advancedFiles = new List<string>();
            List<string> premiumFiles = new List<string>();
            List<string> otherFiles = new List<string>();

            foreach (KeyValuePair<string, FileKind> row in fileKinds)
            {
                // Basic and Standard files form the primary group; Advanced and Premium get their
                // own groups, and every other kind goes to otherFiles.
                if (row.Value == FileKind.Standard || row.Value == FileKind.Basic)
                {
                    primaryFiles.Add(row.Key);
                }
                else if (row.Value == FileKind.Advanced)
                {
                    advancedFiles.Add(row.Key);
                }
                else if (row.Value == FileKind.Premium)
                {
                    premiumFiles.Add(row.Key);
                }
                else
                {
                    otherFiles.Add(row.Key);
                }
            }

            // In file mode every kind of log file is converted
            string[] filesToConvert = null;
            // In FileOnly mode all groups are converted in the order primary, advanced, premium,
            // other. For Basic, Advanced and Extended files, FileOnly converts all three in that
            // order, while any other mode converts only the Basic one.
            if (this.m_eRadioType == DistanceUnit.FileOnly)
            {
                primaryFiles.AddRange(advancedFiles);
                primaryFiles.AddRange(premiumFiles);
                primaryFiles.AddRange(otherFiles);
                filesToConvert = primaryFiles.ToArray();
            }
            else
            {
                filesToConvert = primaryFiles.ToArray();
            }

            List<VoiceCallLogInfo> rawVoiceCallLogs = null;
            string sRadioID = string.Empty;
            if (filesToConvert != null)
            {
                // The parse runs to completion before the cancellation flag is looked at, so a
                // cancel request does not interrupt it.
                this.m_Controller.ParseVoiceCallLogs(filesToConvert, exportFolder, out rawVoiceCallLogs, out sRadioID);
            }
            // Marking the run cancelled makes the completion handler skip the results entirely.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
            // The result layout is [call list, radio ID], and the completion handler reads it by
            // those positions.
            e.Result = new object[] { rawVoiceCallLogs, sRadioID };
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends. It closes the progress dialog if shown, then
        /// reports an error, ignores a cancelled run, or loads the parsed calls into the voice log
        /// window.
        /// </summary>
        private void BackgroundVoiceKmzWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Close the progress bar
            if (this.IsFormNameOpen(StringTable.ReadString(30985)))
            {
                // Progress is switched off and the message replaced before closing, so nothing
                // stale shows if the form is displayed again.
                this.m_KMZProgressIndicator.ShowProgress = false;
                this.m_KMZProgressIndicator.Message = StringTable.ReadString(2918);
                this.m_KMZProgressIndicator.Close();
            }

            // An exception thrown in DoWork shows up here as e.Error; it is logged and shown.
            if (e.Error != null)
            {
                // The daily log gets the full exception text including the stack trace; the
                // message box shows only its Message.
                DailyFileLog.WriteLog(e.Error.ToString(), Mode.Error);
                this.ShowMessageBox(e.Error.Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            else
            {
                // Result may be read only when the run was neither cancelled nor failed, because
                // BackgroundWorker throws when Result is read in those cases.
                if (!e.Cancelled)
                {
                    object[] results = (object[])e.Result;
                    List<VoiceCallLogInfo> rawVoiceCallLogs = (List<VoiceCallLogInfo>)results[0];
                    string SelectedRadioID = (string)results[1];
                    // A null list means nothing was parsed and leads to the warning below; an
                    // empty but non-null list still clears the grid and shows an empty window.
                    if (rawVoiceCallLogs != null)
                    {
                        DailyFileLog.WriteLog(string.Format(StringTable.ReadString(31008), rawVoiceCallLogs.Count()), Mode.Off);
                        // The tab is cleared before filling, so a new run replaces the previous
                        // calls instead of adding to them.
                        this.m_frmVoiceLog.ClearCalls(StringTable.ReadString(1301));
                        this.m_frmVoiceLog.PopulateVoiceLogGridFromList(StringTable.ReadString(1301), rawVoiceCallLogs, SelectedRadioID);

                        // If the Call Log is not open, open it
                        if (!this.IsFormNameOpen(StringTable.ReadString(30561)))
                        {
                            this.m_frmVoiceLog.Show();
                        }
                        this.m_frmVoiceLog.SelectTab(StringTable.ReadString(1301));
                        this.m_frmVoiceLog.RefreshTab(StringTable.ReadString(1301));
                        this.m_frmVoiceLog.Focus();
                        return;
                    }

                    // Reached only when the parse returned no list; the user is warned and the
                    // event is logged.
                    this.ShowMessageBox(StringTable.ReadString(31093), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(31679)), Mode.Off);
                }
            }
        }

        /// <summary>
        /// Asks a running worker to stop; because DoWork checks only after parsing, the run ends as
        /// cancelled and its results are discarded.
        /// </summary>
        private void CancelVoiceKmzWorker()
        {
            if (this.m_BackgroundVoiceKmzWorker.IsBusy)
            {
                this.m_BackgroundVoiceKmzWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Pick GPS log files and import them into the GPS log window
        /// </summary>
        /// <returns></returns>
        private bool OpenGpsLogClick()
        {
            bool bRtn = false;
            string[] fileNames;
            string exportFolder;
            bool bFoundRadio = false;
            // The default initial folder is the last radio folder combined with the GPS subfolder
            // suffix; auto-detection can replace it.
            string toKmlInitialDirectory = System.IO.Path.Combine(this.m_Controller.m_settings.LastRadioDirectoryUsed, StringTable.ReadString(31760));

            // With auto-detection on, removable drives are searched for a top-level folder that
            // has a subfolder whose path contains the GPS marker string.
            if (this.m_Controller.m_settings.AutoDetectRadioDirectory)
            {
                // Look for the radio on the removable drives
                foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives())
                {
                    if (drive.DriveType == System.IO.DriveType.Removable)
                    {
                        // Enumeration errors on a drive, such as a drive that is not ready or a
                        // denied folder, are ignored, and the search moves on to the next drive.
                        try
                        {
                            foreach (string directory in System.IO.Directory.GetDirectories(drive.Name))
                            {
                                foreach (string subDirectory in System.IO.Directory.GetDirectories(directory))
                                {
                                    // Only the candidate path is upper-cased before the Contains
                                    // test, so the marker string has to be in upper case itself to
                                    // match.
                                    if (subDirectory.ToUpper().Contains(StringTable.ReadString(554)))
                                    {
                                        bFoundRadio = true;
                                        break;
                                    }
                                }
                                if (bFoundRadio)
                                {
                                    // The matching folder becomes both the dialog's start folder
                                    // (by plain concatenation with the suffix) and the new
                                    // LastRadioDirectoryUsed.
                                    toKmlInitialDirectory = directory + StringTable.ReadString(31760);
                                    this.m_Controller.m_settings.LastRadioDirectoryUsed = directory;
                                    break;
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    // Leaves the drive loop as soon as an inner match sets the flag, so the first
                    // matching drive wins.
                    if (bFoundRadio)
                    {
                        break;
                    }
                }
            }
            else
            {
                // Without auto-detection no search is made, and the earlier folder is treated as
                // found.
                bFoundRadio = true;
            }

            if (!bFoundRadio)
            {
                // The error is shown but the method goes on, so the user can still pick files from
                // the default folder.
                this.ShowMessageBox(StringTable.ReadString(31785), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }

            using System.Windows.Forms.OpenFileDialog myFileDlg = new System.Windows.Forms.OpenFileDialog();
            // Several files can be chosen at once; the controller imports them together in one
            // call.
            myFileDlg.Multiselect = true;
            myFileDlg.Title = StringTable.ReadString(31840);
            myFileDlg.Filter = StringTable.ReadString(31909);
            // A blank initial folder is left unset, so the dialog chooses its own starting folder.
            if (!String.IsNullOrWhiteSpace(toKmlInitialDirectory))
            {
                myFileDlg.InitialDirectory = toKmlInitialDirectory;
            }

            if (myFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                bool bUserSelected = false;
                fileNames = myFileDlg.FileNames;
                // Use the shared kml log directory
                if (this.m_Controller.m_settings.GPSLogConfiguration.UsePresetLocation)
                {
                    // The preset folder is used as configured, without asking the user.
                    exportFolder = this.m_Controller.m_settings.GPSLogConfiguration.KmlFileLocation;
                    bUserSelected = true;
                }
                else
                {
                    // Without a preset, the user chooses an output folder; an empty return from
                    // FileBrowser means cancelled or blank, and the import is skipped.
                    exportFolder = this.FileBrowser(this.m_OldGpsLocation);
                    if (!String.IsNullOrEmpty(exportFolder))
                    {
                        this.m_OldGpsLocation = exportFolder;
                        bUserSelected = true;
                    }
                }

                // If they selected a file path proceed to convert
                if (bUserSelected)
                {
                    string SelectedRadioID = string.Empty;
                    List<BatterySample> samples;
                    // When radio IDs go into file names, the user is asked for one before
                    // importing.
                    if (this.m_Controller.m_settings.GPSLogConfiguration.UseRadioIdInFileName)
                    {
                        using InputForm radioIdForm = new InputForm();
                        // The dialog is prefilled with the controller's current radioId when one
                        // is known.
                        if (!String.IsNullOrEmpty(this.m_Controller.radioId))
                        {
                            radioIdForm.Input = this.m_Controller.radioId;
                        }

                        // On cancel SelectedRadioID stays empty, but the import still runs.
                        if (radioIdForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            SelectedRadioID = radioIdForm.Input;
                        }
                        radioIdForm.Close();
                    }
                    // Runs on the UI thread, unlike the voice log path, so the window is
                    // unresponsive until the import returns.
                    this.m_Controller.ImportGpsLogs(fileNames, exportFolder, SelectedRadioID, out samples);
                    // A null sample list leaves the GPS window untouched; otherwise its tab is
                    // cleared and refilled, so earlier samples are replaced.
                    if (samples != null)
                    {
                        this.m_GpsLogForm.ClearSamples(StringTable.ReadString(1301));
                        this.m_GpsLogForm.AppendSamples(StringTable.ReadString(1301), samples);
                        if (!this.IsFormNameOpen(StringTable.ReadString(1337)))
                        {
                            this.m_GpsLogForm.Show();
                        }
                        this.m_GpsLogForm.SelectTab(StringTable.ReadString(1301));
                        this.m_GpsLogForm.RefreshTab(StringTable.ReadString(1301));
                        this.m_GpsLogForm.Focus();
                    }
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Pick voice and call log files and convert them in the background
        /// </summary>
        /// <returns></returns>
        private bool OpenExistingVoiceLogClick()
        {
            bool bRtn = false;
            string[] fileNames;
            string exportFolder;
            bool bFoundRadio = false;
            // Same flow as OpenGpsLogClick, but with the voice log subfolder suffix, marker,
            // dialog texts and KMZ settings.
            string toKmzInitialDirectory = System.IO.Path.Combine(this.m_Controller.m_settings.LastRadioDirectoryUsed, StringTable.ReadString(31962));

            if (this.m_Controller.m_settings.AutoDetectRadioDirectory)
            {
                // Look for the radio on the removable drives
                foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives())
                {
                    if (drive.DriveType == System.IO.DriveType.Removable)
                    {
                        try
                        {
                            foreach (string directory in System.IO.Directory.GetDirectories(drive.Name))
                            {
                                foreach (string subDirectory in System.IO.Directory.GetDirectories(directory))
                                {
                                    // The voice log marker must likewise be upper case to match
                                    // the upper-cased path.
                                    if (subDirectory.ToUpper().Contains(StringTable.ReadString(32001)))
                                    {
                                        bFoundRadio = true;
                                        break;
                                    }
                                }
                                if (bFoundRadio)
                                {
                                    toKmzInitialDirectory = directory + StringTable.ReadString(31962);
                                    this.m_Controller.m_settings.LastRadioDirectoryUsed = directory;
                                    break;
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    if (bFoundRadio)
                    {
                        break;
                    }
                }
            }
            else
            {
                bFoundRadio = true;
            }

            if (!bFoundRadio)
            {
                this.ShowMessageBox(StringTable.ReadString(31785), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }

            using System.Windows.Forms.OpenFileDialog myFileDlg = new System.Windows.Forms.OpenFileDialog();
            myFileDlg.Multiselect = true;
            myFileDlg.Title = StringTable.ReadString(32012);
            myFileDlg.Filter = StringTable.ReadString(32085);
            if (!String.IsNullOrWhiteSpace(toKmzInitialDirectory))
            {
                myFileDlg.InitialDirectory = toKmzInitialDirectory;
            }

            if (myFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fileNames = myFileDlg.FileNames;
                bool bUserSelected = false;

                // Use the shared kmz log directory
                if (this.m_Controller.m_settings.GPSVoiceLogConfiguration.UsePresetLocation)
                {
                    // The preset KMZ folder is used directly; otherwise FileBrowser is asked and
                    // the choice remembered in m_OldVoiceLocation.
                    exportFolder = this.m_Controller.m_settings.GPSVoiceLogConfiguration.KmzFileLocation;
                    bUserSelected = true;
                }
                else
                {
                    exportFolder = this.FileBrowser(this.m_OldVoiceLocation);
                    if (!String.IsNullOrEmpty(exportFolder))
                    {
                        this.m_OldVoiceLocation = exportFolder;
                        bUserSelected = true;
                    }
                }

                if (bUserSelected)
                {
                    // The file count is logged before any conversion begins.
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(32142), fileNames.Count()), Mode.Off);
                    // Runs of 15 files or fewer get no modal progress dialog, so the button can be
                    // pressed again while an earlier run is still converting; that run must end
                    // first, as RunWorkerAsync throws on a busy worker.
                    if (fileNames != null && this.m_BackgroundVoiceKmzWorker.IsBusy)
                    {
                        // The new selection is dropped rather than queued; the user has to choose
                        // the files again once the earlier run finishes.
                        this.ShowMessageBox("The voice logs chosen before are still being converted. Try again when they are done.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                    else if (fileNames != null)
                    {
                        // The element order must match how BackgroundVoiceKmzWorker_DoWork unpacks
                        // the argument: file names, then export folder.
                        object[] StartupArg = new object[] { fileNames, exportFolder };
                        // Conversion task will now run in a background thread
                        this.m_BackgroundVoiceKmzWorker.RunWorkerAsync(StartupArg);
                        // The worker is started before the progress dialog because ShowDialog
                        // blocks this thread until the form is closed. The completed handler
                        // closes the dialog.
                        if (fileNames.Count() > 15)
                        {
                            // With 20 files, the worker starts first, the progress message is
                            // formatted with 20, and ShowDialog holds this thread until the
                            // completion handler closes it; with 10 files no dialog appears and
                            // the handler finds nothing to close.
                            string Msg = string.Format(StringTable.ReadString(32221), fileNames.Count());
                            this.m_KMZProgressIndicator.Message = Msg;
                            this.m_KMZProgressIndicator.ShowDialog(this);
                        }
                    }
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Lets the user pick an output folder
        /// </summary>
        /// <param name="initialPath">Folder selected when the dialog opens</param>
        /// <returns>The selected folder or an empty string</returns>
        private string FileBrowser(string initialPath)
        {
            // Returns the trimmed chosen folder, or an empty string when the user cancels or the
            // choice is blank; callers treat the empty string as "do not proceed".
            string selectedPath = string.Empty;
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (!String.IsNullOrWhiteSpace(initialPath))
                {
                    dialog.SelectedPath = initialPath;
                }
                dialog.Description = StringTable.ReadString(3811);
                // Success needs both OK and a non-blank path.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !String.IsNullOrWhiteSpace(dialog.SelectedPath))
                {
                    selectedPath = dialog.SelectedPath.Trim();
                }
                else if (String.IsNullOrWhiteSpace(dialog.SelectedPath))
                {
                    // The error appears only when the dialog's path is blank. Starting from
                    // "C:\Logs" and cancelling keeps that path, so the method returns "" silently;
                    // starting with no path and cancelling shows the error and returns "".
                    this.ShowMessageBox(StringTable.ReadString(32302), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            return selectedPath;
        }
        #endregion

        #region Misc Methods
        /// <summary>
        /// Sets the form title for the radio type
        /// </summary>
        /// <param name="radioType"></param>
        private void SetFormTitle(DistanceUnit radioType)
        {
            // FileOnly and Limited each add their own suffix to the product name, and any other
            // type shows the bare name.
            if (radioType == DistanceUnit.FileOnly)
            {
                this.Text = System.Windows.Forms.Application.ProductName + StringTable.ReadString(32401);
                return;
            }
            if (radioType == DistanceUnit.Limited)
            {
                this.Text = System.Windows.Forms.Application.ProductName + StringTable.ReadString(32410);
                return;
            }
            this.Text = System.Windows.Forms.Application.ProductName;
        }

        /// <summary>
        /// Shows the activation dialog and applies the resulting license state
        /// </summary>
        /// <param name="licenseKey"></param>
        private void ShowActivationDialog(string licenseKey)
        {
            // A local copy of the key lets ReadLicenseState rewrite it through ref without
            // changing the argument.
            string key = licenseKey;
            // The dialog starts from the current state and radio type, and the form reads back
            // GetState and GetKeyKind afterwards.
            ActivationForm activationForm = new ActivationForm(this.m_eLicenseState, this.m_eRadioType);
            activationForm.ShowDialog(this);
            // The full update runs if the dialog changed the state, or if the previous state was
            // Trial or Expired even with no change; otherwise only a change of key kind is applied
            // below.
            if (this.m_eLicenseState != activationForm.GetState()
                || this.m_eLicenseState == LicenseState.Trial
                || this.m_eLicenseState == LicenseState.Expired)
            {
                this.m_eRadioType = activationForm.GetKeyKind();
                this.SetFormTitle(this.m_eRadioType);
                this.m_Controller.SetDistanceUnit(this.m_eRadioType);
                this.m_eLicenseState = activationForm.GetState();
                // A result of Unknown, None or Trial re-reads the stored license, which can
                // overwrite the dialog's state and fill key, then forces file-only mode with the
                // trial title.
                if (this.m_eLicenseState == LicenseState.Unknown
                    || this.m_eLicenseState == LicenseState.None
                    || this.m_eLicenseState == LicenseState.Trial)
                {
                    LicenseKey frmType = new LicenseKey();
                    this.m_eLicenseState = frmType.ReadLicenseState(ref key);
                    this.m_eRadioType = DistanceUnit.FileOnly;
                    this.m_Controller.SetDistanceUnit(this.m_eRadioType);
                    this.Text = System.Windows.Forms.Application.ProductName + StringTable.ReadString(30424);
                }
                else if (this.m_eRadioType == DistanceUnit.Full || this.m_Controller.m_settings.RadioModel >= 5)
                {
                    // Same normalization as OnCommonFormLoad. For example, a Limited key kind with
                    // model 2 sets model 4, while any key kind with model 7 resets it to 0.
                    if (this.m_Controller.m_settings.RadioModel != 0 && this.m_Controller.m_settings.RadioModel != 1)
                    {
                        this.m_Controller.m_settings.RadioModel = 0;
                    }
                }
                else if (this.m_eRadioType == DistanceUnit.Limited)
                {
                    this.m_Controller.m_settings.RadioModel = 4;
                }
            }
            else if (this.m_eRadioType != activationForm.GetKeyKind())
            {
                // Only the key kind changed: the type, title and controller unit are updated and
                // the model is normalized, while the license state stays as it was.
                this.m_eRadioType = activationForm.GetKeyKind();
                this.SetFormTitle(this.m_eRadioType);
                this.m_Controller.SetDistanceUnit(this.m_eRadioType);
                if (this.m_eRadioType == DistanceUnit.Full || this.m_Controller.m_settings.RadioModel >= 5)
                {
                    if (this.m_Controller.m_settings.RadioModel != 0 && this.m_Controller.m_settings.RadioModel != 1)
                    {
                        this.m_Controller.m_settings.RadioModel = 0;
                    }
                }
                else if (this.m_eRadioType == DistanceUnit.Limited)
                {
                    this.m_Controller.m_settings.RadioModel = 4;
                }
            }
            // Broad enabling first and model-specific narrowing second, as in OnCommonFormShown;
            // the key passed on is the one possibly refreshed from the stored license.
            this.ApplyLicenseState(this.m_eLicenseState, key);
            this.ConfigureControls((FileKind)this.m_Controller.m_settings.RadioModel);
            activationForm.Close();
            activationForm.Dispose();
        }

        private void ApplyLicenseState(LicenseState state)
        {
            // Convenience overload that applies a state with no key to display.
            this.ApplyLicenseState(state, string.Empty);
        }

        private void ApplyLicenseState(LicenseState state, string licenseKey)
        {
            // Button and status label state come first; the model menu is then enabled to match
            // the license and radio type.
            this.UpdateLicenseStatus(state, licenseKey);
            this.UpdateModelMenu();
        }

        /// <summary>
        /// Configure the buttons and menus for the selected radio model
        /// </summary>
        /// <param name="model"></param>
        private void ConfigureControls(FileKind model)
        {
            // Without a Trial or Licensed state the controls are left as UpdateLicenseStatus set
            // them.
            if (this.m_eLicenseState != LicenseState.Trial && this.m_eLicenseState != LicenseState.Licensed)
            {
                return;
            }
            // Must come before ShowSelectedModel, because SelectMenuItem appends the model name to
            // the status label and the reset first writes the label's fixed prefix.
            this.ResetModelMenu();
            this.ConfigureButtonsForModel(model);
            this.ShowSelectedModel(model);
        }

        private void UpdateLicenseStatus(LicenseState state, string licenseKey)
        {
            // Only Trial and Licensed enable the settings and log menus and all buttons; every
            // other state disables them.
            bool bEnabled = state == LicenseState.Trial || state == LicenseState.Licensed;
            if (state == LicenseState.None || state == LicenseState.Expired)
            {
                this.licenseStatusLabel.Text = StringTable.ReadString(32421);
                this.licenseStatusLabel.ForeColor = System.Drawing.Color.Red;
            }
            else if (state == LicenseState.Trial)
            {
                // A trial with no key shows a plain trial message; with a key, the key is placed
                // between a prefix and a suffix.
                this.licenseStatusLabel.Text = string.IsNullOrEmpty(licenseKey) ? StringTable.ReadString(32510) : StringTable.ReadString(32442) + licenseKey + StringTable.ReadString(32473);
                this.licenseStatusLabel.ForeColor = System.Drawing.Color.DarkOliveGreen;
            }
            else
            {
                // Licensed and Unknown both clear and hide the label.
                this.licenseStatusLabel.Text = "";
                this.licenseStatusLabel.Visible = false;
            }
            this.settingsMenuItem.Enabled = bEnabled;
            this.voiceLogMenuItem.Enabled = bEnabled;
            this.gpsLogMenuItem.Enabled = bEnabled;
            this.EnableRadioButtons(bEnabled);
            this.EnableMonitorButtons(bEnabled);
        }

        private void UpdateModelMenu()
        {
            // When no usable license is present, all five model items are enabled.
            if (this.m_eLicenseState != LicenseState.Trial && this.m_eLicenseState != LicenseState.Licensed)
            {
                this.EnableModelMenuItems(true);
                return;
            }

            // Limited allows every model except Premium; FileOnly allows all five.
            if (this.m_eRadioType == DistanceUnit.Limited)
            {
                this.basicModelMenuItem.Enabled = true;
                this.standardModelMenuItem.Enabled = true;
                this.advancedModelMenuItem.Enabled = true;
                this.premiumModelMenuItem.Enabled = false;
                this.extendedModelMenuItem.Enabled = true;
                return;
            }
            if (this.m_eRadioType == DistanceUnit.FileOnly)
            {
                this.EnableModelMenuItems(true);
                return;
            }
            // Other radio types, Full included, allow only the first two items, matching the
            // normalization that keeps such a model at 0 or 1.
            this.basicModelMenuItem.Enabled = true;
            this.standardModelMenuItem.Enabled = true;
            this.advancedModelMenuItem.Enabled = false;
            this.premiumModelMenuItem.Enabled = false;
            this.extendedModelMenuItem.Enabled = false;
        }

        private void ResetModelMenu()
        {
            // Re-enables both log menu items and restores the default GPS button caption before
            // the model's own rules are applied.
            this.voiceLogMenuItem.Enabled = true;
            this.gpsLogMenuItem.Enabled = true;
            this.btnGpsLog.Text = StringTable.ReadString(32537);
            this.modelStatusLabel.Text = StringTable.ReadString(32586);
            this.ResetMenuItem(this.basicModelMenuItem, StringTable.ReadString(32601));
            this.ResetMenuItem(this.standardModelMenuItem, StringTable.ReadString(32644));
            this.ResetMenuItem(this.advancedModelMenuItem, StringTable.ReadString(32681));
            this.ResetMenuItem(this.premiumModelMenuItem, StringTable.ReadString(32718));
            this.ResetMenuItem(this.extendedModelMenuItem, StringTable.ReadString(32741));
        }

        private void ConfigureButtonsForModel(FileKind model)
        {
            // Limited counts as file mode as well, and also decides which radio buttons are turned
            // off for Basic, Standard and Advanced.
            bool bLimited = this.m_eRadioType == DistanceUnit.Limited;
            bool bFileMode = this.m_eRadioType == DistanceUnit.FileOnly || bLimited;
            // Everything is enabled first and each model case then disables what it does not
            // support, so a model value matching none of the cases leaves all buttons enabled.
            this.EnableRadioButtons(true);
            this.EnableMonitorButtons(true);
            switch (model)
            {
                // Basic and Standard turn off the event, battery and P25 buttons and keep IDAS
                // only in file mode; Limited also turns off all four radio buttons.
                case FileKind.Basic:
                    this.btnEventLog.Enabled = false;
                    this.btnBatteryLog.Enabled = false;
                    this.btnP25.Enabled = false;
                    this.btnIdas.Enabled = bFileMode;
                    if (bLimited)
                    {
                        this.EnableRadioButtons(false);
                    }
                    break;

                case FileKind.Standard:
                    this.btnEventLog.Enabled = false;
                    this.btnBatteryLog.Enabled = false;
                    this.btnP25.Enabled = false;
                    this.btnIdas.Enabled = bFileMode;
                    this.gpsLogMenuItem.Enabled = false;
                    // Standard, Advanced and Premium relabel the GPS button and turn off the GPS
                    // log menu item.
                    this.btnGpsLog.Text = StringTable.ReadString(32770);
                    if (bLimited)
                    {
                        this.EnableRadioButtons(false);
                    }
                    break;

                case FileKind.Advanced:
                    this.btnEventLog.Enabled = false;
                    this.btnBatteryLog.Enabled = false;
                    this.btnIdas.Enabled = false;
                    this.btnP25.Enabled = bFileMode;
                    // Advanced keeps P25 only in file mode and turns off the test button; under
                    // Limited the GPS, voice and tools buttons are turned off as well.
                    this.btnTestRadio.Enabled = false;
                    this.gpsLogMenuItem.Enabled = false;
                    this.btnGpsLog.Text = StringTable.ReadString(32770);
                    if (bLimited)
                    {
                        this.btnGpsLog.Enabled = false;
                        this.btnVoiceLog.Enabled = false;
                        this.btnTools.Enabled = false;
                    }
                    break;

                case FileKind.Premium:
                    this.btnEventLog.Enabled = false;
                    this.btnBatteryLog.Enabled = false;
                    this.btnP25.Enabled = false;
                    this.btnIdas.Enabled = false;
                    // Premium leaves only the GPS log, voice log and battery... no, only the GPS
                    // log and voice log buttons among these enabled, whatever the radio type.
                    this.btnTools.Enabled = false;
                    this.btnTestRadio.Enabled = false;
                    this.gpsLogMenuItem.Enabled = false;
                    this.btnGpsLog.Text = StringTable.ReadString(32770);
                    break;

                case FileKind.Extended:
                    // Extended turns off all four radio buttons, P25, IDAS and both log menu
                    // items, leaving only the event log and battery buttons.
                    this.EnableRadioButtons(false);
                    this.btnP25.Enabled = false;
                    this.btnIdas.Enabled = false;
                    this.voiceLogMenuItem.Enabled = false;
                    this.gpsLogMenuItem.Enabled = false;
                    break;
            }
        }

        private void ShowSelectedModel(FileKind model)
        {
            // Bolds and checks the menu item for the model and appends its name to the status
            // label; a model matching no case selects nothing.
            switch (model)
            {
                case FileKind.Basic:
                    this.SelectMenuItem(this.basicModelMenuItem, StringTable.ReadString(32601));
                    break;
                case FileKind.Standard:
                    this.SelectMenuItem(this.standardModelMenuItem, StringTable.ReadString(32644));
                    break;
                case FileKind.Advanced:
                    this.SelectMenuItem(this.advancedModelMenuItem, StringTable.ReadString(32681));
                    break;
                case FileKind.Premium:
                    this.SelectMenuItem(this.premiumModelMenuItem, StringTable.ReadString(32718));
                    break;
                case FileKind.Extended:
                    this.SelectMenuItem(this.extendedModelMenuItem, StringTable.ReadString(32741));
                    break;
            }
        }

        private void EnableRadioButtons(bool bEnabled)
        {
            // Sets the four radio group buttons together; callers then turn individual buttons
            // back off as needed.
            this.btnGpsLog.Enabled = bEnabled;
            this.btnVoiceLog.Enabled = bEnabled;
            this.btnTools.Enabled = bEnabled;
            this.btnTestRadio.Enabled = bEnabled;
        }

        private void EnableMonitorButtons(bool bEnabled)
        {
            // Sets the four monitor group buttons together; the hidden Secondary button is not
            // included.
            this.btnEventLog.Enabled = bEnabled;
            this.btnBatteryLog.Enabled = bEnabled;
            this.btnP25.Enabled = bEnabled;
            this.btnIdas.Enabled = bEnabled;
        }

        private void EnableModelMenuItems(bool bEnabled)
        {
            // Sets all five model menu items at once.
            this.standardModelMenuItem.Enabled = bEnabled;
            this.basicModelMenuItem.Enabled = bEnabled;
            this.advancedModelMenuItem.Enabled = bEnabled;
            this.premiumModelMenuItem.Enabled = bEnabled;
            this.extendedModelMenuItem.Enabled = bEnabled;
        }

        private void ResetMenuItem(System.Windows.Forms.ToolStripMenuItem menuItem, string text)
        {
            // Builds a new Font from the item's current one, changing only the style.
            menuItem.Font = new System.Drawing.Font(menuItem.Font, System.Drawing.FontStyle.Regular);
            menuItem.Text = text;
            menuItem.Checked = false;
        }

        private void SelectMenuItem(System.Windows.Forms.ToolStripMenuItem menuItem, string modelName)
        {
            // Appends instead of replacing, which relies on ResetModelMenu having set the prefix
            // beforehand.
            this.modelStatusLabel.Text += modelName;
            menuItem.Font = new System.Drawing.Font(menuItem.Font, System.Drawing.FontStyle.Bold);
            menuItem.Checked = true;
        }

        private System.Windows.Forms.DialogResult AskUser(string text, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
        {
            // Returns the button the user pressed; the message box is owned by this form and
            // captioned with the product name.
            return System.Windows.Forms.MessageBox.Show(this, text, System.Windows.Forms.Application.ProductName, buttons, icon);
        }

        private void ShowMessageBox(string text, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
        {
            // Same message box as AskUser, with the result discarded.
            System.Windows.Forms.MessageBox.Show(this, text, System.Windows.Forms.Application.ProductName, buttons, icon);
        }

        /// <summary>
        /// Give every user read and write access to the shared data folder
        /// </summary>
        private void GrantCommonDataAccess()
        {
            try
            {
                // Adds an allow rule for the well-known Everyone group with Modify and Synchronize
                // rights, inherited by subfolders and files, to the common data folder.
                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(AppConstants.CommonDataPathA);
                System.Security.AccessControl.DirectorySecurity security = directory.GetAccessControl();
                security.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(
                    new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null),
                    System.Security.AccessControl.FileSystemRights.Modify | System.Security.AccessControl.FileSystemRights.Synchronize,
                    System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                    System.Security.AccessControl.PropagationFlags.None,
                    System.Security.AccessControl.AccessControlType.Allow));
                // Writes the changed access list back to the folder; until this call the rule
                // exists only in memory.
                directory.SetAccessControl(security);
            }
            catch (System.Exception ex)
            {
                // Any failure, such as a missing folder or insufficient rights, is logged and
                // startup continues.
                DailyFileLog.WriteLog(string.Format(StringTable.ReadString(32803), ex.Message), Mode.Enabled);
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer container, which includes radioContextMenu, before the base Form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout code. Layout is suspended while the menus, status strip and group
        /// boxes are filled and resumed at the end, and StartPosition is set to Manual so
        /// OnCommonFormLoad can place the window itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.basicModelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standardModelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedModelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.premiumModelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extendedModelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.voiceLogMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gpsLogMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rtLogMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpTopicsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.activateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.licenseStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.modelStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusClockLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusSpacerLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.monitorGroupBox = new System.Windows.Forms.GroupBox();
            this.btnP25 = new System.Windows.Forms.Button();
            this.btnBatteryLog = new System.Windows.Forms.Button();
            this.btnSecondary = new System.Windows.Forms.Button();
            this.btnIdas = new System.Windows.Forms.Button();
            this.btnEventLog = new System.Windows.Forms.Button();
            this.monitorLabel1 = new System.Windows.Forms.Label();
            this.monitorLabel2 = new System.Windows.Forms.Label();
            this.radioGroupBox = new System.Windows.Forms.GroupBox();
            this.btnTestRadio = new System.Windows.Forms.Button();
            this.btnTools = new System.Windows.Forms.Button();
            this.btnVoiceLog = new System.Windows.Forms.Button();
            this.radioLabel1 = new System.Windows.Forms.Label();
            this.btnGpsLog = new System.Windows.Forms.Button();
            this.radioLabel2 = new System.Windows.Forms.Label();
            this.lblStatusMessage = new System.Windows.Forms.Label();
            this.spareMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.radioContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.disconnectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.monitorGroupBox.SuspendLayout();
            this.radioGroupBox.SuspendLayout();
            this.radioContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.modelMenuItem,
            this.logsMenuItem,
            this.helpMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = StringTable.ReadString(33005);
            this.menuStrip.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.menuStrip.Size = new System.Drawing.Size(678, 30);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = StringTable.ReadString(33005);
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsMenuItem,
            this.fileMenuSeparator,
            this.exitMenuItem});
            this.fileMenuItem.Name = StringTable.ReadString(33026);
            this.fileMenuItem.Size = new System.Drawing.Size(46, 28);
            this.fileMenuItem.Text = StringTable.ReadString(33069);
            // 
            // settingsMenuItem
            // 
            this.settingsMenuItem.Name = StringTable.ReadString(33078);
            this.settingsMenuItem.Size = new System.Drawing.Size(145, 26);
            this.settingsMenuItem.Text = StringTable.ReadString(33107);
            // 
            // fileMenuSeparator
            // 
            this.fileMenuSeparator.Name = StringTable.ReadString(12017);
            this.fileMenuSeparator.Size = new System.Drawing.Size(142, 6);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = StringTable.ReadString(33124);
            this.exitMenuItem.Size = new System.Drawing.Size(145, 26);
            this.exitMenuItem.Text = StringTable.ReadString(33141);
            // 
            // modelMenuItem
            // 
            this.modelMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.basicModelMenuItem,
            this.standardModelMenuItem,
            this.advancedModelMenuItem,
            this.premiumModelMenuItem,
            this.extendedModelMenuItem});
            this.modelMenuItem.Name = StringTable.ReadString(33150);
            this.modelMenuItem.Size = new System.Drawing.Size(66, 28);
            this.modelMenuItem.Text = StringTable.ReadString(33195);
            // 
            // basicModelMenuItem
            // 
            this.basicModelMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.basicModelMenuItem.Name = StringTable.ReadString(33206);
            this.basicModelMenuItem.Size = new System.Drawing.Size(193, 26);
            this.basicModelMenuItem.Text = StringTable.ReadString(33239);
            // 
            // standardModelMenuItem
            // 
            this.standardModelMenuItem.Name = StringTable.ReadString(33262);
            this.standardModelMenuItem.Size = new System.Drawing.Size(193, 26);
            this.standardModelMenuItem.Text = StringTable.ReadString(33291);
            // 
            // advancedModelMenuItem
            // 
            this.advancedModelMenuItem.Name = StringTable.ReadString(33322);
            this.advancedModelMenuItem.Size = new System.Drawing.Size(193, 26);
            this.advancedModelMenuItem.Text = StringTable.ReadString(33351);
            // 
            // premiumModelMenuItem
            // 
            this.premiumModelMenuItem.Name = StringTable.ReadString(33382);
            this.premiumModelMenuItem.Size = new System.Drawing.Size(193, 26);
            this.premiumModelMenuItem.Text = StringTable.ReadString(33407);
            // 
            // extendedModelMenuItem
            // 
            this.extendedModelMenuItem.Name = StringTable.ReadString(33420);
            this.extendedModelMenuItem.Size = new System.Drawing.Size(193, 26);
            this.extendedModelMenuItem.Text = StringTable.ReadString(33447);
            // 
            // logsMenuItem
            // 
            this.logsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.voiceLogMenuItem,
            this.gpsLogMenuItem,
            this.rtLogMenuItem});
            this.logsMenuItem.Name = StringTable.ReadString(33476);
            this.logsMenuItem.Size = new System.Drawing.Size(55, 28);
            this.logsMenuItem.Text = StringTable.ReadString(33493);
            // 
            // voiceLogMenuItem
            // 
            this.voiceLogMenuItem.Name = StringTable.ReadString(33502);
            this.voiceLogMenuItem.Size = new System.Drawing.Size(161, 26);
            this.voiceLogMenuItem.Text = StringTable.ReadString(33535);
            // 
            // gpsLogMenuItem
            // 
            this.gpsLogMenuItem.Name = StringTable.ReadString(33554);
            this.gpsLogMenuItem.Size = new System.Drawing.Size(161, 26);
            this.gpsLogMenuItem.Text = StringTable.ReadString(33591);
            // 
            // rtLogMenuItem
            // 
            this.rtLogMenuItem.Name = StringTable.ReadString(33610);
            this.rtLogMenuItem.Size = new System.Drawing.Size(161, 26);
            this.rtLogMenuItem.Text = StringTable.ReadString(33631);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpTopicsMenuItem,
            this.helpMenuSeparator1,
            this.activateMenuItem,
            this.helpMenuSeparator2,
            this.aboutMenuItem,
            this.supportMenuItem});
            this.helpMenuItem.Name = StringTable.ReadString(33650);
            this.helpMenuItem.Size = new System.Drawing.Size(55, 28);
            this.helpMenuItem.Text = StringTable.ReadString(30099);
            // 
            // helpTopicsMenuItem
            // 
            this.helpTopicsMenuItem.Name = StringTable.ReadString(33693);
            this.helpTopicsMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpTopicsMenuItem.Size = new System.Drawing.Size(222, 26);
            this.helpTopicsMenuItem.Text = StringTable.ReadString(33726);
            // 
            // helpMenuSeparator1
            // 
            this.helpMenuSeparator1.Name = StringTable.ReadString(22864);
            this.helpMenuSeparator1.Size = new System.Drawing.Size(219, 6);
            // 
            // activateMenuItem
            // 
            this.activateMenuItem.Name = StringTable.ReadString(33743);
            this.activateMenuItem.Size = new System.Drawing.Size(222, 26);
            this.activateMenuItem.Text = StringTable.ReadString(19358);
            // 
            // helpMenuSeparator2
            // 
            this.helpMenuSeparator2.Name = StringTable.ReadString(22982);
            this.helpMenuSeparator2.Size = new System.Drawing.Size(219, 6);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Name = StringTable.ReadString(33788);
            this.aboutMenuItem.Size = new System.Drawing.Size(222, 26);
            this.aboutMenuItem.Text = StringTable.ReadString(11272);
            // 
            // supportMenuItem
            // 
            this.supportMenuItem.Name = StringTable.ReadString(33815);
            this.supportMenuItem.Size = new System.Drawing.Size(222, 26);
            this.supportMenuItem.Text = StringTable.ReadString(33834);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.licenseStatusLabel,
            this.modelStatusLabel,
            this.toolStripStatusClockLabel,
            this.statusSpacerLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 315);
            this.statusStrip1.Name = StringTable.ReadString(22323);
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 9, 0);
            this.statusStrip1.Size = new System.Drawing.Size(678, 26);
            this.statusStrip1.TabIndex = 1;
            // 
            // licenseStatusLabel
            // 
            this.licenseStatusLabel.Name = StringTable.ReadString(33845);
            this.licenseStatusLabel.Size = new System.Drawing.Size(0, 0);
            // 
            // modelStatusLabel
            // 
            this.modelStatusLabel.Name = StringTable.ReadString(33886);
            this.modelStatusLabel.Size = new System.Drawing.Size(0, 20);
            // 
            // toolStripStatusClockLabel
            // 
            this.toolStripStatusClockLabel.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.toolStripStatusClockLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusClockLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusClockLabel.Name = StringTable.ReadString(33921);
            this.toolStripStatusClockLabel.Size = new System.Drawing.Size(105, 20);
            this.toolStripStatusClockLabel.Spring = true;
            this.toolStripStatusClockLabel.Text = StringTable.ReadString(33942);
            this.toolStripStatusClockLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripStatusClockLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // statusSpacerLabel
            // 
            this.statusSpacerLabel.Name = StringTable.ReadString(33965);
            this.statusSpacerLabel.Size = new System.Drawing.Size(13, 20);
            this.statusSpacerLabel.Text = StringTable.ReadString(34008);
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.monitorGroupBox);
            this.mainPanel.Controls.Add(this.radioGroupBox);
            this.mainPanel.Controls.Add(this.lblStatusMessage);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 30);
            this.mainPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mainPanel.Name = StringTable.ReadString(2927);
            this.mainPanel.Size = new System.Drawing.Size(678, 285);
            this.mainPanel.TabIndex = 2;
            // 
            // monitorGroupBox
            // 
            this.monitorGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.monitorGroupBox.Controls.Add(this.btnP25);
            this.monitorGroupBox.Controls.Add(this.btnBatteryLog);
            this.monitorGroupBox.Controls.Add(this.btnSecondary);
            this.monitorGroupBox.Controls.Add(this.btnIdas);
            this.monitorGroupBox.Controls.Add(this.btnEventLog);
            this.monitorGroupBox.Controls.Add(this.monitorLabel1);
            this.monitorGroupBox.Controls.Add(this.monitorLabel2);
            this.monitorGroupBox.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.monitorGroupBox.Location = new System.Drawing.Point(42, 113);
            this.monitorGroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.monitorGroupBox.Name = StringTable.ReadString(2940);
            this.monitorGroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.monitorGroupBox.Size = new System.Drawing.Size(584, 112);
            this.monitorGroupBox.TabIndex = 8;
            this.monitorGroupBox.TabStop = false;
            this.monitorGroupBox.Text = StringTable.ReadString(34011);
            // 
            // btnP25
            // 
            this.btnP25.Location = new System.Drawing.Point(255, 35);
            this.btnP25.Margin = new System.Windows.Forms.Padding(4);
            this.btnP25.Name = StringTable.ReadString(34020);
            this.btnP25.Size = new System.Drawing.Size(105, 60);
            this.btnP25.TabIndex = 11;
            this.btnP25.Text = StringTable.ReadString(532);
            this.btnP25.UseVisualStyleBackColor = true;
            // 
            // btnBatteryLog
            // 
            this.btnBatteryLog.Location = new System.Drawing.Point(135, 35);
            this.btnBatteryLog.Margin = new System.Windows.Forms.Padding(4);
            this.btnBatteryLog.Name = StringTable.ReadString(34047);
            this.btnBatteryLog.Size = new System.Drawing.Size(105, 60);
            this.btnBatteryLog.TabIndex = 10;
            this.btnBatteryLog.Text = StringTable.ReadString(404);
            this.btnBatteryLog.UseVisualStyleBackColor = true;
            // 
            // btnSecondary
            // 
            this.btnSecondary.Location = new System.Drawing.Point(15, 118);
            this.btnSecondary.Margin = new System.Windows.Forms.Padding(4);
            this.btnSecondary.Name = StringTable.ReadString(34074);
            this.btnSecondary.Size = new System.Drawing.Size(107, 60);
            this.btnSecondary.TabIndex = 9;
            this.btnSecondary.Text = StringTable.ReadString(34099);
            this.btnSecondary.UseVisualStyleBackColor = true;
            // 
            // btnIdas
            // 
            this.btnIdas.Location = new System.Drawing.Point(375, 35);
            this.btnIdas.Margin = new System.Windows.Forms.Padding(4);
            this.btnIdas.Name = StringTable.ReadString(34134);
            this.btnIdas.Size = new System.Drawing.Size(107, 60);
            this.btnIdas.TabIndex = 12;
            this.btnIdas.Text = StringTable.ReadString(561);
            this.btnIdas.UseVisualStyleBackColor = true;
            // 
            // btnEventLog
            // 
            this.btnEventLog.Location = new System.Drawing.Point(15, 35);
            this.btnEventLog.Margin = new System.Windows.Forms.Padding(4);
            this.btnEventLog.Name = StringTable.ReadString(34163);
            this.btnEventLog.Size = new System.Drawing.Size(105, 60);
            this.btnEventLog.TabIndex = 8;
            this.btnEventLog.Text = StringTable.ReadString(29755);
            this.btnEventLog.UseVisualStyleBackColor = true;
            // 
            // monitorLabel1
            // 
            this.monitorLabel1.AutoSize = true;
            this.monitorLabel1.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.monitorLabel1.Location = new System.Drawing.Point(8, 34);
            this.monitorLabel1.Name = StringTable.ReadString(8460);
            this.monitorLabel1.Size = new System.Drawing.Size(0, 18);
            this.monitorLabel1.TabIndex = 3;
            // 
            // monitorLabel2
            // 
            this.monitorLabel2.AutoSize = true;
            this.monitorLabel2.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.monitorLabel2.Location = new System.Drawing.Point(8, 34);
            this.monitorLabel2.Name = StringTable.ReadString(8428);
            this.monitorLabel2.Size = new System.Drawing.Size(0, 18);
            this.monitorLabel2.TabIndex = 0;
            // 
            // radioGroupBox
            // 
            this.radioGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.radioGroupBox.Controls.Add(this.btnTestRadio);
            this.radioGroupBox.Controls.Add(this.btnTools);
            this.radioGroupBox.Controls.Add(this.btnVoiceLog);
            this.radioGroupBox.Controls.Add(this.radioLabel1);
            this.radioGroupBox.Controls.Add(this.btnGpsLog);
            this.radioGroupBox.Controls.Add(this.radioLabel2);
            this.radioGroupBox.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioGroupBox.Location = new System.Drawing.Point(42, 2);
            this.radioGroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioGroupBox.Name = StringTable.ReadString(3111);
            this.radioGroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioGroupBox.Size = new System.Drawing.Size(584, 107);
            this.radioGroupBox.TabIndex = 6;
            this.radioGroupBox.TabStop = false;
            this.radioGroupBox.Text = StringTable.ReadString(34190);
            // 
            // btnTestRadio
            // 
            this.btnTestRadio.Location = new System.Drawing.Point(465, 34);
            this.btnTestRadio.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnTestRadio.Name = StringTable.ReadString(34203);
            this.btnTestRadio.Size = new System.Drawing.Size(105, 60);
            this.btnTestRadio.TabIndex = 7;
            this.btnTestRadio.Text = StringTable.ReadString(34236);
            this.btnTestRadio.UseVisualStyleBackColor = true;
            // 
            // btnTools
            // 
            this.btnTools.Location = new System.Drawing.Point(307, 34);
            this.btnTools.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnTools.Name = StringTable.ReadString(34267);
            this.btnTools.Size = new System.Drawing.Size(136, 60);
            this.btnTools.TabIndex = 6;
            this.btnTools.Text = StringTable.ReadString(3326);
            this.btnTools.UseVisualStyleBackColor = true;
            // 
            // btnVoiceLog
            // 
            this.btnVoiceLog.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVoiceLog.Location = new System.Drawing.Point(12, 34);
            this.btnVoiceLog.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnVoiceLog.Name = StringTable.ReadString(34290);
            this.btnVoiceLog.Size = new System.Drawing.Size(104, 60);
            this.btnVoiceLog.TabIndex = 5;
            this.btnVoiceLog.Text = StringTable.ReadString(34323);
            this.btnVoiceLog.UseVisualStyleBackColor = true;
            // 
            // radioLabel1
            // 
            this.radioLabel1.AutoSize = true;
            this.radioLabel1.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioLabel1.Location = new System.Drawing.Point(8, 34);
            this.radioLabel1.Name = StringTable.ReadString(3068);
            this.radioLabel1.Size = new System.Drawing.Size(0, 18);
            this.radioLabel1.TabIndex = 3;
            // 
            // btnGpsLog
            // 
            this.btnGpsLog.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGpsLog.Location = new System.Drawing.Point(139, 34);
            this.btnGpsLog.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnGpsLog.Name = StringTable.ReadString(34350);
            this.btnGpsLog.Size = new System.Drawing.Size(141, 60);
            this.btnGpsLog.TabIndex = 4;
            this.btnGpsLog.Text = StringTable.ReadString(34379);
            this.btnGpsLog.UseVisualStyleBackColor = true;
            // 
            // radioLabel2
            // 
            this.radioLabel2.AutoSize = true;
            this.radioLabel2.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioLabel2.Location = new System.Drawing.Point(8, 34);
            this.radioLabel2.Name = StringTable.ReadString(3025);
            this.radioLabel2.Size = new System.Drawing.Size(0, 18);
            this.radioLabel2.TabIndex = 0;
            // 
            // lblStatusMessage
            // 
            this.lblStatusMessage.AutoSize = true;
            this.lblStatusMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatusMessage.Font = new System.Drawing.Font(StringTable.ReadString(8850), 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusMessage.Location = new System.Drawing.Point(0, 264);
            this.lblStatusMessage.Name = StringTable.ReadString(15713);
            this.lblStatusMessage.Padding = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.lblStatusMessage.Size = new System.Drawing.Size(12, 21);
            this.lblStatusMessage.TabIndex = 7;
            // 
            // spareMenuItem
            // 
            this.spareMenuItem.Name = StringTable.ReadString(34422);
            this.spareMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // radioContextMenu
            // 
            this.radioContextMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.radioContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disconnectMenuItem});
            this.radioContextMenu.Name = StringTable.ReadString(34459);
            this.radioContextMenu.Size = new System.Drawing.Size(182, 28);
            // 
            // disconnectMenuItem
            // 
            this.disconnectMenuItem.Name = StringTable.ReadString(34488);
            this.disconnectMenuItem.Size = new System.Drawing.Size(181, 24);
            this.disconnectMenuItem.Text = StringTable.ReadString(30070);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 341);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.ReadString(1316))));
            this.MainMenuStrip = this.menuStrip;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(794, 388);
            this.MinimumSize = new System.Drawing.Size(687, 339);
            this.Name = StringTable.ReadString(34521);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = StringTable.ReadString(34536);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.monitorGroupBox.ResumeLayout(false);
            this.monitorGroupBox.PerformLayout();
            this.radioGroupBox.ResumeLayout(false);
            this.radioGroupBox.PerformLayout();
            this.radioContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Stored in each button's Tag by the constructor and cast back in OnToolButtonClick to
        /// choose the action.
        /// </summary>
        private enum ToolButton : int
        {
            None = 0,
            GpsLog = 1,
            VoiceLog = 2,
            Utility = 3,
            RadioTest = 4,
            EventLog = 5,
            Secondary = 6,
            BatteryLog = 7,
            P25Monitor = 8,
            IdasMonitor = 9,
        }

        /// <summary>
        /// Named stages numbered 0 to 5 in the order they are listed.
        /// </summary>
        private enum ProgressStep : int
        {
            Idle = 0,
            Started = 1,
            Reading = 2,
            Converting = 3,
            Writing = 4,
            Finished = 5,
        }

        /// <summary>
        /// Stored in each menu item's Tag by the constructor and cast back in OnMenuItemClick;
        /// SelectBasic through SelectExtended map to RadioModel values 0 to 4.
        /// </summary>
        private enum MenuCommand : int
        {
            None = 0,
            Settings = 1,
            Exit = 2,
            SelectBasic = 3,
            SelectStandard = 4,
            SelectAdvanced = 5,
            SelectPremium = 6,
            SelectExtended = 7,
            Reserved1 = 8,
            RtLog = 9,
            VoiceLog = 10,
            GpsLog = 11,
            Reserved2 = 12,
            Help = 13,
            Activate = 14,
            About = 15,
            Support = 16,
        }
    }
}
