using System;
using System.Net;

namespace AliasEditor
{
    /// <summary>
    /// Event data for a received packet, carrying the port, the parsed address and the
    /// payload.
    /// </summary>
    internal class PacketEventArgs : EventArgs
    {
        public uint Port;

        public IPAddress Address;

        public Rank Kind;

        public string Note;

        public byte[] Payload;
    }
}
