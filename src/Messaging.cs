using AliasEditor;

namespace RadioDiscoveryTool.VEPG4Interface.Messaging
{
    /// <summary>
    /// A message UdpDiscoveryClient queues for sending; it sends the bytes Serialize gives.
    /// </summary>
    internal abstract class MessageBase
    {
        public abstract byte[] Serialize();
    }

    /// <summary>
    /// The authorization GpsConnectionManager sends: the MD5 of the user name and password,
    /// framed as a DevicePacket (2-byte big-endian length, then the 16 bytes).
    /// </summary>
    internal class TXPkt_Authorization : MessageBase
    {
        public byte[] md5Auth = new byte[16];

        public override byte[] Serialize()
        {
            DevicePacket packet = new DevicePacket();
            packet.payloadLength = (ushort)md5Auth.Length;
            packet.payload = md5Auth;
            return packet.Encode();
        }
    }
}
