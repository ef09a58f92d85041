/*
 * Builds the byte form of a write-value command: a fixed four-byte header, a write byte, a
 * two-byte radio id, two zero auxiliary bytes, a command byte, a two-byte action and an end byte,
 * 13 bytes in all. SetPayload should run before ToBytes, because the constructor leaves bCommand
 * at zero and the arrays filled with zeros. ToBytes then writes the fields in exactly that order.
 */
using System;
using System.IO;

namespace RadioDiscoveryTool
{
    [Serializable()]
    class ProgCmdBaseMsg
    {
        internal byte[] baHeader = {0xFE, 0xFE, 0xEE, 0xEF};

        public ProgCmdBaseMsg()
        {
        }
    }

    [Serializable()]
    class ProgCmdWriteValue : ProgCmdBaseMsg
    {
        internal byte bWriteCmd;
        internal byte[] baRadioId;
        internal byte[] baAux;
        internal byte bCommand;
        internal byte[] baAction;
        internal byte bEnd;

        internal ProgCmdWriteValue()
        {
            baRadioId = new byte[2];
            baAux = new byte[2];
            bWriteCmd = 0xE8;
            bEnd = 0xFD;
            baAction = new byte[2];
        }

        internal void SetPayload(ushort radioId, byte command, ushort action)
        {
            bCommand = command;
            baAux = BitConverter.GetBytes((UInt16) 0);
            baAction = BitConverter.GetBytes(action);
            baRadioId = BitConverter.GetBytes(radioId);

            // Reversing on little-endian hosts makes every 16-bit field big-endian, so radioId
            // 0x1234 is written as 0x12 then 0x34 on any host.
            if (BitConverter.IsLittleEndian == true)
            {
                Array.Reverse(baAux);
                Array.Reverse(baAction);
                Array.Reverse(baRadioId);
            }
        }

        internal byte[] ToBytes()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write(baHeader);
                writer.Write(bWriteCmd);
                writer.Write(baRadioId);
                writer.Write(baAux);
                writer.Write(bCommand);
                writer.Write(baAction);
                writer.Write(bEnd);
                return stream.ToArray();
            }
        }
    }
}
