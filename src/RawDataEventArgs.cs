/*
 * Carries a byte payload and a handled flag for an event. The payload starts null and is set
 * through Payload, which shares storage with the internal field, and Handled starts false.
 */
namespace AliasEditor {
    internal class RawDataEventArgs : System.EventArgs {
        internal byte[] PayloadBytes;

        internal bool Handled = false;

        public RawDataEventArgs() {
        }
        public byte[] Payload {
            get {
                return PayloadBytes;
            }
            set {
                PayloadBytes = value;
            }
        }

        public bool IsHandled {
            get {
                return Handled;
            }
            set {
                Handled = value;
            }
        }
    }
}
