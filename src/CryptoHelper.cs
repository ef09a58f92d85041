/*
 * Signs and checks license tokens: ValidateToken decodes a record's token, splits it into payload
 * and trailing signature, and passes both to VerifySignature, which hashes the payload and
 * compares it with the signature decrypted by CipherTransform. DeriveCipherKey hashes the same way
 * but encrypts, and ConcatToBase64 or ConcatToFormattedString join data and signature into text in
 * the order ValidateToken splits. Key size, read by ReadKeyLength from the key's own bytes, sets
 * both the signature length and whether the 7-byte short hash or the full 16-byte hash is used.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.IO;
using System.Data.Odbc;

namespace AliasEditor
{
    using System;
    using System.Text;
    using System.Security;
    using System.Security.Cryptography;
    using System.Diagnostics.CodeAnalysis;

    internal class CryptoHelper
    {
        public CryptoHelper() { }

        internal static byte[] ComputeHash(string text, uint algorithm)
        {
            // Returns null instead of a hash when ByteUtilities.IsNullOrEmpty accepts the text;
            // otherwise the UTF-8 bytes are hashed.
            if (ByteUtilities.IsNullOrEmpty(text))
                return null;
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            return ComputeHash(bytes, algorithm);
        }
        /// <summary>
        /// Wraps one array as a single part so both overloads share the multi-part code below.
        /// </summary>
        internal static byte[] ComputeHash(byte[] data, uint algorithm)
        {
            byte[][] parts;
            byte[][] single = new byte[1][];
            single[0] = data;
            parts = single;
            return ComputeHash(parts, algorithm);
        }
        internal static byte[] ComputeHash(byte[][] data, uint algorithm)
        {
            byte[] hash = null;
            HashAlgorithm sha;
            HashAccumulator accumulator;
            // Id 32772 selects SHA1 (20-byte result); any other id, including the 32771 used
            // elsewhere in this class, goes through HashAccumulator into a 16-byte buffer.
            if (algorithm == 32772U)
            {
                sha = SHA1.Create();
                foreach (byte[] part in data)
                {
                    // Output buffer is the input itself, so nothing is copied elsewhere; only the
                    // running hash state matters.
                    int written = sha.TransformBlock(part, 0, part.Length, part, 0);
                }
                // Zero-length final block closes the hash; data[0] is only a placeholder buffer,
                // so data must hold at least one array.
                sha.TransformFinalBlock(data[0], 0, 0);
                hash = sha.Hash;
            }
            else
            {
                accumulator = new HashAccumulator();
                hash = new byte[16];
                foreach (byte[] part in data)
                {
                    accumulator.Update(part, 0, part.Length);
                }
                int written = accumulator.Finish(hash, 0);
            }
            return hash;
        }
        /// <summary>
        /// Returns true or throws: a failed check raises an exception, so callers never see false.
        /// On success the record receives the payload.
        /// </summary>
        internal static bool ValidateToken(LicenseRecord record, byte[] key)
        {
            int keyLength = ReadKeyLength(key);
            byte[] decoded = null;
            try
            {
                if (keyLength == 64)
                {
                    // A 64-bit key takes the ByteUtilities.DecodeText format; a null result
                    // becomes an ArgumentException, which the FormatException handler below does
                    // not wrap.
                    decoded = ByteUtilities.DecodeText(record.Token);
                    if (decoded == null)
                    {
                        throw new ArgumentException(StringTable.ReadString(78438));
                    }
                }
                else
                {
                    // Before Base64 decoding, a token ending in either suffix from StringTable has
                    // the character three or two places from its end checked: its Base64Alphabet
                    // index must be divisible by 16 or 4, else FormatException.
                    if (record.Token.EndsWith(StringTable.ReadString(78479)))
                    {
                        char padded = record.Token[record.Token.Length - 3];
                        int position = ByteUtilities.Base64Alphabet.IndexOf(padded);
                        if (position % 16 != 0)
                            throw new FormatException();
                    }
                    else
                    {
                        if (record.Token.EndsWith(StringTable.ReadString(78153)))
                        {
                            char padded = record.Token[record.Token.Length - 2];
                            int position = ByteUtilities.Base64Alphabet.IndexOf(padded);
                            if (position % 4 != 0)
                                throw new FormatException();
                        }
                    }
                    decoded = System.Convert.FromBase64String(record.Token);
                }
            }
            catch (FormatException ex)
            {
                // Any FormatException, from these checks or from FromBase64String, is rethrown as
                // a general Exception with the original as inner exception.
                throw new Exception(StringTable.ReadString(78484), ex);
            }
            // The last keyLength/8 bytes are the signature; e.g. keyLength 512 and 80 decoded
            // bytes give a 16-byte payload and 64-byte signature.
            int payloadLength = decoded.Length - keyLength / 8;
            byte[] payload = new byte[payloadLength];
            System.Buffer.BlockCopy(decoded, 0, payload, 0, payloadLength);
            byte[] signature = new byte[decoded.Length - payloadLength];
            System.Buffer.BlockCopy(decoded, payloadLength, signature, 0, signature.Length);
            bool valid = VerifySignature(payload, signature, key);
            if (valid)
                record.SetPayload(payload);
            else
                throw new Exception(StringTable.ReadString(78698));
            return valid;
        }
        internal static bool VerifySignature(byte[] data, byte[] signature, byte[] key)
        {
            byte[] decrypted = CipherTransform.Decrypt(signature, key);
            byte[] hash = null;
            // Keys up to 128 bits use the 7-byte short hash, larger keys the full 16-byte one;
            // DeriveCipherKey makes the same choice, so both sides must stay in step.
            if (ReadKeyLength(key) <= 128)
            {
                hash = ComputeShortHash(data);
            }
            else
            {
                hash = ComputeHash(data, 32771U);
            }
            int index;
            // Leading zero bytes become 1, 2, 3... up to the first non-zero byte; e.g. 00 00 5A
            // becomes 01 02 5A. DeriveCipherKey applies the identical rewrite.
            for (index = 0; index < hash.Length; index++)
            {
                if (hash[index] != 0)
                    break;
                hash[index] = (byte)(index + 1);
            }
            // Only the first hash.Length bytes of the decrypted signature are compared.
            bool matches = ByteUtilities.ArraysEqual(decrypted, 0, hash, 0, hash.Length);
            return matches;
        }
        internal static byte[] GenerateRandomBytes(int length)
        {
            byte[] bytes = new byte[length];
            RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
            // Every returned byte is non-zero.
            random.GetNonZeroBytes(bytes);
            return bytes;
        }
        internal static int ReadKeyLength(byte[] key)
        {
            // Reads a 16-bit value at bytes 1-2 in machine byte order and doubles it; e.g. bytes
            // 0x20, 0x00 on a little-endian machine give 64. The key needs at least three bytes.
            return BitConverter.ToInt16(key, 1) * 2;
        }
        internal static string ConcatToBase64(byte[] data, byte[] signature)
        {
            byte[] combined = new byte[data.Length + signature.Length];
            data.CopyTo(combined, 0);
            signature.CopyTo(combined, data.Length);
            return Convert.ToBase64String(combined);
        }
        internal static string ConcatToFormattedString(byte[] data, byte[] signature, int groupLength, bool insertBreaks)
        {
            byte[] combined = new byte[data.Length + signature.Length];
            data.CopyTo(combined, 0);
            signature.CopyTo(combined, data.Length);
            string text = ByteUtilities.BytesToString(combined);
            // Separator text comes from StringTable entry 551, inserted every groupLength
            // characters.
            text = ByteUtilities.InsertSeparators(text, StringTable.ReadString(551), groupLength, insertBreaks);
            return text;
        }
        private static byte[] ComputeShortHash(byte[] data)
        {
            byte[] hash = ComputeHash(data, 32771u);
            byte[] shortHash = new byte[7];
            int target = 0;
            // Keeps the even-indexed bytes 0 through 12 of the 16-byte hash: seven bytes, filling
            // shortHash exactly.
            for (int source = 0; source < hash.Length - 2; source += 2)
            {
                shortHash[target] = hash[source];
                target++;
            }
            return shortHash;
        }
        internal static byte[] DeriveCipherKey(byte[] key, byte[] data)
        {
            byte[] hash = null;
            if (ReadKeyLength(key) <= 128)
            {
                hash = ComputeShortHash(data);
            }
            else
            {
                hash = ComputeHash(data, 32771U);
            }
            int index;
            for (index = 0; index < hash.Length; index++)
            {
                if (hash[index] != 0)
                    break;
                hash[index] = (byte)(index + 1);
            }
            // Same hash and zero rewrite as VerifySignature, but encrypted with the key rather
            // than compared against decrypted data.
            byte[] encrypted = CipherTransform.Encrypt(hash, key);
            return encrypted;
        }
        internal static byte[] ExtractPayload(byte[] key)
        {
            KeyParameters parameters = KeyParameters.FromBytes(key);
            return parameters.ToPayload();
        }
    }

}
