using System;
using System.Collections.Generic;
using System.Globalization;

namespace AliasEditor
{
    /// <summary>
    /// One record from the LTE GPS server, read from its "key=value" lines (the keys are
    /// DevicePacket's). Every text field starts empty, never null: StatusEntry trims and searches
    /// them. The record carries no time of its own, so it is stamped when read.
    /// </summary>
    internal class ParsedRecord
    {
        /// <summary>Tenant number, the key of the alias and status lists (tn=).</summary>
        internal string Tenant = "";

        /// <summary>Unit id, the DeviceEntry key (uid=).</summary>
        internal string UnitId = "";

        /// <summary>Unit type, an index into Config.UnitNames (type=).</summary>
        internal string UnitType = "";

        internal string CreatedAtText = "";

        internal DateTime? CreatedAt;

        /// <summary>Registration, an index into Config.Headers (reg=).</summary>
        internal string Registration = "";

        /// <summary>Antenna, an index into Config.Labels (ant=).</summary>
        internal string Antenna = "";

        /// <summary>Status number (sts=).</summary>
        internal string Status = "";

        /// <summary>GPS type, an index into Config.ErrorTexts (g_type=).</summary>
        internal string GpsType = "";

        /// <summary>GPS sentence for GpsFixParser (gps1=).</summary>
        internal string GpsSentence = "";

        /// <summary>
        /// Fills this record from the lines and returns it. Lines with no known key are skipped.
        /// </summary>
        internal ParsedRecord FromLines(List<string> lines)
        {
            CreatedAt = DateTime.Now;
            CreatedAtText = CreatedAt.Value.ToString(StringTable.ReadString(45176), CultureInfo.InvariantCulture);
            foreach (string line in lines)
            {
                string text = line.Trim();
                if (text.StartsWith(DevicePacket.TnKey)) Tenant = text.Substring(DevicePacket.TnKey.Length);
                else if (text.StartsWith(DevicePacket.UserIdKey)) UnitId = text.Substring(DevicePacket.UserIdKey.Length);
                else if (text.StartsWith(DevicePacket.TypeKey)) UnitType = text.Substring(DevicePacket.TypeKey.Length);
                else if (text.StartsWith(DevicePacket.RegKey)) Registration = text.Substring(DevicePacket.RegKey.Length);
                else if (text.StartsWith(DevicePacket.AntKey)) Antenna = text.Substring(DevicePacket.AntKey.Length);
                else if (text.StartsWith(DevicePacket.StatusKey)) Status = text.Substring(DevicePacket.StatusKey.Length);
                else if (text.StartsWith(DevicePacket.GpsTypeKey)) GpsType = text.Substring(DevicePacket.GpsTypeKey.Length);
                else if (text.StartsWith(DevicePacket.Gps1Key)) GpsSentence = text.Substring(DevicePacket.Gps1Key.Length);
            }
            return this;
        }

        internal void CopyFrom(ParsedRecord other)
        {
            Tenant = other.Tenant;
            UnitId = other.UnitId;
            UnitType = other.UnitType;
            CreatedAtText = other.CreatedAtText;
            CreatedAt = other.CreatedAt;
            Registration = other.Registration;
            Antenna = other.Antenna;
            Status = other.Status;
            GpsType = other.GpsType;
            GpsSentence = other.GpsSentence;
        }
    }
}
