namespace AliasEditor
{
    /// <summary>
    /// The dialog's resource texts. The resource file they came from is not in the repo, so each
    /// text is its own key. IMEI and Alias name the SAT alias grid's columns, which SaveSettings
    /// reads back through the string table, so they take the same string table entries.
    /// </summary>
    internal static class Resources
    {
        internal static string IMEI => StringTable.ReadString(4282);

        internal static string Alias => StringTable.ReadString(4291);

        internal static string NoItem => nameof(NoItem);

        internal static string InputFolderPathByText => nameof(InputFolderPathByText);

        internal static string ErrorTextFailedToGetCOMPort => nameof(ErrorTextFailedToGetCOMPort) + " {0}";
    }
}
