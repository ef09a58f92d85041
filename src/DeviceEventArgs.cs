/*
 * Event data for a device notification: title, kind, running flag, connection state, and one or
 * several parsed records.
 */
using System;
using System.Collections.Generic;

namespace AliasEditor
{
    internal class DeviceEventArgs : EventArgs
    {
        public string Title;

        public NotificationKind Kind;

        public bool IsRunning;

        public ConnectionState State;

        public ParsedRecord Record;

        public List<ParsedRecord> Records;

        public string Note;
    }
}
