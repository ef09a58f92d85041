using System;
using System.Globalization;

namespace AliasEditor
{
    /// <summary>
    /// One battery line of a GPS log: field 1 date, 2 time, then level, health, voltage, health
    /// status, cycle count, charge percentage and power state (fields 3 to 9).
    /// </summary>
    public class BatterySample
    {
        /// <summary>
        /// Health against the design capacity; the GPS log window tints the rows below it.
        /// </summary>
        public enum HealthStatus
        {
            Unknown,
            Good,
            BelowDesign,
            Below80Percent
        }

        public DateTime? When;
        public DateTime? LocalWhen;
        public string batteryLevel = string.Empty;
        public string batteryHealth = string.Empty;
        public double batteryVoltage;
        public HealthStatus batteryHealthInfo = HealthStatus.Unknown;
        public int batteryCycleCount;
        public int batteryChargePercentage;
        public string powerState = string.Empty;

        /// <summary>
        /// Read as the position sentences are, so the date and time fields share their format.
        /// </summary>
        public void ParseDateTime(string date, string time)
        {
            GpsPosition position = new GpsPosition();
            position.ParseDateTime(date, time);
            When = position.When;
            LocalWhen = position.LocalWhen;
        }

        public void ParseBatteryLevel(string value)
        {
            batteryLevel = value.Trim();
        }

        public void ParseBatteryHealth(string value)
        {
            batteryHealth = value.Trim();
        }

        public void ParseBatteryVoltage(string value)
        {
            double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out batteryVoltage);
        }

        /// <summary>
        /// Takes the status by number or by name; anything else stays Unknown.
        /// </summary>
        public void ParseHealthStatus(string value)
        {
            HealthStatus status;
            if (Enum.TryParse(value.Trim(), true, out status))
            {
                batteryHealthInfo = status;
            }
        }

        public void ParseCycleCount(string value)
        {
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out batteryCycleCount);
        }

        public void ParseChargePercentage(string value)
        {
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out batteryChargePercentage);
        }

        public void ParsePowerState(string value)
        {
            powerState = value.Trim();
        }

        public void CopyFrom(BatterySample source)
        {
            When = source.When;
            LocalWhen = source.LocalWhen;
            batteryLevel = source.batteryLevel;
            batteryHealth = source.batteryHealth;
            batteryVoltage = source.batteryVoltage;
            batteryHealthInfo = source.batteryHealthInfo;
            batteryCycleCount = source.batteryCycleCount;
            batteryChargePercentage = source.batteryChargePercentage;
            powerState = source.powerState;
        }

        public string GetBatteryLevelText()
        {
            return batteryLevel;
        }

        public string GetBatteryHealthText()
        {
            return batteryHealth;
        }

        public string GetHealthStatusText()
        {
            return batteryHealthInfo.ToString();
        }

        public string GetPowerStateText()
        {
            return powerState;
        }

        /// <summary>
        /// The KML description's names for the level, the power state and the health.
        /// </summary>
        public string GetChargeCounter()
        {
            return batteryLevel;
        }

        public string GetBatteryState()
        {
            return powerState;
        }

        public string GetBatteryHealth()
        {
            return batteryHealth;
        }
    }
}
