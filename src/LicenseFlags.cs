namespace AliasEditor
{
    using System;

    /// <summary>
    /// State bits of a LicenseRecord.
    /// </summary>
    [Flags]
    internal enum LicenseFlags
    {
        None = 0,
        /// <summary>
        /// The record holds a payload (LicenseRecord.Data).
        /// </summary>
        DataPresent = 1
    }
}
