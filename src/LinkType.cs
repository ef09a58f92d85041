namespace AliasEditor
{
    /// <summary>
    /// The link a FaultEventArgs came from. No code names a value.
    /// </summary>
    internal enum LinkType
    {
    }
}
