namespace AliasEditor
{
    using System;

    /// <summary>
    /// A key as CryptoHelper reads it: byte 0 the key type, bytes 1-2 half the key length in bits
    /// (see CryptoHelper.ReadKeyLength), then the modulus (key length / 8 bytes) and the exponent,
    /// both big-endian.
    /// </summary>
    internal class KeyParameters
    {
        public byte[] Modulus;
        public byte[] Exponent;

        public static KeyParameters FromBytes(byte[] key)
        {
            int length = CryptoHelper.ReadKeyLength(key) / 8;
            KeyParameters parameters = new KeyParameters();
            parameters.Modulus = new byte[length];
            parameters.Exponent = new byte[key.Length - 3 - length];
            Buffer.BlockCopy(key, 3, parameters.Modulus, 0, length);
            Buffer.BlockCopy(key, 3 + length, parameters.Exponent, 0, parameters.Exponent.Length);
            return parameters;
        }

        /// <summary>
        /// The modulus: the part of the key that is the same for its public and private halves.
        /// </summary>
        public byte[] ToPayload()
        {
            return Modulus;
        }
    }
}
