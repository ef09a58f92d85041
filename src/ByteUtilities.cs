namespace AliasEditor
{
    using System;
    using System.Text;

    /// <summary>
    /// Byte and text helpers of the licence code. Formatted keys (CryptoHelper.ConcatToFormattedString)
    /// are hex digits in groups; DecodeText reads them back.
    /// </summary>
    internal static class ByteUtilities
    {
        public const string Base64Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

        public static bool IsNullOrEmpty(string text)
        {
            return string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// False when either array has fewer than count bytes from its offset.
        /// </summary>
        public static bool ArraysEqual(byte[] first, int firstOffset, byte[] second, int secondOffset, int count)
        {
            if (first.Length - firstOffset < count || second.Length - secondOffset < count)
                return false;
            for (int i = 0; i < count; i++)
            {
                if (first[firstOffset + i] != second[secondOffset + i])
                    return false;
            }
            return true;
        }

        public static string BytesToString(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", string.Empty);
        }

        /// <summary>
        /// Groups of groupLength characters joined by the separator; with insertBreaks each
        /// separator is followed by a line break.
        /// </summary>
        public static string InsertSeparators(string text, string separator, int groupLength, bool insertBreaks)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < text.Length; i += groupLength)
            {
                if (i > 0)
                {
                    result.Append(separator);
                    if (insertBreaks)
                        result.Append(Environment.NewLine);
                }
                result.Append(text.Substring(i, Math.Min(groupLength, text.Length - i)));
            }
            return result.ToString();
        }

        /// <summary>
        /// The reverse of InsertSeparators(BytesToString(..)) with CryptoHelper's separator: null when
        /// what is left is not an even number of hex digits.
        /// </summary>
        public static byte[] DecodeText(string text)
        {
            string digits = text.Replace(StringTable.ReadString(551), string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Trim();
            if (digits.Length % 2 != 0)
                return null;
            byte[] data = new byte[digits.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                if (!Uri.IsHexDigit(digits[2 * i]) || !Uri.IsHexDigit(digits[2 * i + 1]))
                    return null;
                data[i] = Convert.ToByte(digits.Substring(2 * i, 2), 16);
            }
            return data;
        }
    }
}
