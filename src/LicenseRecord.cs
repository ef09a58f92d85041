namespace AliasEditor
{
    using System;

    /// <summary>
    /// A licence key's record (the rest of the class is in AliasEditor.cs): the key text (Token)
    /// and, once CryptoHelper.ValidateToken has checked its signature, the signed payload (Data):
    /// the key kind in byte 0, then the MD5 hash of the machine code the key was made for.
    /// </summary>
    internal partial class LicenseRecord
    {
        internal string Token;
        internal byte[] RawData;
        internal LicenseFlags Flags;
        internal LicenseFeatures Features;

        /// <summary>
        /// False once the record has been released.
        /// </summary>
        internal bool IsInitialized = true;

        public string LicenseKey
        {
            get { return Token; }
            set { Token = value; }
        }

        public string Key
        {
            get { return Token; }
        }

        /// <summary>
        /// Keys are kept as they were given.
        /// </summary>
        public bool IsKeyEncrypted
        {
            get { return false; }
        }

        internal void SetPayload(byte[] payload)
        {
            Data = payload;
        }

        /// <summary>
        /// True when the record holds a payload; a released record throws.
        /// </summary>
        internal bool EnsureLoaded()
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException(StringTable.ReadString(71845));
            }
            return RawData != null;
        }

        /// <summary>
        /// Making or encrypting a key needs the maker's private key, which is not part of this program.
        /// </summary>
        public void GenerateKey()
        {
            throw new NotSupportedException();
        }

        public string GetEncryptedKey()
        {
            throw new NotSupportedException();
        }

        public void Release()
        {
            Token = null;
            RawData = null;
            Flags = LicenseFlags.None;
            IsInitialized = false;
        }

        /// <summary>
        /// Nothing records why a feature is unusable, so each feature gets the default text.
        /// </summary>
        internal Exception GetFeatureError(LicenseFeatures feature)
        {
            return null;
        }

        /// <summary>
        /// The payload a key of this kind made for this machine carries.
        /// </summary>
        internal byte[] ComputeExpectedData()
        {
            byte[] hash = CryptoHelper.ComputeHash(new LicenseKey().GetMachineCode(), 32771U);
            byte[] expected = new byte[1 + hash.Length];
            expected[0] = RawData[0];
            hash.CopyTo(expected, 1);
            return expected;
        }
    }
}
