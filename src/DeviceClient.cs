/*
 * Sends framed messages to a device over a serial port or a TCP stream and can wait for a matching
 * reply. SendAndWait subscribes OnFrameReceived to a receiver's FrameReceived event and writes a
 * start byte, the sentence and an end byte. It then blocks on a wait handle until the handler sees
 * a frame with the expected device id and status, or until the timeout passes. The handler and the
 * waiting call share the response, receiver, expected values and handle through fields, so a
 * second call started before the first returns replaces all of them.
 */
namespace AliasEditor {
    using System;
    using System.IO.Ports;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    internal class DeviceClient {
        private SerialPort serialPort;
        private TcpClient tcpClient;
        private NetworkStream networkStream;
        private DeviceMessageEventArgs response;
        private MessageReceiver receiver;
        /// <summary>
        /// Each instance has its own wait handle; each SendAndWait replaces it.
        /// </summary>
        private EventWaitHandle responseReceived;
        /// <summary>
        /// Compared with each incoming frame by OnFrameReceived and set anew by each SendAndWait
        /// that has a receiver.
        /// </summary>
        private string expectedDeviceId = string.Empty;
        private string expectedStatus = string.Empty;
        public DeviceClient(SerialPort port) {
            serialPort = port;
        }
        public DeviceClient(TcpClient client) {
            tcpClient = client;
            networkStream = client.GetStream();
        }
        /// <summary>
        /// The serial port is used whenever it is set and open, and the network stream is tried
        /// only otherwise. A failed write is caught and ignored, so the caller sees it only as a
        /// missing reply.
        /// </summary>
        private void Write(string text) {
            if (serialPort != null) {
                if (serialPort.IsOpen) {
                    try {
                        serialPort.Write(text);
                    }
                    catch (Exception) {
                    }
                    return;
                }
            }
            if (networkStream != null) {
                if (networkStream.CanWrite) {
                    try {
                        byte[] bytes = Encoding.UTF8.GetBytes(text);
                        networkStream.Write(bytes, 0, bytes.Length);
                    }
                    catch (Exception) {
                    }
                }
            }
        }
        private void Write(byte[] data) {
            if (serialPort != null) {
                if (serialPort.IsOpen) {
                    try {
                        serialPort.Write(data, 0, data.Length);
                    }
                    catch (Exception) {
                    }
                    return;
                }
            }
            if (networkStream != null && networkStream.CanWrite) {
                try {
                    networkStream.Write(data, 0, data.Length);
                }
                catch (Exception) {
                }
            }
        }
        public DeviceMessageEventArgs SendAndWait(DeviceMessageEventArgs message, MessageReceiver messageReceiver = null, int timeout = 0,
                string deviceId = null, string status = null) {
            // An invalid message is never sent and yields null.
            if (!message.IsValid) {
                return null;
            }
            receiver = messageReceiver;
            response = null;
            if (messageReceiver != null) {
                // Both overrides must be given to replace the default of matching the outgoing
                // message's own device id and status.
                if (deviceId != null && status != null) {
                    expectedDeviceId = deviceId;
                    expectedStatus = status;
                }
                else {
                    expectedDeviceId = message.DeviceId;
                    expectedStatus = message.Status;
                }
                responseReceived = new EventWaitHandle(false, EventResetMode.AutoReset);
                // Subscribing before the first write means a reply that arrives while the frame is
                // still being written is not lost.
                receiver.FrameReceived += new EventHandler(OnFrameReceived);
            }
            Write(new byte[] {
                        DeviceMessageEventArgs.StartByte
                    });
            Write(message.Sentence);
            Write(new byte[] {
                        DeviceMessageEventArgs.EndByte
                    });
            if (messageReceiver != null) {
                // With the default timeout of 0, WaitOne tests the handle and returns at once, so
                // only a reply that arrived during the writes is caught; on a timeout the result
                // stays null.
                responseReceived.WaitOne(timeout);
                // A call that timed out leaves no handler behind to catch a later call's reply.
                receiver.FrameReceived -= new EventHandler(OnFrameReceived);
            }
            // Without a receiver nothing waits, and this is the null set at the start of the call.
            return response;
        }

        private void OnFrameReceived(object sender, EventArgs args) {
            DeviceMessageEventArgs e = args as DeviceMessageEventArgs;
            if (e.DeviceId == expectedDeviceId) {
                if (e.Status == expectedStatus) {
                    // Unsubscribing at the first match keeps later frames from overwriting the
                    // response, and the second removal after the wait then does nothing.
                    receiver.FrameReceived -= new EventHandler(OnFrameReceived);
                    // The response is stored before Set so that the released thread reads it.
                    response = e;
                    responseReceived.Set();
                }
            }
        }
    }
}
