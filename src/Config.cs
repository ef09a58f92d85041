/*
 * Holds the editor's fixed settings and text arrays. The numeric and plain string values are
 * compile-time constants, while the four string arrays are static fields filled from StringTable
 * when the class's static fields are first initialized, so the table must be readable before any
 * of them is touched.
 */
namespace AliasEditor
{
    internal class Config
    {
        public const string EmptyText = "";

        public const ushort DefaultPort = 24100;

        public const int IntervalSeconds = 30;

        public const int RetryCount = 10;

        public const int BufferSize = 25;

        public const string AdminUser = "admin";

        public const int LowBatteryLevel = 110;

        /// <summary>
        /// This is the same count, 250, that DeviceEntry uses to cap each unit's history after
        /// every insert.
        /// </summary>
        public const int MaxEntries = 250;

        public const string EmergencyCode = "EMERGENCY";

        public const int MaxLogLines = 300;

        /// <summary>
        /// Four header texts, read once from the table and then shared by every caller through this
        /// mutable static array.
        /// </summary>
        public static string[] Headers = new string[]
        {
            StringTable.ReadString(53057),
            StringTable.ReadString(53086),
            StringTable.ReadString(53095),
            StringTable.ReadString(53108)
        };

        public static string[] Labels = new string[]
        {
            StringTable.ReadString(20032),
            StringTable.ReadString(20013)
        };

        /// <summary>
        /// DeviceEntry.Apply indexes this array with the parsed RawCode. With eleven slots, codes 0
        /// through 10 pick a name, so code 3 yields the fourth element, while code 11 or higher
        /// falls back to the raw code text. Several slots read the same table entry.
        /// </summary>
        public static string[] UnitNames = new string[]
        {
            StringTable.ReadString(53121),
            StringTable.ReadString(53121),
            StringTable.ReadString(53121),
            StringTable.ReadString(53136),
            StringTable.ReadString(53149),
            StringTable.ReadString(53162),
            StringTable.ReadString(53175),
            StringTable.ReadString(53121),
            StringTable.ReadString(53188),
            StringTable.ReadString(53201),
            StringTable.ReadString(53214)
        };

        /// <summary>
        /// Four error texts, read from the table in the same way as the other arrays.
        /// </summary>
        public static string[] ErrorTexts = new string[]
        {
            StringTable.ReadString(53225),
            StringTable.ReadString(53242),
            StringTable.ReadString(53263),
            StringTable.ReadString(53121)
        };
    }
}
