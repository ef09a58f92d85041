/*
 * Groups fixed serial-link parameters: line speed and default port, channel numbers, read and
 * write codes, command and tag strings, 16-bit addresses and slot codes, and a device id and
 * payload limit. Every member except PacketFormat is a compile-time constant. PacketFormat is read
 * from the string table during type initialization instead.
 */
namespace AliasEditor
{
    internal class SerialSettings
    {
        public const int BaudRate = 4800;
        public const string DefaultPort = "COM1";
        public const int ChannelA = 1;
        public const int ChannelB = 2;
        public const byte ReadCode = 0x02;
        public const byte WriteCode = 0x03;
        public const byte Separator = 0x2C;
        public const string SetCommand = "SET";
        public const string GetCommand = "GET";
        public const string NotifyCommand = "NTF";
        public const string NackTag = "NG";
        public const string UiTag = "UI";
        public const string KeyTag = "KEY";
        public const string EepromTag = "EE";
        public const string SpecialF1Tag = "F1";
        public const ushort ReadAddress = 0x3768;
        public const ushort WriteAddress = 0x3770;
        public const byte DeviceId = 0x77;
        public const byte MaxPayload = 0xC0;
        public const byte NullByte = 0x00;
        public const ushort SlotZero = 0x3030;
        public const ushort SlotOne = 0x3031;
        public const ushort SlotTwo = 0x3032;
        internal static readonly string PacketFormat = StringTable.ReadString(47914);
    }
}
