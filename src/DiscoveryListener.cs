/*
 * Pairs a UDP client with a remote endpoint in two public fields.
 */
namespace AliasEditor
{
    internal class DiscoveryListener
    {
        public System.Net.IPEndPoint RemoteEndPoint;

        public System.Net.Sockets.UdpClient Client;
    }
}
