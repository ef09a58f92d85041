namespace AliasEditor
{
    using System.Security.Cryptography;

    /// <summary>
    /// The incremental hash CryptoHelper uses for algorithm 32771 (MD5, 16 bytes).
    /// </summary>
    internal class HashAccumulator
    {
        private readonly MD5 md5 = MD5.Create();

        public void Update(byte[] data, int offset, int count)
        {
            md5.TransformBlock(data, offset, count, null, 0);
        }

        /// <summary>
        /// Writes the hash into output at offset and returns its length.
        /// </summary>
        public int Finish(byte[] output, int offset)
        {
            md5.TransformFinalBlock(new byte[0], 0, 0);
            md5.Hash.CopyTo(output, offset);
            return md5.Hash.Length;
        }
    }
}
