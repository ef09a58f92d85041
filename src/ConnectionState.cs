namespace AliasEditor
{
    /// <summary>
    /// State of the link to the LTE GPS server, as GpsConnectionManager moves it: Idle until
    /// started, Authenticating once the socket is up, Waiting for the reply to an authorization,
    /// Connected after an accepted reply.
    /// </summary>
    internal enum ConnectionState
    {
        Idle,
        Authenticating,
        Waiting,
        Connected,
    }

    /// <summary>
    /// Kind of a ConfigurationUpdated notice: Normal2 for a connect or a close, Alert when it
    /// carries received records.
    /// </summary>
    internal enum NotificationKind
    {
        Normal2,
        Alert,
    }

    internal delegate void PacketReceivedHandler(object sender, PacketEventArgs e);

    internal delegate void ConfigurationUpdatedHandler(object sender, DeviceEventArgs e);
}
