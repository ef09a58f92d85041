/*
 * Sends to and listens for datagrams from one UDP host, reporting each event through
 * PacketReceived. Start resolves the host, connects a UdpClient to its first address and keeps one
 * asynchronous receive posted; every non-empty datagram and each start or stop is raised as a
 * PacketEventArgs. Outgoing messages pass through QueueMessage: a call made while the timer is
 * stopped sends at once and starts a 100 ms timer, and later calls are queued and sent one per
 * tick. Stop clears the queue, closes the socket and stops the timer, so the next QueueMessage
 * sends directly again.
 */
using RadioDiscoveryTool.VEPG4Interface.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;

namespace AliasEditor
{
    internal class UdpDiscoveryClient
    {
        /// <summary>
        /// Null until Start succeeds, and SendBytes sends nothing while it is null.
        /// </summary>
        private IPAddress _remoteAddress; //Hostname
        private UInt16 _remotePort; //Connect Port
        /// <summary>
        /// Gates the reposting of receives in OnReceive, so setting it false lets the receive loop
        /// end.
        /// </summary>
        private bool _isConnected = false;
        private UdpClient _udpClient;

        private System.Timers.Timer _sendTimer = null;
        /// <summary>
        /// Shared between the timer thread and QueueMessage callers, and each access locks it.
        /// </summary>
        private List<MessageBase> _messageQueue = null;

        internal UdpDiscoveryClient()
        {
            _messageQueue = new List<MessageBase>();

            _remoteAddress = null;
            _remotePort = Config.DefaultPort;
            _isConnected = false;
            _sendTimer = new System.Timers.Timer();
            // Paces queued sends, so five messages queued while the timer runs leave over about
            // half a second.
            _sendTimer.Interval = 100;
            _sendTimer.Elapsed += (sender, args) =>
            {
                // The timer thread reads and removes from this list while QueueMessage adds to it
                // from the caller's thread, so both lock it.
                lock (_messageQueue)
                {
                    if (_messageQueue.Count() > 0)
                    {
                        // The head is taken off and sent, whatever its message type.
                        var message = _messageQueue.ElementAt(0);
                        _messageQueue.RemoveAt(0);
                        SendBytes(message.Serialize());
                    } // end if
                }
            };
        }// end constructor

        public event PacketReceivedHandler PacketReceived = null;

        /// <summary>
        /// Runs on the finalizer thread, and only if the client is collected without Stop having
        /// released it.
        /// </summary>
        ~UdpDiscoveryClient()
        {
            if (_udpClient != null)
            {
                _udpClient.Close();
                _isConnected = false;
            }

            _messageQueue.Clear();
        }// end destructor

        internal bool IsRunning()
        {
            return _isConnected;
        } // end method IsRunning

        /// <summary>
        /// Returns true only when resolution, connect and the first BeginReceive all succeed; an
        /// empty address list makes addresses[0] throw, which is logged and returns false.
        /// </summary>
        internal bool Start(string hostName, int port = Config.DefaultPort)
        {
            bool success = false;

            try
            {
                _udpClient = new UdpClient();
                IPAddress[] addresses = Dns.GetHostAddresses(hostName);

                DailyFileLog.WriteLog(
                    string.Format(StringTable.ReadString(54085)
                    , hostName, addresses[0]),
                    Mode.Off);

                _remoteAddress = addresses[0];
                _remotePort = (ushort)port;

                IPEndPoint remoteEndPoint = new IPEndPoint(_remoteAddress, _remotePort);
                // Connecting fixes the destination for the parameterless-endpoint Send in
                // SendBytes.
                _udpClient.Connect(remoteEndPoint);

                DiscoveryListener listener = new DiscoveryListener();
                listener.RemoteEndPoint = remoteEndPoint;
                listener.Client = _udpClient;

                _udpClient.BeginReceive(new AsyncCallback(OnReceive), listener);

                _isConnected = true;
                // A Low event with no payload tells listeners the client has started.
                RaisePacketEvent(_remoteAddress, _remotePort, Rank.Low, null);

                success = true;
            }
            catch (Exception ex)
            {
                DailyFileLog.WriteLog(
                    string.Format(StringTable.ReadString(54164),
                    hostName, ex.Message),
                    Mode.Automatic);
            } // end try-catch

            return success;
        } // end method Start

