/*
 * Reads bytes from a serial port, a TCP connection or an in-memory string and splits them into
 * frames that begin with DeviceMessageEventArgs.StartByte and end with its EndByte. A Start
 * overload picks the source, and StartReading opens it and runs ReadLoop on a thread-pool task.
 * ReadLoop pulls one byte at a time through ReadNextByte into a shared buffer. Each complete frame
 * that DeviceMessageEventArgs accepts is raised as FrameReceived, and Closed fires when a read
 * reports end or failure. Stop clears the running flag, closes the sources and briefly waits for
 * the task.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AliasEditor
{
    internal class MessageReceiver
    {
        private SerialPort serialPort;

        private TcpClient tcpClient;

        private NetworkStream networkStream;

        private int textPosition;

        private string text = string.Empty;

        private MessageReceiver.ParseState parseState;

        private List<string> lines = new List<string>();

        private Task readerTask;

        /// <summary>
        /// Flag of 0 or 1, set through Interlocked in the Start overloads so only one start
        /// succeeds until it is cleared. ReadLoop continues only while it is 1, and a failed
        /// StartReading, an exhausted source or Stop sets it back to 0.
        /// </summary>
        private int running;

        /// <summary>
        /// With 253 slots a frame body holds at most 252 bytes: storing a 253rd byte triggers a
        /// reset before an end byte can arrive.
        /// </summary>
        private byte[] buffer = new byte[253];

        private int bufferIndex;

        private enum ParseState
        {
            WaitingForHeader,
            ReadingBody
        }

        public MessageReceiver()
        {
        }

        public MessageReceiver(SerialPort port)
        {
            this.serialPort = port;
        }

        public MessageReceiver(TcpClient client)
        {
            this.tcpClient = client;
        }

        public MessageReceiver(string source)
        {
            this.text = source;
        }

        /// <summary>
        /// A task that is queued but not yet executing also counts as running, because the flag is
        /// already 1 by then.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                if (this.readerTask != null)
                {
                    return this.readerTask.Status == TaskStatus.Running || this.running == 1;
                }
                return false;
            }
        }

        /// <summary>
        /// Checks the serial port, then the TCP client, then the string, and reports on the first
        /// one present. A string counts as connected while unread characters remain.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (this.serialPort != null)
                {
                    return this.serialPort.IsOpen;
                }
                if (this.tcpClient != null)
                {
                    return this.tcpClient.Connected;
                }
                if (!string.IsNullOrEmpty(this.text))
                {
                    return this.textPosition < this.text.Length;
                }
                return false;
            }
        }

        /// <summary>
        /// Both events are raised on the reader task's thread-pool thread, not on the thread that
        /// called Start.
        /// </summary>
        public event EventHandler FrameReceived;

        public event EventHandler Closed;

        protected virtual void OnFrameReceived(EventArgs e)
        {
            EventHandler eventHandler = this.FrameReceived;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        protected virtual void OnClosed(EventArgs e)
        {
            EventHandler eventHandler = this.Closed;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Uses the source given to the constructor. For a string source the read position is not
        /// rewound, so a second run after the text was consumed reads nothing and raises Closed at
        /// once.
        /// </summary>
        public bool Start()
        {
            if (Interlocked.CompareExchange(ref this.running, 1, 0) == 1)
            {
                return false;
            }
            return this.StartReading();
        }

        public bool Start(SerialPort port)
        {
            if (Interlocked.CompareExchange(ref this.running, 1, 0) == 1)
            {
                return false;
            }
            this.tcpClient = null;
            this.serialPort = port;
            this.text = null;
            return this.StartReading();
        }

        public bool Start(TcpClient client)
        {
            if (Interlocked.CompareExchange(ref this.running, 1, 0) == 1)
            {
                return false;
            }
            this.tcpClient = client;
            // StartReading checks the serial port before the TCP client, so a leftover port would
            // be chosen over the new client.
            this.serialPort = null;
            this.text = null;
            return this.StartReading();
        }

        public bool Start(string source)
        {
            if (Interlocked.CompareExchange(ref this.running, 1, 0) == 1)
            {
                return false;
            }
            this.tcpClient = null;
            this.serialPort = null;
            this.text = source;
            this.textPosition = 0;
            return this.StartReading();
        }

        /// <summary>
        /// Tries the sources in the order serial port, TCP client, string. On failure, or with no
        /// source at all, it clears the flag so Start can be called again.
        /// </summary>
        private bool StartReading()
        {
            if (this.serialPort != null)
            {
                if (!this.OpenSerialPort())
                {
                    this.running = 0;
                    return false;
                }
                return true;
            }
            if (this.tcpClient != null)
            {
                if (!this.OpenTcpStream())
                {
                    this.running = 0;
                    return false;
                }
                return true;
            }
            if (!string.IsNullOrEmpty(this.text))
            {
                this.readerTask = Task.Run(new Action(this.ReadTextLoop));
                return true;
            }
            this.running = 0;
            return false;
        }

        /// <summary>
        /// Each close has its own try block, so a failing close does not skip the rest. Closing a
        /// stream or port can make a blocked read fail; ReadNextByte turns that into -1. The task
        /// is given at most 250 ms. The string source and its read position are left as they are.
        /// </summary>
        public void Stop()
        {
            this.running = 0;
            try
            {
                if (this.networkStream != null)
                {
                    this.networkStream.Close();
                }
            }
            catch
            {
            }
            try
            {
                if (this.tcpClient != null)
                {
                    this.tcpClient.Close();
                }
            }
            catch
            {
            }
            try
            {
                if (this.serialPort != null)
                {
                    if (this.serialPort.IsOpen)
                    {
                        this.serialPort.Close();
                    }
                    this.serialPort.Dispose();
                }
            }
            catch
            {
            }
            try
            {
                if (this.readerTask != null && !this.readerTask.IsCompleted)
                {
                    this.readerTask.Wait(250);
                }
            }
            catch
            {
            }
            this.networkStream = null;
            this.tcpClient = null;
            this.serialPort = null;
        }

        private bool OpenSerialPort()
        {
            try
            {
                if (!this.serialPort.IsOpen)
                {
                    this.serialPort.Open();
                }
                if (!this.serialPort.IsOpen)
                {
                    return false;
                }
                // Sends an empty frame, a start byte directly followed by an end byte, with a 50
                // ms write timeout. An exception from opening or writing returns false, and then
                // no reader task is started.
                byte[] buffer = new byte[]
                {
                    DeviceMessageEventArgs.StartByte,
                    DeviceMessageEventArgs.EndByte
                };
                this.serialPort.WriteTimeout = 50;
                this.serialPort.Write(buffer, 0, 2);
            }
            catch (Exception)
            {
                return false;
            }
            this.readerTask = Task.Run(new Action(this.ReadSerialLoop));
            return true;
        }

        private bool OpenTcpStream()
        {
            // The client must already be connected; this method never connects it.
            if (!this.tcpClient.Connected)
            {
                return false;
            }
            this.networkStream = this.tcpClient.GetStream();
            if (this.networkStream == null)
            {
                return false;
            }
            this.readerTask = Task.Run(new Action(this.ReadTcpLoop));
            return true;
        }

        /// <summary>
        /// Returns the next byte, or -1 for end of data or any read exception, which ReadLoop
        /// treats as the source closing. A serial port is used only while it is open.
        /// </summary>
        private int ReadNextByte()
        {
            if (this.serialPort != null && serialPort.IsOpen)
            {
                int result;
                try
                {
                    result = this.serialPort.ReadByte();
                    return result;
                }
                catch (Exception)
                {
                    result = -1;
                    return result;
                }
            }
            if (this.networkStream != null)
            {
                int result;
                try
                {
                    result = this.networkStream.ReadByte();
                    return result;
                }
                catch (Exception)
                {
                    result = -1;
                    return result;
                }
            }
            if (!string.IsNullOrEmpty(this.text))
            {
                if (this.textPosition > this.text.Length - 1)
                {
                    return -1;
                }
                return (int)this.text[this.textPosition++];
            }
            return -1;
        }

        /// <summary>
        /// ReadLoop relies on the buffer being zeroed here: the frame text is decoded from all 253
        /// bytes, and the trailing zeros are then trimmed away.
        /// </summary>
        private void ResetParser()
        {
            this.parseState = MessageReceiver.ParseState.WaitingForHeader;
            this.bufferIndex = 0;
            for (int i = 0; i < this.buffer.Length; i++)
            {
                this.buffer[i] = 0;
            }
        }

        private void ReadLoop()
        {
            this.ResetParser();
            // Bytes before a start byte are discarded. Once inside a body, a further start byte is
            // stored as ordinary data.
            while (this.running == 1)
            {
                int nextByte = this.ReadNextByte();
                if (nextByte == -1)
                {
                    this.running = 0;
                    this.OnClosed(EventArgs.Empty);
                    break;
                }
                switch (this.parseState)
                {
                    case MessageReceiver.ParseState.WaitingForHeader:
                        if (nextByte == DeviceMessageEventArgs.StartByte)
                        {
                            this.parseState = MessageReceiver.ParseState.ReadingBody;
                        }
                        break;
                    case MessageReceiver.ParseState.ReadingBody:
                        if (nextByte == DeviceMessageEventArgs.EndByte)
                        {
                            // Decodes the whole buffer as ASCII and trims the NUL characters left
                            // by ResetParser. For example, a start byte, 'O', 'K' and an end byte
                            // give "OK". A frame that fails IsValid is dropped, and the parser
                            // resets either way.
                            DeviceMessageEventArgs deviceMessageEventArgs = new DeviceMessageEventArgs(Encoding.ASCII.GetString(this.buffer).Trim(new char[1]));
                            if (deviceMessageEventArgs.IsValid)
                            {
                                this.OnFrameReceived(deviceMessageEventArgs);
                            }
                            this.ResetParser();
                        }
                        else
                        {
                            this.buffer[this.bufferIndex++] = (byte)nextByte;
                        }
                        if (this.bufferIndex > this.buffer.Length - 1)
                        {
                            this.ResetParser();
                        }
                        break;
                    default:
                        this.ResetParser();
                        break;
                }
            }
        }

        private void ReadTextLoop()
        {
            this.ReadLoop();
        }

        private void ReadSerialLoop()
        {
            this.ReadLoop();
        }

        private void ReadTcpLoop()
        {
            this.ReadLoop();
        }
    }
}
