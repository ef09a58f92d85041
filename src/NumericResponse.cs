namespace AliasEditor {
    /// <summary>
    /// P25 reply carrying a talk group (or talk-group range), a unit id and extra fields; the twin
    /// of ChannelResponse for the P25 device id. ParsedOk stays true only when every check in
    /// Validate passes.
    /// </summary>
    internal class NumericResponse : DeviceMessageEventArgs {
        private const int RangeMaximum = 30;

        protected int ChannelNumber;

        protected string Range;

        protected int Value;

        public NumericResponse(DeviceMessageEventArgs message) :
                base(message.Sentence) {
            ReceivedTime = message.Timestamp;
            Validate();
        }
        public NumericResponse(string messageType, string deviceId,
                string status, System.Collections.Generic.List<string> fields) : base(
                messageType, deviceId, status, fields) {
            Validate();
        }

        /// <summary>
        /// The talk group; -1 whenever parsing failed.
        /// </summary>
        public int MajorVersion {
            get {
                if (!ParsedOk) {
                    return -1;
                }
                return ChannelNumber;
            }
        }

        /// <summary>
        /// The unit id as text; empty whenever parsing failed.
        /// </summary>
        public string MinorVersionText {
            get {
                if (!ParsedOk) {
                    return string.Empty;
                }
                return Value.ToString();
            }
        }

        private void Validate() {
            if (!ParsedOk) {
                return;
            }
            if ((DeviceId != StringTable.ReadString(532)) || !Status.StartsWith(StringTable.ReadString(478))) {
                ParsedOk = false;
                return;
            }
            if (ExtraFields.Count < 3) {
                ParsedOk = false;
                return;
            }
            if ((ExtraFields[0] != StringTable.ReadString(539)) && (ExtraFields[0] != StringTable.ReadString(544))) {
                ParsedOk = false;
                return;
            }
            Range = ExtraFields[1];
            if (Range.Contains(StringTable.ReadString(551))) {
                string[] parts = Range.Split(new char[] { '-' });
                if (parts.Length == 2) {
                    int rangeStart;
                    if (!int.TryParse(parts[0], out rangeStart) || (rangeStart < 1) || (rangeStart > RangeMaximum)) {
                        ParsedOk = false;
                        return;
                    }
                    if (!int.TryParse(parts[1], out ChannelNumber)) {
                        ParsedOk = false;
                        return;
                    }
                }
                else {
                    ParsedOk = false;
                    return;
                }
            }
            else if (!int.TryParse(Range, out ChannelNumber)) {
                ParsedOk = false;
                return;
            }
            if (!int.TryParse(ExtraFields[2], out Value)) {
                ParsedOk = false;
                return;
            }
            ParsedOk = true;
        }
    }
}
