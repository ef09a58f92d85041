/*
 * Holds a packet made of a 16-bit length field followed by raw payload bytes. It turns the packet
 * into bytes through BigEndianWriter and back through BigEndianReader. It also carries text key
 * prefixes, an "ok" value and a CRLF line terminator as constants.
 */
using System;
using System.Linq;

namespace AliasEditor
{
    internal class DevicePacket
    {
        public const string LineTerminator = "\r\n";
        public const string AuthKey = "auth=";
        public const string TnKey = "tn=";
        public const string UserIdKey = "uid=";
        public const string TypeKey = "type=";
        public const string AntKey = "ant=";
        public const string RegKey = "reg=";
        public const string StatusKey = "sts=";
        public const string Gps1Key = "gps1=";
        public const string GpsTypeKey = "g_type=";
        public const string OkValue = "ok";
        public ushort payloadLength;
        public byte[] payload;
        public DevicePacket()
        {
        }

        /// <summary>
        /// Writes the stored length field first and then the payload, if one is set. The length is
        /// never derived from the payload, so a caller that changes payload must set payloadLength
        /// to match for Decode to read the same bytes back.
        /// </summary>
        public byte[] Encode()
        {
            using (var stream = new System.IO.MemoryStream())
            {
                using (var writer = new BigEndianWriter(stream))
                {
                    writer.Write(payloadLength);
                    if (payload != null)
                    {
                        writer.Write(payload);
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads into a new packet and leaves this instance untouched. The length read first
        /// decides how many payload bytes are taken.
        /// </summary>
        public DevicePacket Decode(byte[] data)
        {
            var packet = new DevicePacket();
            using (var stream = new System.IO.MemoryStream(data))
            using (var reader = new BigEndianReader(stream))
            {
                packet.payloadLength = reader.ReadUInt16();
                packet.payload = reader.ReadBytes(packet.payloadLength);
            }
            return packet;
        }

        /// <summary>
        /// Gets the size by encoding in full: a 5-byte payload gives 2 + 5 = 7 bytes, and a null
        /// payload gives 2.
        /// </summary>
        public int GetEncodedSize()
        {
            return Encode().Count();
        }
    }
}
