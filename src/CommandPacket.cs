/*
 * Wraps a command sentence and accepts it only when its status matches one string table entry,
 * with a minimum field count for two message types. It can parse a received or split message, or
 * build an outgoing one from a channel, a value and some text. A built message has five fields,
 * and the last one wraps the text in a table entry on both sides. The getters return fields by
 * position and fall back to -1, an empty string or a table entry when the parse failed or the
 * field is absent.
 */
namespace AliasEditor {
    internal class CommandPacket : DeviceMessageEventArgs {
        public CommandPacket(DeviceMessageEventArgs message) :
                base(message.Sentence) {
            ReceivedTime = message.Timestamp;
            Validate();
        }
        public CommandPacket(string messageType, string deviceId,
                string status, System.Collections.Generic.List<string> fields) : base(messageType, deviceId, status,
                        fields) {
            Validate();
        }
        /// <summary>
        /// Field 0 is left empty, so the channel sits at index 1 and the value at 2, where Channel
        /// and Value read them; the status given here is the one Validate requires.
        /// </summary>
        public CommandPacket(string messageType, int channel, string value,
                string quotedText) : base(messageType, StringTable.ReadString(404), StringTable.ReadString(579), new System.Collections.Generic.List<string>() {
                    "", channel.ToString(), value, StringTable.ReadString(507), StringTable.ReadString(514)+
                            quotedText+StringTable.ReadString(514)
                }) {
            Validate();
        }

        public int Channel {
            get {
                int channel;
                // Validate does not check field 1, so a field that is not a number gives -1 too.
                if (ParsedOk && ExtraFields.Count >= 2 && int.TryParse(ExtraFields[1], out channel)) {
                    return channel;
                }
                return -1;
            }
        }

        public string Value {
            get {
                if (ParsedOk) {
                    if (ExtraFields.Count >= 3) {
                        return ExtraFields[2];
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Returns whichever field comes last, so for a packet from the five-field constructor it
        /// is the wrapped text, the same field Extra returns.
        /// </summary>
        public string LastField {
            get {
                if (ParsedOk) {
                    if (ExtraFields.Count >= 1) {
                        return ExtraFields[ExtraFields.Count - 1];
                    }
                }
                return StringTable.ReadString(570);
            }
        }

        public string Extra {
            get {
                if (ParsedOk) {
                    if (ExtraFields.Count >= 5) {
                        return ExtraFields[4];
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Message types other than the two checked below pass with any number of fields, which is
        /// why the getters still check the count themselves.
        /// </summary>
        private void Validate() {
            if (!ParsedOk) {
                return;
            }
            if (Status != StringTable.ReadString(579)) {
                ParsedOk = false;
                return;
            }
            if (MessageType == StringTable.ReadString(301)) {
                if (ExtraFields.Count < 1) {
                    ParsedOk = false;
                    return;
                }
            }
            if (MessageType == StringTable.ReadString(287)) {
                if (ExtraFields.Count < 5) {
                    ParsedOk = false;
                    return;
                }
            }
            ParsedOk = true;
        }
    }
}
