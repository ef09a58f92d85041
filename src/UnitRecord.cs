/*
 * Plain data holder for one unit's reported position, filled by an object initializer in
 * UnitQuery.BuildUnitRecord. Every property simply reads or writes its backing field without
 * checks.
 */
using System;
namespace AliasEditor
{
    internal sealed class UnitRecord
    {
        /// <summary>
        /// The unit text as received; unitId holds the alias reduced from it.
        /// </summary>
        private string rawUnitId;
        private string unitId;
        private string talkGroup;
        private string talkGroupName;
        private DateTime eventTime;
        private double latitude;
        private double longitude;
        private string latitudeText;
        private string longitudeText;
        /// <summary>
        /// Already formatted with its unit suffix, or empty when the fix had no valid altitude.
        /// </summary>
        private string altitude;
        /// <summary>
        /// Empty rather than null when the fix gave no description.
        /// </summary>
        private string gpsFix;
        private string rssi;
        /// <summary>
        /// Taken from the history entry's first item, not from the position data.
        /// </summary>
        private bool emergency;

        public string RawUnitId { get => rawUnitId; set => rawUnitId = value; }
        public string UnitId { get => unitId; set => unitId = value; }
        public string TalkGroup { get => talkGroup; set => talkGroup = value; }
        public string TalkGroupName { get => talkGroupName; set => talkGroupName = value; }
        public DateTime EventTime { get => eventTime; set => eventTime = value; }
        public double Latitude { get => latitude; set => latitude = value; }
        public double Longitude { get => longitude; set => longitude = value; }
        public string LatitudeText { get => latitudeText; set => latitudeText = value; }
        public string LongitudeText { get => longitudeText; set => longitudeText = value; }
        public string Altitude { get => altitude; set => altitude = value; }
        public string GPSFix { get => gpsFix; set => gpsFix = value; }
        public string RSSI { get => rssi; set => rssi = value; }
        public bool Emergency { get => emergency; set => emergency = value; }
    }
}
