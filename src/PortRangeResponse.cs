/*
 * Narrows a channel reply to one status with exactly five fields and exposes fields 3 and 4 as two
 * arguments. The base constructor's channel checks run first, and this Validate runs only if they
 * passed. The building constructor puts an entry the base accepts in field 0 and the channel and
 * value as text for it to parse back.
 */
namespace AliasEditor {
    internal class PortRangeResponse : ChannelResponse {
        private const int ExpectedFieldCount = 5;

        public PortRangeResponse(DeviceMessageEventArgs message) :
                base(message) {
            ReceivedTime = message.Timestamp;
            Validate();
        }
        public PortRangeResponse(int channel, int value, string argumentOne,
                string argumentTwo) : base(StringTable.ReadString(301), StringTable.ReadString(561), StringTable.ReadString(517), new System.Collections.Generic.List<string>() {
                    StringTable.ReadString(539), channel.ToString(), value.ToString(), argumentOne, argumentTwo
                }) {
            Validate();
        }

        public string ArgumentOne {
            get {
                if (!ParsedOk || (ExtraFields.Count <= 3)) {
                    return string.Empty;
                }
                return ExtraFields[3];
            }
        }

        public string ArgumentTwo {
            get {
                if (!ParsedOk || (ExtraFields.Count <= 4)) {
                    return string.Empty;
                }
                return ExtraFields[4];
            }
        }

        /// <summary>
        /// This is the same table entry ChannelResponse looks for in the range field, and
        /// DefaultDelimiter below returns it as well.
        /// </summary>
        public string Delimiter {
            get {
                return StringTable.ReadString(551);
            }
        }

        public string DefaultDelimiter {
            get {
                return StringTable.ReadString(551);
            }
        }

        private void Validate() {
            if (!ParsedOk) {
                return;
            }
            if (Status != StringTable.ReadString(517)) {
                ParsedOk = false;
                return;
            }
            // The count must be exact, so four fields and six fields both fail.
            if (ExtraFields.Count != ExpectedFieldCount) {
                ParsedOk = false;
                return;
            }
            ParsedOk = true;
        }
    }
}
