using System;

namespace AliasEditor
{
    /// <summary>
    /// One report of a unit as the monitor grids show it: display texts for talk group, RSSI,
    /// position and message, with the time and emergency flag of the report.
    /// </summary>
    internal class UnitCallRecord
    {
        public string UnitId;
        public string TalkGroupDisplay;
        public string TalkGroupName;
        public DateTime Time;
        public bool Emergency;
        public string Rssi;
        public string Message;
        public string GpsFix;
        public string Latitude;
        public string Longitude;
        public string Altitude;
    }
}
