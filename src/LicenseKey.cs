namespace AliasEditor
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// This machine's licence key. The key text is stored in AppConstants.LicenseFileName, with a
    /// copy in AppConstants.LicenseCopyFileName, in the program's data folder (CommonDataPathB, where
    /// the settings are kept). A key is checked through CryptoHelper.ValidateToken against the
    /// maker's verification key and then against this machine (LicenseRecord.Verify). That
    /// verification key is not part of the program's source and none is made up, so no key
    /// verifies: with no stored key the state is Trial, and a stored or entered key is refused (None).
    /// </summary>
    internal class LicenseKey
    {
        /// <summary>
        /// The maker's public verification key, laid out as KeyParameters reads it. Its bytes are not
        /// in the source, so it stays empty and ValidateToken refuses every key.
        /// </summary>
        private static readonly byte[] VerificationKey = new byte[0];

        private LicenseState state = LicenseState.Unknown;
        private KeyKind keyKind;

        private static string LicensePath
        {
            get { return Path.Combine(AppConstants.CommonDataPathB, AppConstants.LicenseFileName); }
        }

        private static string CopyPath
        {
            get { return Path.Combine(AppConstants.CommonDataPathB, AppConstants.LicenseCopyFileName); }
        }

        /// <summary>
        /// Reads and checks the stored key; its text is returned in key ("" when none is stored).
        /// </summary>
        public LicenseState ReadLicenseState(ref string key)
        {
            key = GetStoredKey();
            if (key.Length == 0)
            {
                keyKind = default(KeyKind);
                state = LicenseState.Trial;
                return state;
            }
            return Check(key);
        }

        /// <summary>
        /// Checks an entered key; only a key that verifies is stored.
        /// </summary>
        public void SetKey(string key)
        {
            key = key.Trim();
            if (Check(key) == LicenseState.Licensed)
            {
                Directory.CreateDirectory(AppConstants.CommonDataPathB);
                File.WriteAllText(LicensePath, key);
                File.WriteAllText(CopyPath, key);
            }
        }

        public ActivationState GetState()
        {
            return state;
        }

        public KeyKind GetKeyKind()
        {
            return keyKind;
        }

        /// <summary>
        /// Deletes the stored key and its copy, which puts the program back in its trial. False when
        /// a file cannot be deleted.
        /// </summary>
        public bool ResetLicense()
        {
            try
            {
                if (File.Exists(LicensePath))
                    File.Delete(LicensePath);
                if (File.Exists(CopyPath))
                    File.Delete(CopyPath);
                return true;
            }
            catch (Exception ex)
            {
                DailyFileLog.WriteLog(ex.Message, Mode.Enabled);
                return false;
            }
        }

        /// <summary>
        /// The code an activation request names this machine by: the MD5 hash of its name, in hex.
        /// </summary>
        public string GetMachineCode()
        {
            return ByteUtilities.BytesToString(CryptoHelper.ComputeHash(Environment.MachineName, 32771U));
        }

        /// <summary>
        /// A request is made from a stored key that verifies; otherwise this throws.
        /// </summary>
        public void CreateRequest()
        {
            string key = string.Empty;
            if (ReadLicenseState(ref key) != LicenseState.Licensed)
            {
                throw new LicenseException("No verified licence key is stored.");
            }
        }

        /// <summary>
        /// The activation code of a stored key that verifies: the machine code enciphered with the
        /// verification key. False when the stored key does not verify.
        /// </summary>
        public bool TryGetActivationCode(ref string code)
        {
            string key = string.Empty;
            if (ReadLicenseState(ref key) != LicenseState.Licensed)
            {
                return false;
            }
            code = ByteUtilities.BytesToString(CryptoHelper.DeriveCipherKey(VerificationKey, Encoding.UTF8.GetBytes(GetMachineCode())));
            return true;
        }

        /// <summary>
        /// The stored key text, from the copy when the key file is gone; "" when neither exists.
        /// </summary>
        public string GetStoredKey()
        {
            foreach (string path in new string[] { LicensePath, CopyPath })
            {
                if (File.Exists(path))
                    return File.ReadAllText(path).Trim();
            }
            return string.Empty;
        }

        private LicenseState Check(string key)
        {
            keyKind = default(KeyKind);
            state = LicenseState.None;
            LicenseRecord record = new LicenseRecord();
            record.Token = key;
            try
            {
                if (CryptoHelper.ValidateToken(record, VerificationKey) && record.Verify())
                {
                    keyKind = (KeyKind)record.Data[0];
                    state = LicenseState.Licensed;
                }
            }
            catch (Exception ex)
            {
                DailyFileLog.WriteLog(ex.Message, Mode.Enabled);
            }
            return state;
        }
    }
}
