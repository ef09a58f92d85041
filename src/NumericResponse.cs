namespace AliasEditor {
    /// <summary>
    /// P25 reply carrying a talk group (or talk-group range), a unit id and extra fields: a
    /// ChannelResponse for the P25 device id, read as talk group and unit id.
    /// </summary>
    internal class NumericResponse : ChannelResponse {
        public NumericResponse(DeviceMessageEventArgs message) :
                base(message) {
        }
        public NumericResponse(string messageType, string deviceId,
                string status, System.Collections.Generic.List<string> fields) : base(
                messageType, deviceId, status, fields) {
        }

        protected override string ExpectedDeviceId {
            get { return StringTable.ReadString(532); }
        }

        /// <summary>
        /// The talk group; -1 whenever parsing failed.
        /// </summary>
        public int TalkGroup {
            get { return Channel; }
        }

        /// <summary>
        /// The unit id as text; empty whenever parsing failed.
        /// </summary>
        public string UnitIdText {
            get { return ValueText; }
        }
    }
}
