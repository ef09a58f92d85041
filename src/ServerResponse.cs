namespace AliasEditor
{
    /// <summary>
    /// The server's answer a Session is opened with. Nothing in the program reads any part of it.
    /// </summary>
    internal class ServerResponse
    {
    }
}
