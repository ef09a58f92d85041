namespace AliasEditor
{
    /// <summary>
    /// Captions of the GPS log window and its battery grid columns (the column names too).
    /// </summary>
    internal static class Strings
    {
        public const string Report = "Report";
        public const string Date = "Date";
        public const string Time = "Time";
        public const string BatteryLevel = "Battery Level";
        public const string BatteryHealth = "Battery Health";
        public const string BatteryHealthS = "Health Status";
        public const string CycleCount = "Cycle Count";
        public const string ChargePercentage = "Charge %";
        public const string Power = "Power";
        public const string PowerState = "Power State";
    }
}
