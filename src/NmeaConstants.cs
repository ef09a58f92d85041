/*
 * Groups NMEA sentence type names, field lengths and status codes as compile-time constants.
 */
namespace AliasEditor
{
    /// <summary>
    /// NMEA sentence constants
    /// </summary>
    internal class NmeaConstants
    {
        // GPS-specific constants
        public const string RmcSentenceType = "RMC";
        public const string GllSentenceType = "GLL";
        public const string GgaSentenceType = "GGA";
        public const string PicpsSentenceType = "PICPS";
        /// <summary>
        /// Const values are inlined at each use when compiled, so callers see a change only after
        /// rebuilding.
        /// </summary>
        public const int PositionFieldLength = 10;
        public const int DateFieldLength = 10;
        public const int CoordinateDecimals = 6;
        public const string ActiveStatusCode = "A";
        public const string GpsFixIndicator = "1";
    }
}
