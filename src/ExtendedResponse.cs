/*
 * Narrows a channel reply to one status with exactly seven fields. It exposes fields 3 to 6 as
 * four arguments and, for one marker value, field 6 without its quotes. The base constructor runs
 * the channel checks first, and this Validate runs only if those passed. The second constructor
 * uses the device id and field-0 entry the base checks for and passes channel and value as text
 * for the base to parse back.
 */
namespace AliasEditor {
    internal class ExtendedResponse : ChannelResponse {
        private const int ExpectedFieldCount = 7;

        public ExtendedResponse(DeviceMessageEventArgs message) : base(
                message) {
            ReceivedTime = message.Timestamp;
            Validate();
        }
        public ExtendedResponse(int channel, int value, string argumentOne,
                string argumentTwo, string argumentThree, string argumentFour) : base(StringTable.ReadString(301), StringTable.ReadString(561), StringTable.ReadString(496), new System.Collections.Generic.List<string>() {
                    StringTable.ReadString(539), channel.ToString(), value.ToString(), argumentOne, argumentTwo,
                            argumentThree, argumentFour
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

        public string ArgumentThree {
            get {
                if (!ParsedOk || (ExtraFields.Count <= 5)) {
                    return string.Empty;
                }
                return ExtraFields[5];
            }
        }

        public string ArgumentFour {
            get {
                if (!ParsedOk || (ExtraFields.Count <= 6)) {
                    return string.Empty;
                }
                return ExtraFields[6];
            }
        }

        /// <summary>
        /// Field 6 is returned only when ArgumentThree, which is field 5, equals the table entry,
        /// and every leading and trailing double quote is removed, so "Fire 2" becomes Fire 2.
        /// </summary>
        public string QuotedValue {
            get {
                if (ParsedOk) {
                    if (ArgumentThree == StringTable.ReadString(554)) {
                        if (ExtraFields.Count > 6) {
                            return ExtraFields[6].Trim(new char[] {
                                        '\"'
                                    });
                        }
                    }
                }
                return string.Empty;
            }
        }

        private void Validate() {
            if (!ParsedOk) {
                return;
            }
            if (Status != StringTable.ReadString(496)) {
                ParsedOk = false;
                return;
            }
            // The count must be exact, so a reply with an eighth field fails as well as a short
            // one.
            if (ExtraFields.Count != ExpectedFieldCount) {
                ParsedOk = false;
                return;
            }
            ParsedOk = true;
        }
    }
}
