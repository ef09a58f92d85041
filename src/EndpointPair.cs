/*
 * Holds two FlagHolder objects whose Flag values must differ in a fixed way: the constructor
 * rejects the pair unless the left Flag is false and the right is true, and the properties return
 * the same instances.
 */
using System;
using System.Windows.Forms;
using System.Net.Security;
using System.Security.Cryptography;
using System.Management;
using System.Device.Location;
using System.Security.Cryptography.X509Certificates;

namespace AliasEditor {
    internal class EndpointPair {
        private readonly FlagHolder left;
        private readonly FlagHolder right;

        internal EndpointPair(FlagHolder
            left, FlagHolder
            right) {
            // A null holder fails on this Flag read with NullReferenceException rather than
            // ArgumentException.
            if (left.Flag) {
                throw new ArgumentException(StringTable
                    .ReadString(78970), StringTable
                    .ReadString(79013));
            }

            if (!right.Flag) {
                throw new ArgumentException(StringTable
                    .ReadString(79044), StringTable
                    .ReadString(79089));
            }

            // Fields are set only after both checks pass, so every instance holds a valid pair.
            this.left = left;
            this.right = right;
        }

        internal FlagHolder Left {
            get {
                return left;
            }
        }

        internal FlagHolder Right {
            get {
                return right;
            }
        }
    }
}
