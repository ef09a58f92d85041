using System;
using System.Collections.Generic;

namespace AliasEditor
{
    /// <summary>
    /// Event data for a device; fields left unset by the raiser stay null or false.
    /// </summary>
    internal class DeviceEventArgs : EventArgs
    {
        public string Title;

        public NotificationKind Device;

        public bool IsHandled;

        public ConnectionState Options;

        public ParsedRecord Record;

        public List<ParsedRecord> Records;

        public string Note;
    }
}
