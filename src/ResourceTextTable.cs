namespace AliasEditor
{
    /// <summary>
    /// Common message texts looked up by key. The table they came from is not in the repo, so a
    /// key stands for its own text.
    /// </summary>
    internal static class ResourceTextTable
    {
        internal static string GetCommonRDTMessage(string key)
        {
            return key;
        }
    }
}
