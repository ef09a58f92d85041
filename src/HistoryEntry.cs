using System;

namespace AliasEditor
{
    /// <summary>
    /// One received report kept by the P25 and IDAS monitors: Item1 is the emergency flag and
    /// Item2 the validated message (a Basic/Short/ExtendedLicenseMessage for P25, a
    /// PortRange/Status/ExtendedResponse for IDAS).
    /// </summary>
    internal class HistoryEntry : Tuple<bool, DeviceMessageEventArgs>
    {
        public HistoryEntry(bool emergency, DeviceMessageEventArgs message) : base(emergency, message)
        {
        }
    }
}
