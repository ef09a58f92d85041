/*
 * Holds one GPS reading built up from text fields: each Parse method converts a string, stores the
 * value and sets a matching validity flag. Once that flag (or When) is set, a Parse method refuses
 * to overwrite the value, so the first good value for each field wins. Latitude and longitude are
 * read from a packed degrees-and-minutes number, altitude also gets a feet value, and speed gets
 * two derived values. The four numeric parsers write failures to DailyFileLog rather than
 * throwing. CopyFrom duplicates a reading and IsSameFixAs compares two readings field by field.
 */
using System;
using System.Linq;
namespace AliasEditor
{
    internal class GpsPosition
    {
        private double latitude;
        private double longitude;
        private Nullable<System.DateTime> when;
        private Nullable<System.DateTime> localWhen;
        private double altitude;
        private double ftAltitude;
        private double speed;
        private double speedMph;
        private double speedKph;
        private bool isLatValid;
        private bool isLongValid;
        private bool isAltValid;
        private bool isSpeedValid;
        private string gpsFixQuality;
        private string gpsFixDescription;
        /// <summary>
        /// Set to null by the constructor, not copied by CopyFrom and not compared by IsSameFixAs.
        /// </summary>
        private BatterySample context;
        /// <summary>
        /// Resets values to zero, empty or false; LocalWhen is not assigned here and keeps its
        /// default null.
        /// </summary>
        public GpsPosition() : base()
        {
            this.Latitude = 0;
            this.Longitude = 0;
            this.IsLatValid = false;
            this.IsLongValid = false;
            this.IsAltValid = false;
            this.IsSpeedValid = false;
            this.When = default(Nullable<System.DateTime>);
            this.Altitude = 0;
            this.FtAltitude = 0;
            this.Speed = 0;
            this.SpeedKph = 0;
            this.SpeedMph = 0;
            this.GpsFixQuality = "";
            this.GpsFixDescription = "";
            this.Context = null;
        }
        public double Latitude { get { return this.latitude; } set { this.latitude = value; } }
        public double Longitude { get { return this.longitude; } set { this.longitude = value; } }
        public Nullable<System.DateTime> When { get { return this.when; } set { this.when = value; } }
        public Nullable<System.DateTime> LocalWhen { get { return this.localWhen; } set { this.localWhen = value; } }
        public double Altitude { get { return this.altitude; } set { this.altitude = value; } }
        public double FtAltitude { get { return this.ftAltitude; } set { this.ftAltitude = value; } }
        public double Speed { get { return this.speed; } set { this.speed = value; } }
        public double SpeedMph { get { return this.speedMph; } set { this.speedMph = value; } }
        public double SpeedKph { get { return this.speedKph; } set { this.speedKph = value; } }
        public bool IsLatValid { get { return this.isLatValid; } set { this.isLatValid = value; } }
        public bool IsLongValid { get { return this.isLongValid; } set { this.isLongValid = value; } }
        public bool IsAltValid { get { return this.isAltValid; } set { this.isAltValid = value; } }
        public bool IsSpeedValid { get { return this.isSpeedValid; } set { this.isSpeedValid = value; } }
        public string GpsFixQuality { get { return this.gpsFixQuality; } set { this.gpsFixQuality = value; } }
        public string GpsFixDescription { get { return this.gpsFixDescription; } set { this.gpsFixDescription = value; } }
        public BatterySample Context { get { return this.context; } set { this.context = value; } }
        /// <summary>
        /// Copies every stored value except Context, so the target keeps its own Context; source
        /// must not be null.
        /// </summary>
        internal void CopyFrom(GpsPosition source)
        {
            this.Altitude = source.Altitude;
            this.FtAltitude = source.FtAltitude;
            this.IsAltValid = source.IsAltValid;
            this.Latitude = source.Latitude;
            this.IsLatValid = source.IsLatValid;
            this.Longitude = source.Longitude;
            this.IsLongValid = source.IsLongValid;
            this.Speed = source.Speed;
            this.SpeedKph = source.SpeedKph;
            this.SpeedMph = source.SpeedMph;
            this.IsSpeedValid = source.IsSpeedValid;
            this.GpsFixQuality = source.GpsFixQuality;
            this.GpsFixDescription = source.GpsFixDescription;
            this.When = source.When;
            this.LocalWhen = source.LocalWhen;
        }
        public void ParseLatitude(string value, string hemisphere)
        {
            // Parses only while no valid latitude is held, so a later call cannot replace an
            // accepted value.
            if (!this.IsLatValid)
            {
                try
                {
                    double parsed;
                    if (double.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out parsed))
                    {
                        // The number packs degrees and minutes: 4807.038 gives 48 by truncating
                        // 48.07038 and 7.038 minutes from the remainder, then 48 + 7.038/60 =
                        // 48.1173.
                        double degrees = parsed / 100;
                        double minutes = parsed % 100;
                        degrees = System.Math.Truncate(degrees);
                        minutes = System.Math.Round(minutes, 6);
                        degrees += (minutes / 60);
                        Latitude = System.Math.Round(degrees, 6);
                        // Any S in the hemisphere text flips the sign; a null hemisphere throws
                        // here and ends in the catch block, which zeroes the latitude.
                        if (hemisphere.Contains('S'))
                        {
                            this.Latitude = (this.Latitude * -1.0);
                        }
                        if (this.Latitude >= -90 && this.Latitude <= 90)
                        {
                            IsLatValid = true;
                        }
                        else
                        {
                            // The rejected value is kept for the log because Latitude is zeroed
                            // first; for example 9130.0 gives 91 + 30/60 = 91.5 and is rejected.
                            double valueCopy = Latitude;
                            Latitude = 0.0;
                            IsLatValid = false;
                            DailyFileLog.WriteLog(string.Format(StringTable.ReadString(67814), valueCopy), Mode.Enabled);
                        }
                    }
                    else
                    {
                        // On unparseable text Latitude is left unchanged and IsLatValid stays
                        // false, so a later call may try again.
                        DailyFileLog.WriteLog(string.Format(StringTable.ReadString(67905), value), Mode.Enabled);
                    }
                }
                catch (Exception ex)
                {
                    Latitude = 0.0;
                    IsLatValid = false;
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(68016), ex.Message), Mode.Enabled);
                }
            }
        }
        public void ParseLongitude(string value, string hemisphere)
        {
            if (!IsLongValid)
            {
                try
                {
                    double parsed;
                    if (double.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out parsed))
                    {
                        // Same degrees-and-minutes split as latitude: 01131.000 gives 11 + 31/60,
                        // rounded to 11.516667.
                        double degrees = parsed / 100;
                        double minutes = parsed % 100;
                        degrees = System.Math.Truncate(degrees);
                        minutes = System.Math.Round(minutes, 6);
                        degrees += (minutes / 60);
                        Longitude = System.Math.Round(degrees, 6);
                        // Any W flips the sign, and the accepted range is -180 to 180 inclusive.
                        if (hemisphere.Contains('W'))
                        {
                            Longitude = (Longitude * -1.0);
                        }
                        if (Longitude >= -180 && Longitude <= 180)
                        {
                            IsLongValid = true;
                        }
                        else
                        {
                            // Kept before zeroing so the log shows the rejected value.
                            double valueCopy = Longitude;
                            Longitude = 0.0;
                            IsLongValid = false;
                            DailyFileLog.WriteLog(string.Format(StringTable.ReadString(68143), valueCopy), Mode.Enabled);
                        }
                    }
                    else
                    {
                        DailyFileLog.WriteLog(string.Format(StringTable.ReadString(68240), value), Mode.Enabled);
                    }
                }
                catch (Exception ex)
                {
                    Longitude = 0.0;
                    IsLongValid = false;
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(68353), ex.Message), Mode.Enabled);
                }
            }
        }
        public void ParseAltitude(string value)
        {
            if (!IsAltValid)
            {
                try
                {
                    double parsed;
                    if (double.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out parsed))
                    {
                        // No range check is applied; FtAltitude derives from the already rounded
                        // altitude, so 123.456 is stored as 123.46 before conversion.
                        Altitude = System.Math.Round(parsed, 2);
                        FtAltitude = System.Math.Round((Altitude * AppConstants.MetersToFeet), 2);
                        this.IsAltValid = true;
                    }
                    else
                    {
                        DailyFileLog.WriteLog(string.Format(StringTable.ReadString(68483), value), Mode.Enabled);
                    }
                }
                catch (Exception ex)
                {
                    // The catch only logs and leaves Altitude and FtAltitude as they were, unlike
                    // the coordinate parsers, which zero their value.
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(68594), ex.Message), Mode.Enabled);
                }
            }
        }
        public void ParseSpeed(string value)
        {
            if (!IsSpeedValid)
            {
                try
                {
                    double parsed;
                    if (double.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out parsed))
                    {
                        // Derived speeds use the one-decimal rounded value: 10.04 becomes 10.0,
                        // giving 11.51 and 18.52.
                        Speed = System.Math.Round(parsed, 1);
                        SpeedMph = System.Math.Round((Speed * 1.151), 2);
                        SpeedKph = System.Math.Round((Speed * 1.852), 2);
                        IsSpeedValid = true;
                    }
                    else if (!string.IsNullOrEmpty(value))
                    {
                        // Null or empty text fails TryParse without logging, so a blank field is
                        // treated as absent rather than as an error.
                        DailyFileLog.WriteLog(string.Format(StringTable.ReadString(68721), value), Mode.Enabled);
                    }
                }
                catch (Exception ex)
                {
                    DailyFileLog.WriteLog(string.Format(StringTable.ReadString(68826), ex.Message), Mode.Enabled);
                }
            }
        }
        public void ParseDateTime(string date, string time)
        {
            // When guards both overloads, so the first successful parse by either one fixes the
            // time.
            if (!When.HasValue)
            {
                System.DateTime parsedTime;
                // Any fractional-seconds part after the dot is dropped, e.g. 123519.00 becomes
                // 123519; a null time throws here because this method has no catch.
                int dotIndex = time.IndexOf('.');
                if (dotIndex >= 0)
                {
                    time = time.Remove(dotIndex);
                }
                // The date, a separator string and the time are joined to match the exact format
                // used next.
                time = date + StringTable.ReadString(34008) + time;
                // The text is taken as UTC and kept in UTC, so When is universal and LocalWhen is
                // its conversion to the machine's time zone.
                if (System.DateTime.TryParseExact(time, StringTable.ReadString(45176), System.Globalization.CultureInfo.InvariantCulture, (System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal), out parsedTime))
                {
                    // A result equal to the default DateTime is discarded, leaving When null.
                    if (parsedTime != default(System.DateTime))
                    {
                        this.When = parsedTime;
                        this.LocalWhen = parsedTime.ToLocalTime();
                    }
                }
            }
        }
        public void ParseDateTime(string time)
        {
            if (!When.HasValue)
            {
                System.DateTime parsedTime;
                // This overload uses a different format and sets only When; LocalWhen is not
                // assigned.
                if (System.DateTime.TryParseExact(time, StringTable.ReadString(68947), System.Globalization.CultureInfo.InvariantCulture, (System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal), out parsedTime))
                {
                    if (parsedTime != default(System.DateTime))
                    {
                        this.When = parsedTime;
                    }
                }
            }
        }
        /// <summary>
        /// Compares altitude, speed, latitude and longitude in that order, skipping later checks
        /// once one differs; time, fix text and Context are ignored, and other must not be null.
        /// </summary>
        internal bool IsSameFixAs(GpsPosition other)
        {
            bool same = true;
            // Validity flags must match, and values are compared only when both are valid, so two
            // readings with a field invalid match whatever numbers they store.
            if (IsAltValid == other.IsAltValid)
            {
                if (IsAltValid)
                {
                    // Exact double equality; values set through the parsers are already rounded,
                    // so the same text yields equal numbers.
                    if (Altitude != other.Altitude)
                    {
                        same = false;
                    }
                }
            }
            else
            {
                same = false;
            }
            if (same)
            {
                if (IsSpeedValid == other.IsSpeedValid)
                {
                    if (IsSpeedValid)
                    {
                        if (Speed != other.Speed)
                        {
                            same = false;
                        }
                    }
                }
                else
                {
                    same = false;
                }
            }
            if (same)
            {
                if (IsLatValid == other.IsLatValid)
                {
                    if (IsLatValid)
                    {
                        if (Latitude != other.Latitude)
                        {
                            same = false;
                        }
                    }
                }
                else
                {
                    same = false;
                }
            }
            if (same)
            {
                if (IsLongValid == other.IsLongValid)
                {
                    if (IsLongValid)
                    {
                        if (Longitude != other.Longitude)
                        {
                            same = false;
                        }
                    }
                }
                else
                {
                    same = false;
                }
            }
            return same;
        }
    }
}
