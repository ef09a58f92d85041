namespace AliasEditor
{
    using System;

    /// <summary>
    /// The feature bits a licence record grants (LicenseRecord.Features, bits 1 to 2^26). No key in
    /// this build names any, so only None is declared; DescribeFeatures prints other bits as numbers.
    /// </summary>
    [Flags]
    internal enum LicenseFeatures
    {
        None = 0
    }
}
