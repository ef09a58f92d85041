/*
 * Converts between metres and feet with one fixed factor, and formats a distance with a unit
 * suffix taken from the string table.
 */
using System;

namespace AliasEditor
{
    public static class UnitConverter
    {
        const double MetersToFeetFactor = 3.2808;

        public static string FormatDistance(double value, bool inFeet)
        {
            if (inFeet)
            {
                // Only the feet path rounds: 10 metres gives 32.808, shown as 32.81, while metres
                // are formatted unrounded.
                double feet = Math.Round(value * MetersToFeetFactor, 2);
                return feet.ToString(StringTable.ReadString(19665)) + StringTable.ReadString(19670);
            }
            return value.ToString(StringTable.ReadString(19665)) + StringTable.ReadString(19677);
        }

        public static double MetersToFeet(double meters)
        {
            return meters * MetersToFeetFactor;
        }

        public static double FeetToMeters(double feet)
        {
            return feet / MetersToFeetFactor;
        }

    }
}