        /// <summary>
        /// The queue is emptied first so a tick that fires during shutdown finds nothing to send,
        /// and the timer is stopped last so a later QueueMessage sends directly.
        /// </summary>
        internal void Stop()
        {
            lock (_messageQueue)
            {
                _messageQueue.Clear();
            }
            try
            {
                if (_udpClient != null)
                {
                    _udpClient.Close();
                }
            }
            catch (SocketException se)
            {
                DailyFileLog.WriteLog(
                    string.Format(StringTable.ReadString(54324), se.Message),
                    Mode.Enabled);
            }
            catch (Exception e)
            {
                DailyFileLog.WriteLog(
                    string.Format(StringTable.ReadString(54464), e.Message),
                    Mode.Enabled);
            }
            _isConnected = false;
            RaisePacketEvent(_remoteAddress, _remotePort, Rank.Medium, null);
            _sendTimer.Stop();

        }// end method Stop

        private void OnReceive(IAsyncResult asyncResult)
        {
            // The client comes from the callback state rather than the field, so a receive posted
            // on an earlier client completes on that client.
            IPEndPoint remoteEndPoint = ((DiscoveryListener)asyncResult.AsyncState).RemoteEndPoint;
            UdpClient client = ((DiscoveryListener)asyncResult.AsyncState).Client;
            try
            {
                // EndReceive overwrites remoteEndPoint with the actual sender of this datagram.
                byte[] data = client.EndReceive(asyncResult, ref remoteEndPoint);

                DiscoveryListener nextListener = new DiscoveryListener();
                nextListener.RemoteEndPoint = remoteEndPoint;
                nextListener.Client = client;

                // Zero-length datagrams are dropped, and others are raised as Higher events
                // carrying a copy of the bytes.
                if (data.Count() != 0)
                    RaisePacketEvent(remoteEndPoint.Address, (ushort)remoteEndPoint.Port, Rank.Higher, data);

                // Stop sets _isConnected to false so no new receive is posted; the pending one
                // ends in an exception from the closed client, which the catch absorbs.
                if (_isConnected)
                {
                    client.BeginReceive(new AsyncCallback(OnReceive), nextListener);
                }
            } // end try
            catch (Exception)
            {
                // A failed receive (such as a refused earlier send) or a throwing listener does not
                // end receiving while running; a closed client refuses the new receive at once.
                try
                {
                    if (_isConnected)
                        client.BeginReceive(new AsyncCallback(OnReceive), asyncResult.AsyncState);
                }
                catch (Exception)
                {
                }
            } // end try-catch
        }// end method OnReceive

        /// <summary>
        /// The Enabled check and Start are outside the lock, so only the list itself is guarded.
        /// </summary>
        internal void QueueMessage(MessageBase message)
        {
            if (!_sendTimer.Enabled)
            {
                _sendTimer.Start();
                SendBytes(message.Serialize());
                return;
            }

            lock (_messageQueue)
            {
                _messageQueue.Add(message);
            }
        }// end void QueueMessage

        /// <summary>
        /// Returns false when Start has not set up a client and address, or when Send throws, which
        /// is logged instead of propagated.
        /// </summary>
        internal bool SendBytes(byte[] payload)
        {
            bool success = false;
            try
            {
                if (_udpClient != null && _remoteAddress != null)
                {
                    _udpClient.Send(payload, payload.Length);
                    success = true;
                }// end if
            }
            catch (Exception ex)
            {
                DailyFileLog.WriteLog(
                    string.Format(StringTable.ReadString(54589),
                    ex.Message),
                    Mode.Enabled);
            }

            return success;
        }// end method SendBytes

        /// <summary>
        /// The payload is copied so handlers get their own array, and a null payload leaves Payload
        /// unset.
        /// </summary>
        private void RaisePacketEvent(IPAddress address, UInt16 port, Rank kind, byte[] data, string note = "")
        {
            PacketEventArgs packetArgs = new PacketEventArgs();
            packetArgs.Address = address;
            packetArgs.Port = port;
            packetArgs.Kind = kind;
            packetArgs.Note = note;
            if (data != null)
            {
                packetArgs.Payload = new byte[data.Length];
                data.CopyTo(packetArgs.Payload, 0);
            } // End if
            OnPacketReceived(packetArgs);
        }// end method RaisePacketEvent

        protected virtual void OnPacketReceived(PacketEventArgs args)
        {
            // Reading the delegate into a local means a handler removed on another thread between
            // the check and the call cannot leave a null to invoke.
            PacketReceivedHandler handler = PacketReceived;

            if (handler != null)
            {
                handler(this, args);
            } // end if
        } // end void OnPacketReceived
    }// end class UdpDiscoveryClient
}

namespace AliasEditor
{
    /// <summary>
    /// Declares no members.
    /// </summary>
    class EmptyMarker
    {
    }
}
