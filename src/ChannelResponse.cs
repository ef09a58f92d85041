/*
 * Turns a device reply into a channel, its raw range text and a numeric value, checking sender,
 * status and field layout before any of it is exposed. Both constructors pass the sentence or its
 * parts to the base class and then run Validate. Validate can clear ParsedOk but cannot restore it
 * once the base has marked a parse bad. The getters read the parsed fields only while ParsedOk
 * holds, and otherwise return -1 or an empty string. Subclass constructors run this Validate first
 * and add their own stricter checks after it.
 */
namespace AliasEditor {
    internal class ChannelResponse : DeviceMessageEventArgs {
        /// <summary>
        /// Inclusive bounds on the first number of a two-part range; the second number, the
        /// channel, has no bound.
        /// </summary>
        private const int RangeMinimum = 1;

        private const int RangeMaximum = 30;

        private const int MinimumFieldCount = 3;

        /// <summary>
        /// Set by Validate and read only through the guarded getters, since a failed parse can
        /// leave these partly filled.
        /// </summary>
        protected int ChannelNumber;

        protected string Range;

        protected int Value;

        public ChannelResponse(DeviceMessageEventArgs message) :
                base(message.Sentence) {
            ReceivedTime = message.Timestamp;
            Validate();
        }
        public ChannelResponse(string messageType, string deviceId,
                string status, System.Collections.Generic.List<string> fields) : base(
                messageType, deviceId, status, fields) {
            Validate();
        }

        public int Channel {
            get {
                if (!ParsedOk) {
                    return -1;
                }
                return ChannelNumber;
            }
        }

        public string ValueText {
            get {
                if (!ParsedOk) {
                    return string.Empty;
                }
                return Value.ToString();
            }
        }

        public string RangeText {
            get {
                if (!ParsedOk) {
                    return string.Empty;
                }
                return Range;
            }
        }

        public string ValueLabel {
            get {
                if (!ParsedOk) {
                    return string.Empty;
                }
                return Value.ToString();
            }
        }

        /// <summary>
        /// The device id a reply must carry: the IDAS radio's here, the P25 radio's in
        /// NumericResponse.
        /// </summary>
        protected virtual string ExpectedDeviceId {
            get { return StringTable.ReadString(561); }
        }

        private void Validate() {
            if (!ParsedOk) {
                return;
            }
            // The sender must be ExpectedDeviceId, which subclasses can override, while the status
            // only has to start with the table entry.
            if ((DeviceId != ExpectedDeviceId) || !Status.StartsWith(StringTable.ReadString(478))) {
                ParsedOk = false;
                return;
            }
            if (ExtraFields.Count < MinimumFieldCount) {
                ParsedOk = false;
                return;
            }
            // Field 0 must be one of two table entries; the subclasses' building constructors put
            // the first one there.
            if ((ExtraFields[0] != StringTable.ReadString(539))&& (ExtraFields[0] != StringTable.ReadString(544))) {
                ParsedOk = false;
                return;
            }
            // Field 1 is either a plain channel number or a start and channel pair, and its raw
            // text is kept as Range in both cases.
            Range = ExtraFields[1];
            if (Range.Contains(StringTable.ReadString(551))) {
                // When the delimiter check passes, a field like 5-12 splits into start 5, inside 1
                // to 30, and channel 12; 0-12 and 31-12 fail on the start, and 3-4-5 fails for
                // having three parts.
                string[] parts = Range.Split(new char[] {
                            '-'
                        });
                if (parts.Length == 2) {
                    int rangeStart;
                    if (!int.TryParse(parts[0], out rangeStart) || (rangeStart < RangeMinimum) || (rangeStart > RangeMaximum)) {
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
            // Field 2 is the value, and text that is not an integer clears ParsedOk even when the
            // channel parsed.
            if (!int.TryParse(ExtraFields[2], out Value)) {
                ParsedOk = false;
                return;
            }
            ParsedOk = true;
        }
    }
}
