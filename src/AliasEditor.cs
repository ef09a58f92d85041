/*
 * Exposes a license record's raw bytes and a Base64 view of them, and parses or builds three kinds
 * of numeric license response. It also carries byte blocks and flags in event arguments, records
 * chunk numbers from device messages, and decodes payload streams. Writes to LicenseRecord data
 * keep the DataPresent flag in step with RawData, so HasData and the Base64 getter stay consistent
 * with the bytes. Each response class validates its status and exact field count after
 * construction, and its field getters return empty text unless that check passed. PayloadDecoder
 * reads a small header and then optionally DES-decrypts and/or inflates the rest, reusing two
 * static buffers that the synchronized path guards with a lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace AliasEditor
{
    internal partial class LicenseRecord
    {
        /// <summary>
        /// The getter calls EnsureLoaded first and then hands back RawData itself, so a caller that
        /// edits the returned array edits the record.
        /// </summary>
        public byte[] Data
        {
            get
            {
                bool loaded = EnsureLoaded();
                return RawData;
            }

            // Requires IsInitialized. A null or empty array clears RawData and the DataPresent
            // flag. Any other array is stored as given and sets the flag, so HasData always
            // matches whether non-empty data is held.
            set
            {
                if (!IsInitialized)
                {
                    throw new InvalidOperationException(StringTable.ReadString(71845));
                }
                if (value == null || value.Length == 0)
                {
                    RawData = null;
                    Flags &= ~LicenseFlags.DataPresent;
                    return;
                }

                RawData = value;
                Flags |= LicenseFlags.DataPresent;
            }
        }

        /// <summary>
        /// The getter returns an empty string when the DataPresent flag is clear, instead of
        /// encoding a null array.
        /// </summary>
        public string DataBase64
        {
            get
            {
                bool loaded = EnsureLoaded();
                if (HasData)
                    return Convert.ToBase64String(RawData);
                else
                    return string.Empty;
            }

            set
            {
                if (!IsInitialized)
                {
                    throw new InvalidOperationException(StringTable.ReadString(71845));
                }
                // Unlike the Data setter, a null or empty string leaves the current data unchanged
                // rather than clearing it.
                if (value == null || value.Length == 0)
                {
                    return;
                }

                // Invalid Base64 throws FormatException here. Valid input goes through the Data
                // setter, so the flag update happens in one place.
                byte[] decoded = Convert.FromBase64String(value);
                Data = decoded;
            }
        }

        /// <summary>
        /// Reads only the flag, which the Data setter keeps in step with RawData.
        /// </summary>
        public bool HasData
        {
            get
            {
                bool loaded = EnsureLoaded();
                return (Flags & LicenseFlags.DataPresent) != 0;
            }
        }

        /// <summary>
        /// Any exception, including one from ComputeExpectedData or a null RawData, makes the
        /// result false. Otherwise it compares lengths and then each byte; for example, {1,2}
        /// against expected {1,3} fails at index 1.
        /// </summary>
        public virtual bool Verify()
        {
            try
            {
                byte[] expected = ComputeExpectedData();
                if (RawData.Length != expected.Length)
                {
                    return false;
                }

                for (int i = 0; i < RawData.Length; i++)
                {
                    if (expected[i] != RawData[i])
                    {
                        return false;
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Tests single-bit values 1, 2, 4 … 67108864 (bits 0 to 26) against Features. For each set
        /// bit it appends the enum name, a separator and either the feature's error message or a
        /// default text, with a delimiter between entries. For example, Features = 5 gives two
        /// entries, for bits 1 and 4. Bits above 26 are never reported.
        /// </summary>
        public string DescribeFeatures()
        {
            var sb = new StringBuilder();
            for (int i = 1; i <= 67108864; i *= 2) // Począwszy od 1
            {
                if ((i & (int)Features) != 0)
                {
                    if (sb.Length > 0) sb.Append(StringTable.ReadString(77642));
                    // Casting a lone bit to the enum gives its member name when one is defined;
                    // otherwise ToString yields the number as text.
                    sb.Append(((LicenseFeatures)i).ToString());
                    sb.Append(StringTable.ReadString(25051));
                    var ex = GetFeatureError((LicenseFeatures)i);
                    if (ex != null && !string.IsNullOrEmpty(ex.Message))
                        sb.Append(ex.Message);
                    else
                        sb.Append(StringTable.ReadString(77647));
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// A response whose status must equal one table entry and which must carry exactly five extra
    /// fields, with the product name at index 3 and the version at index 4.
    /// </summary>
    internal class BasicLicenseMessage : NumericResponse
    {
        public string DefaultEdition { get { return StringTable.ReadString(551); } }

        public string DefaultChannel { get { return StringTable.ReadString(551); } }

        private const int ExpectedFieldCount = 5;
        /// <summary>
        /// ValidateFields can only keep or clear ParsedOk: if the base left it false, it stays
        /// false.
        /// </summary>
        public BasicLicenseMessage(DeviceMessageEventArgs message) : base(message)
        {
            ReceivedTime = message.Timestamp;
            ValidateFields();
        }

        /// <summary>
        /// Builds five fields (a fixed marker, code, number, product, version) under the same
        /// status entry that ValidateFields checks, so a composed message matches
        /// ExpectedFieldCount.
        /// </summary>
        public BasicLicenseMessage(int code, int number, string productName, string version)
            : base(StringTable.ReadString(301), StringTable.ReadString(532), StringTable.ReadString(517), new List<string> { StringTable.ReadString(539), code.ToString(), number.ToString(), productName, version })
        {
            ValidateFields();
        }

        public string ProductName
        {
            // The count check guards the index separately from ValidateFields, so the getter
            // cannot throw even if ParsedOk was set elsewhere.
            get { return (ParsedOk && ExtraFields.Count > 3 ? ExtraFields[3] : string.Empty); }
        }

        public string Version
        {
            get { return (ParsedOk && ExtraFields.Count > 4 ? ExtraFields[4] : string.Empty); }
        }

        /// <summary>
        /// Example: a message with the right status but six extra fields ends with ParsedOk false,
        /// and every getter then returns an empty string.
        /// </summary>
        private void ValidateFields()
        {
            if (!ParsedOk)
                return;

            if (Status != StringTable.ReadString(517))
                ParsedOk = false;
            else if (ExtraFields.Count != ExpectedFieldCount)
                ParsedOk = false;
            else
                ParsedOk = true;
        }
    }

    /// <summary>
    /// Same scheme as the five-field response, but with its own status entry and seven fields,
    /// adding the edition at index 5 and the channel at index 6.
    /// </summary>
    internal class ExtendedLicenseMessage : NumericResponse
    {
        private const int ExpectedFieldCount = 7;

        public ExtendedLicenseMessage(DeviceMessageEventArgs message) : base(message)
        {
            ReceivedTime = message.Timestamp;
            ValidateFields();
        }

        public ExtendedLicenseMessage(int code, int number, string productName, string version, string edition, string channel)
            : base(StringTable.ReadString(301), StringTable.ReadString(532), StringTable.ReadString(496), new List<string> { StringTable.ReadString(539), code.ToString(), number.ToString(), productName, version, edition, channel })
        {
            ValidateFields();
        }

        public string ProductName
        {
            get { return (ParsedOk && ExtraFields.Count > 3 ? ExtraFields[3] : string.Empty); }
        }

        public string Version
        {
            get { return (ParsedOk && ExtraFields.Count > 4 ? ExtraFields[4] : string.Empty); }
        }

        public string Edition
        {
            get { return (ParsedOk && ExtraFields.Count > 5 ? ExtraFields[5] : string.Empty); }
        }

        public string Channel
        {
            get { return (ParsedOk && ExtraFields.Count > 6 ? ExtraFields[6] : string.Empty); }
        }

        /// <summary>
        /// Returns the channel only when the edition equals one particular table entry. Trim
        /// removes every leading and trailing double quote, so "\"abc\"" becomes abc; otherwise the
        /// result is empty.
        /// </summary>
        public string QuotedChannel
        {
            get
            {
                if (ParsedOk)
                    if (Edition == StringTable.ReadString(554))
                        if (ExtraFields.Count > 6)
                            return ExtraFields[6].Trim('"');
                return string.Empty;
            }
        }

        private void ValidateFields()
        {
            if (!ParsedOk)
                return;

            if (Status != StringTable.ReadString(496))
                ParsedOk = false;
            else if (ExtraFields.Count != ExpectedFieldCount)
                ParsedOk = false;
            else
                ParsedOk = true;
        }
    }

    /// <summary>
    /// Same layout as BasicLicenseMessage but checked against a different status entry, so a
    /// message carrying the other status fails validation here.
    /// </summary>
    internal class ShortLicenseMessage : NumericResponse
    {
        private const int ExpectedFieldCount = 5;

        public ShortLicenseMessage(DeviceMessageEventArgs message) : base(message)
        {
            ReceivedTime = message.Timestamp;
            ValidateFields();
        }

        public ShortLicenseMessage(int code, int number, string productName, string version)
            : base(StringTable.ReadString(301), StringTable.ReadString(532), StringTable.ReadString(483), new List<string> { StringTable.ReadString(539), code.ToString(), number.ToString(), productName, version })
        {
            ValidateFields();
        }

        public string ProductName
        {
            get { return (ParsedOk && ExtraFields.Count > 3 ? ExtraFields[3] : string.Empty); }
        }

        public string Version
        {
            get { return (ParsedOk && ExtraFields.Count > 4 ? ExtraFields[4] : string.Empty); }
        }

        private void ValidateFields()
        {
            if (!ParsedOk)
                return;

            if (Status != StringTable.ReadString(483))
                ParsedOk = false;
            else if (ExtraFields.Count != ExpectedFieldCount)
                ParsedOk = false;
            else
                ParsedOk = true;
        }
    }

    /// <summary>
    /// Passes two byte blocks to handlers and exposes writable Handled and Continue flags. The
    /// blocks are read-only through the properties, but the internal fields can still be set
    /// directly.
    /// </summary>
    internal class ValidationEventArgs : EventArgs
    {
        internal bool HandledFlag;
        internal bool ContinueFlag;

        /// <summary>
        /// The arrays are held by reference, so every handler sees and can change the same bytes.
        /// </summary>
        internal byte[] PrimaryBlock;
        internal byte[] SecondaryBlock;
        internal ValidationEventArgs(byte[] primaryBlock, byte[] secondaryBlock)
        {
            this.PrimaryBlock = primaryBlock;
            this.SecondaryBlock = secondaryBlock;
        }

        public bool Handled
        {
            get { return HandledFlag; }
            set { HandledFlag = value; }
        }

        public byte[] PrimaryData
        {
            get { return PrimaryBlock; }
        }

        public byte[] SecondaryData
        {
            get { return SecondaryBlock; }
        }

        public bool Continue
        {
            get { return ContinueFlag; }
            set { ContinueFlag = value; }
        }

    }

    internal class PayloadDecoder
    {
        /// <summary>
        /// Serializes DecodeSynchronized, because the shared static buffers are reset and refilled
        /// on every decode.
        /// </summary>
        private static readonly object SyncRoot = new object();
        private static readonly int DecryptCapacity = int.MaxValue;
        private static readonly int InflateCapacity = int.MinValue;

        /// <summary>
        /// Both buffers are reused across calls. Results reach callers through
        /// MemoryStream.ToArray, which copies, so a later decode does not change an earlier result.
        /// </summary>
        private static readonly MemoryStream DecryptBuffer = new MemoryStream(0);
        private static readonly MemoryStream InflateBuffer = new MemoryStream(0);

        static PayloadDecoder()
        {
        }

        /// <summary>
        /// Finds the 16 hex digits after "PublicKeyToken=", parses them as a 64-bit value and
        /// reverses BitConverter's little-endian bytes, so the bytes come out in text order. For
        /// example, 0123456789abcdef gives 01 23 … EF. It returns null when there is no token, when
        /// the token is "null", or on any exception.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;
                int pos = fullName.IndexOf("PublicKeyToken=");
                if (pos < 0) { pos = fullName.IndexOf("publickeytoken="); }
                if (pos < 0) return null;
                // Skips the 15 characters of the "PublicKeyToken=" prefix.
                pos += 15;
                if (fullName[pos] == 'n' || fullName[pos] == 'N') // If "null"
                    return null;
                string hex = fullName.Substring(pos, 16);
                long val = long.Parse(hex, NumberStyles.HexNumber);
                byte[] bytes = BitConverter.GetBytes(val);
                Array.Reverse(bytes);
                return bytes;
            }
            catch { } // Ignore
            return null;
        }

        internal static byte[] DecodeSynchronized(Stream source)
        {
            byte[] result;
            lock (SyncRoot)
            {
                result = DecodeStream(97L, source);
            }
            return result;
        }

        /// <summary>
        /// Any exception from the locked path leads to a direct DecodeStream call that does not
        /// take the lock.
        /// </summary>
        internal static byte[] DecodeWithFallback(long seed, Stream source)
        {
            try
            {
                return DecodeSynchronized(source);
            }
            catch
            {
                return DecodeStream(97L, source);
            }
        }

        /// <summary>
        /// Header layout: three skipped bytes, then a mode byte whose complement selects the
        /// stages, bit 2 for DES and bit 8 for deflate. For example, 0xF5 complements to 0x0A, so
        /// the payload is decrypted and then inflated. 0xFF selects neither stage, and end of
        /// stream (-1) also gives no stages.
        /// </summary>
        internal static byte[] DecodeStream(long seed, object source)
        {
            Stream stream = source as Stream;
            Stream payloadStream = stream;
            MemoryStream memoryStream = null;
            for (int i = 1; i < 4; i++)
            {
                stream.ReadByte();
            }
            ushort mode = (ushort)stream.ReadByte();
            mode = (ushort)~mode;
            if ((mode & 2) != 0)
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] iv = new byte[8];
                // With decryption on, an 8-byte IV and an 8-byte key follow the mode byte, so the
                // ciphertext starts at offset 20.
                stream.Read(iv, 0, 8);
                des.IV = iv;
                byte[] key = new byte[8];
                stream.Read(key, 0, 8);
                bool zero = true;
                foreach (byte b in key)
                    if (b != 0)
                    {
                        zero = false;
                        break;
                    }
                // When the key field is all zero bytes, the key comes from the executing
                // assembly's public key token instead.
                if (zero)
                {
                    key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                des.Key = key;
                if (DecryptBuffer == null)
                {
                    if (DecryptCapacity == int.MaxValue)
                    {
                        DecryptBuffer.Capacity = (int)stream.Length;
                    }
                    else
                    {
                        DecryptBuffer.Capacity = DecryptCapacity;
                    }
                }
                // Emptying the shared buffer stops bytes from a previous decode from being
                // appended to this one.
                DecryptBuffer.Position = 0L;
                DecryptBuffer.SetLength(0);
                ICryptoTransform decryptor = des.CreateDecryptor();
                int inputBlockSize = decryptor.InputBlockSize;
                byte[] outputBuffer = new byte[decryptor.OutputBlockSize];
                byte[] inputBuffer = new byte[decryptor.InputBlockSize];
                int i = (int)stream.Position;
                int count;
                // Feeds whole blocks only while more than one block remains, leaving the last
                // block for TransformFinalBlock, which removes padding. Example: length 36 from
                // offset 20 transforms one block (i = 28), and the final 8 bytes go to
                // TransformFinalBlock.
                while (i + inputBlockSize < stream.Length)
                {
                    stream.Read(inputBuffer, 0, inputBlockSize);
                    count = decryptor.TransformBlock(inputBuffer, 0, inputBlockSize, outputBuffer, 0);
                    DecryptBuffer.Write(outputBuffer, 0, count);
                    i += inputBlockSize;
                }

                stream.Read(inputBuffer, 0, (int)(stream.Length - i));
                byte[] finalBlock = decryptor.TransformFinalBlock(inputBuffer, 0, (int)(stream.Length - i));
                DecryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                // The decrypted buffer is rewound so the inflate stage, if selected, reads it from
                // the start.
                payloadStream = DecryptBuffer;
                payloadStream.Position = 0L;
                memoryStream = DecryptBuffer;
            }
            // Without decryption, the deflate data is read straight from the source stream,
            // starting just after the mode byte at offset 4.
            if ((mode & 8) != 0)
            {
                if (InflateBuffer == null)
                {
                    if (InflateCapacity == int.MinValue)
                    {
                        InflateBuffer.Capacity = (int)payloadStream.Length * 2;
                    }
                    else
                    {
                        InflateBuffer.Capacity = InflateCapacity;
                    }
                }

                InflateBuffer.Position = 0L;
                InflateBuffer.SetLength(0);
                DeflateStream deflateStream = new DeflateStream(payloadStream, CompressionMode.Decompress);
                // Reads in 1000-byte chunks and stops after the first read that returns fewer than
                // 1000 bytes.
                int chunkSize = 1000;
                byte[] chunk = new byte[chunkSize];
                int count;
                do
                {
                    count = deflateStream.Read(chunk, 0, chunkSize);
                    if (count > 0)
                    {
                        InflateBuffer.Write(chunk, 0, count);
                    }
                }
                while (count >= chunkSize);

                memoryStream = InflateBuffer;
            }
            if (memoryStream != null)
            {
                return memoryStream.ToArray();
            }
            // When neither stage ran, the rest of the stream after the four header bytes is
            // returned unchanged.
            byte[] remaining = new byte[stream.Length - stream.Position];
            stream.Read(remaining, 0, remaining.Length);
            return remaining;
        }
    }

    /// <summary>
    /// Accepts only valid messages from one device id whose first extra field is a fixed marker.
    /// The second field is either split on '-' into two parts, where parts "4" and "2" give slot 2,
    /// or parsed whole as the slot number. The slot must be positive and not already present.
    /// Duplicates or bad input return false and leave the dictionary unchanged.
    /// </summary>
    internal class SlotRegistry
    {
        public static bool TryAddSlot(DeviceMessageEventArgs message, Dictionary<int, string> slots)
        {
            int chunkCount;
            int chunkNo;

            // The null test comes first, so the later member reads never run against a null
            // message.
            if (message == null || message.IsValid == false || message.DeviceId != StringTable.ReadString(561))
                return false;

            if (message.ExtraFields.Count >= 2)
            {
                if (message.ExtraFields[0] == StringTable.ReadString(539))
                {
                    chunkNo = -1;
                    chunkCount = -1;
                    var element = message.ExtraFields[1];
                    if (element.Contains(StringTable.ReadString(551)))
                    {
                        var elements = element.Split('-');
                        if (elements.Length == 2)
                        {
                            Int32.TryParse(elements[0], out chunkCount);
                            if (Int32.TryParse(elements[1], out chunkNo) && chunkNo > 0)
                                if (!slots.ContainsKey(chunkNo))
                                {
                                    slots.Add(chunkNo, String.Empty);
                                    return true;
                                }
                        }
                    }
                    else if (Int32.TryParse(element, out chunkNo) && chunkNo > 0)
                    {
                        if (!slots.ContainsKey(chunkNo))
                        {
                            slots.Add(chunkNo, String.Empty);
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Carries one payload array that handlers can read or replace through the setter, plus a
    /// Continue flag.
    /// </summary>
    internal class PayloadEventArgs2 : EventArgs
    {
        internal bool ContinueFlag;

        internal byte[] PayloadBlock;
        internal PayloadEventArgs2(byte[] payloadBlock)
        {
            this.PayloadBlock = payloadBlock;
        }

        public byte[] Payload
        {
            get { return PayloadBlock; }
            set { PayloadBlock = value; }
        }

        public bool Continue
        {
            get { return ContinueFlag; }
            set { ContinueFlag = value; }
        }

    }
}
