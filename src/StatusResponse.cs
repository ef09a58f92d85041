/*
 * Narrows a channel reply to one status with exactly five fields and exposes fields 3 and 4 as two
 * arguments. The base constructor's channel checks run first, and this Validate runs only if they
 * passed.
 */
namespace AliasEditor {
    internal class StatusResponse : ChannelResponse {
        private const int ExpectedFieldCount = 5;

        public StatusResponse(DeviceMessageEventArgs message) : base(
                message) {
            ReceivedTime = message.Timestamp;
            Validate();
        }
        /// <summary>
        /// Builds a reply with the device id and field-0 entry the base checks for, passing channel
        /// and value as text that the base parses back into Channel and Value.
        /// </summary>
        public StatusResponse(int channel, int value, string argumentOne,
                string argumentTwo) : base(StringTable.ReadString(301), StringTable.ReadString(561), StringTable.ReadString(483), new System.Collections.Generic.List<string>() {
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

        private void Validate() {
            if (!ParsedOk) {
                return;
            }
            if (Status != StringTable.ReadString(483)) {
                ParsedOk = false;
                return;
            }
            if (ExtraFields.Count != ExpectedFieldCount) {
                ParsedOk = false;
                return;
            }
            ParsedOk = true;
        }
    }
}
