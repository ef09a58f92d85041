namespace AliasEditor
{
    using System;
    using System.Numerics;

    /// <summary>
    /// The RSA operation with a key laid out as in KeyParameters: data ^ exponent mod modulus.
    /// Numbers are read and written big-endian and the result has no leading zero bytes, which is
    /// why CryptoHelper keeps the hashes it compares from starting with zero.
    /// </summary>
    internal static class CipherTransform
    {
        public static byte[] Encrypt(byte[] data, byte[] key)
        {
            return Transform(data, key);
        }

        public static byte[] Decrypt(byte[] data, byte[] key)
        {
            return Transform(data, key);
        }

        private static byte[] Transform(byte[] data, byte[] key)
        {
            KeyParameters parameters = KeyParameters.FromBytes(key);
            BigInteger result = BigInteger.ModPow(ToInteger(data), ToInteger(parameters.Exponent), ToInteger(parameters.Modulus));
            byte[] bytes = result.ToByteArray();
            int length = bytes.Length;
            while (length > 1 && bytes[length - 1] == 0)
                length--;
            byte[] bigEndian = new byte[length];
            for (int i = 0; i < length; i++)
                bigEndian[i] = bytes[length - 1 - i];
            return bigEndian;
        }

        private static BigInteger ToInteger(byte[] bigEndian)
        {
            // One extra zero byte at the top keeps the number positive.
            byte[] littleEndian = new byte[bigEndian.Length + 1];
            for (int i = 0; i < bigEndian.Length; i++)
                littleEndian[i] = bigEndian[bigEndian.Length - 1 - i];
            return new BigInteger(littleEndian);
        }
    }
}
