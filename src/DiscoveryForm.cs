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

        /// <summary>
        /// How long the device list request waits for its reply.
        /// </summary>
        const int DefaultTimeout = 2000;

        const int KmlWriteDelaySeconds = 2;

        const int DateColumnWidth = 115;
        const int NarrowColumnWidth = 55;
        const int ShortColumnWidth = 65;
        const int gridColumnWidthLarge = 130;
        const int MediumColumnWidth = 110;

        private System.Collections.Generic.Dictionary<string, DiscoveryForm.PageEntry> placemarks;

        /// <summary>
        /// Nullable, so it can hold a third state besides true and false: null until the first
        /// snapshot is saved, then the compare mode of that save.
        /// </summary>
        private bool? lastSnapshotFullCompare;
        /// <summary>
        /// Readonly, so it can only be assigned in a constructor or initializer, and every lock on
        /// it uses the same object for the life of the form.
        /// </summary>
        private readonly object exportLock;

        private bool isRefreshPending;
        private DateTime lastRefreshTime;
        const int RefreshThrottleMs = 50;

        private List<HistoryEntry> history;

        private Dictionary<int, string> talkGroupNames;

        /// <summary>
        /// Our serial port
        /// </summary>
        /// <remarks></remarks>
        System.IO.Ports.SerialPort serialPort;

        private bool isLogging;

        private bool isActiveMode;

        private BindingSource bindingSource;

        MainForm mainForm;
    }
}
