using System;
using System.IO;

namespace AliasEditor
{
    /// <summary>
    /// BinaryWriter that writes a ushort most significant byte first, as DevicePacket's length.
    /// </summary>
    internal class BigEndianWriter : BinaryWriter
    {
        public BigEndianWriter(Stream stream) : base(stream)
        {
        }

        public override void Write(ushort value)
        {
            base.Write((byte)(value >> 8));
            base.Write((byte)value);
        }
    }

    /// <summary>
    /// BinaryReader that reads a ushort most significant byte first. Fewer than two bytes left
    /// throws EndOfStreamException.
    /// </summary>
    internal class BigEndianReader : BinaryReader
    {
        public BigEndianReader(Stream stream) : base(stream)
        {
        }

        public override ushort ReadUInt16()
        {
            byte[] bytes = ReadBytes(2);
            if (bytes.Length < 2)
            {
                throw new EndOfStreamException();
            }
            return (ushort)((bytes[0] << 8) | bytes[1]);
        }
    }
}
