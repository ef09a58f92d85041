namespace AliasEditor
{
    /// <summary>
    /// Members have implicit values 0 to 5, in ascending order. UdpDiscoveryClient raises a connect
    /// as Low, a stop as Medium and received data as Higher; the last three names say so.
    /// </summary>
    enum Rank
    {
        Lowest,
        Low,
        Medium,
        High,
        Higher,
        Highest,
        Connected = Low,
        ConnectionClosed = Medium,
        DataReceived = Higher,
    }
}
