namespace AliasEditor
{
    /// <summary>
    /// One endpoint of an EndpointPair: only its flag is read.
    /// </summary>
    internal class FlagHolder
    {
        internal bool Flag;
    }
}
