/*
 * Event data for a fault: the exception, the link it came from, and when it was first and last
 * seen. Code in this assembly fills the internal fields, while other handlers can read only Error
 * and Origin.
 */
using System;

namespace AliasEditor
{
    internal class FaultEventArgs : EventArgs
    {
        internal Exception ErrorException;

        internal LinkType OriginLink;

        internal DateTime FirstSeenAt;

        internal DateTime LastSeenAt;

        public LinkType Origin
        {
            get
            {
                return this.OriginLink;
            }
        }

        public Exception Error
        {
            get
            {
                return this.ErrorException;
            }
        }

        internal FaultEventArgs()
        {
        }
    }
}
