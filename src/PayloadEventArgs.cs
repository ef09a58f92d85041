/*
 * Carries a byte payload and a handled flag for an event; the public properties read and write the
 * same storage as the internal fields. The constructor keeps the array reference it is given, and
 * Handled starts false.
 */
namespace AliasEditor {
    internal class PayloadEventArgs : System.EventArgs {
        internal byte[] PayloadBytes;

        internal bool Handled = false;

        internal PayloadEventArgs(byte[] payload) {
            this.PayloadBytes = payload;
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
