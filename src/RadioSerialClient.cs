using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Windows.Forms;

using RadioDiscoveryTool;

namespace AliasEditor
{
    internal delegate void RadioMessageHandler(object sender, ResponseEventArgs e);

    /// <summary>
    /// Drives one gateway transaction at a time. Commands wait in m_gw_queueExpectedEcho, and only
    /// the front item is ever sent or awaited. A 10 ms UI timer does the sending, parsing and
    /// reading, so all state here is touched on the UI thread only.
    /// </summary>
    internal class RadioSerialClient
    {
        private SerialPort m_gateway;

        private RadioSerialConfigurationItems m_GwCfg;

        private Timer m_gwBufferTimer;
        private Timer m_gwRspTimoutTimer;

        private byte[] m_gw_rxBuffer;
        private byte[] m_gw_ePacket;

        private int m_gw_rxBufferInCount;
        private int m_gw_rxBufferOutCount;

        private int m_gw_ePacketCount;

        private ParseState m_gw_parserState;
        private List<ProtocolState> m_gw_queueExpectedEcho;
        private Severity m_GW_to_Tool;

        internal RadioSerialClient(RadioSerialConfigurationItems cfg) {
            m_GwCfg                 = new RadioSerialConfigurationItems();
            m_GwCfg.baudRate        = cfg.baudRate;
            m_GwCfg.comPort         = cfg.comPort;
            
            m_gw_queueExpectedEcho  = new List<ProtocolState>();
            m_gw_rxBuffer           = new byte[500];
            m_gw_ePacket            = new byte[500];
            m_gw_rxBufferInCount    = 0;
            m_gw_rxBufferOutCount   = 0;
            m_gw_ePacketCount       = 0;
            m_GW_to_Tool            = Severity.None;

            m_gateway = new SerialPort();
            m_gateway.Handshake = Handshake.None;
            m_gateway.Parity = Parity.None;
            m_gateway.StopBits = StopBits.One;
            m_gateway.DataBits = 8;
            m_gateway.Encoding = Encoding.UTF8;
            m_gateway.ReadTimeout = 3;
            ApplyPortSettings();

            m_gwRspTimoutTimer = new Timer();
            m_gwRspTimoutTimer.Enabled = false;

            m_gwRspTimoutTimer.Tick += new EventHandler(GWEchoTimeoutHandler);
                                      
            // Setup the buffer polling Timer 
            m_gwBufferTimer = new Timer();
            m_gwBufferTimer.Interval = 10; 
            m_gwBufferTimer.Tick += new EventHandler(GWBufferPollTimerEventProcessor);
            m_gwBufferTimer.Enabled = true; 

        }

        public event RadioMessageHandler StatusChanged;

        private void setStatusBarText(Severity type, string echoMsg) {
            ResponseEventArgs e = new ResponseEventArgs();
            e.Severity = type;
            e.Text = echoMsg;

            OnStatusChanged(e); 

        }

        protected virtual void OnStatusChanged(ResponseEventArgs e)
        {
            RadioMessageHandler handler = StatusChanged;
            if (handler != null)
            {
                handler(this, e);
            }

        }

        /****************************************************************************\
        * @fn      GWBufferPollTimerEventProcessor
        *
        * @brief   Event handler called by the Gateway Rx Poll TimeOut.
        *          Sends the next queued packet and processes the Serial Rx Buffer 
        *          to check for any received data.
        *
        \****************************************************************************/
        //
        private void GWBufferPollTimerEventProcessor(System.Object sender, EventArgs e)
        {
            //
            // Send the packet at the front of the queue, or keep waiting on its response.
            // 
            if (m_gw_queueExpectedEcho.Count > 0)
            {
                ProtocolState rspItem = m_gw_queueExpectedEcho.First();

                // A stage other than None means the front item was already handled and is waiting.
                // WaitTicks only counts the poll ticks spent waiting; nothing is sent again until the
                // timeout handler sets Stage back to None.
                if (rspItem.Stage != ParseState.None) {
                    rspItem.WaitTicks++;
                }
                else if (openSerialGateway()) {
                    try {
                        // WriteValue items are held for a 2 s delay. When the timeout timer fires,
                        // GWEchoTimeoutHandler removes them from the queue without treating it as
                        // a failure.
                        if (rspItem.Mode == ProtocolMode.WriteValue) {
                            rspItem.Stage = ParseState.Delay;
                            setStatusBarText(Severity.Info, StringTable.ReadString(47947));

                            m_gwRspTimoutTimer.Stop();
                            m_gwRspTimoutTimer.Interval = 2000;
                            m_gwRspTimoutTimer.Start();

                            DailyFileLog.WriteLog(StringTable.ReadString(47962), Mode.Off);
                        }
                        else {
                            m_gateway.Write(rspItem.Buffer, 0, rspItem.Position);

                            // Items that expect no reply leave the queue right
                            // after the write, and the receive state is reset.
                            if (!rspItem.ExpectsReply) {
                                //
                                // No echo is expected - we just transmit and leave! 
                                // 
                                m_gw_queueExpectedEcho.Remove(rspItem);
                                m_gw_parserState = ParseState.None;

                                miscUpdatePktOutStatus(false);

                                setStatusBarText(Severity.Error, StringTable.ReadString(48015));
                            }
                            else {
                                // The parser state follows the item's stage, so the receive side
                                // starts looking for the 0x02 header only after the packet has
                                // gone out.
                                rspItem.Stage = ParseState.WaitHeader;
                                m_gw_parserState = rspItem.Stage;

                                setStatusBarText(Severity.Info, StringTable.ReadString(48024));

                                m_gwRspTimoutTimer.Stop();
                                m_gwRspTimoutTimer.Interval = 5000;
                                m_gwRspTimoutTimer.Start();

                                DailyFileLog.WriteLog(StringTable.ReadString(48039), Mode.Off);
                            }
                        }
                    }
                    catch (Exception exc) {
                        DailyFileLog.WriteLog(String.Format(StringTable.ReadString(48118), exc.Message), Mode.Enabled);

                        miscUpdatePktOutStatus(true);

                        setStatusBarText(Severity.Critical, StringTable.ReadString(48201));
                    }
                }
                else {
                    miscUpdatePktOutStatus(true);

                    setStatusBarText(Severity.Critical, StringTable.ReadString(48254));
                }
            }
            else {
                m_gw_queueExpectedEcho.Clear();
                m_gw_queueExpectedEcho.TrimExcess();
            }

            // Only one received byte is parsed per tick, while up to 20 are read per tick. At 10
            // ms a tick, parsing runs at about 100 bytes per second, and unparsed bytes wait in
            // m_gw_rxBuffer.
            if (m_gw_rxBufferInCount != m_gw_rxBufferOutCount) {
                switch(m_gw_parserState)
                {
                    case ParseState.WaitHeader: { 
                        // Bytes before a 0x02 header are consumed and dropped.
                        byte header = m_gw_rxBuffer[m_gw_rxBufferOutCount++];

                        if (header == 0x02) {
                            m_gw_parserState = ParseState.Body;
                            m_gw_ePacketCount = 0;
                        }
                        break;
                    }
                    case ParseState.Body: {
                        
                        byte ch = m_gw_rxBuffer[m_gw_rxBufferOutCount++];

                        if (ch == 0x03) {

                            // A reply counts only when processParsedEchoRsp accepts it. An
                            // unaccepted frame sends the parser back to wait for the next header,
                            // and the response timer keeps running.
                            if (processParsedEchoRsp(m_gw_ePacket, m_gw_ePacketCount, m_gw_queueExpectedEcho.First()))
                            {
                                //
                                // Stop the Command Response Timeout
                                //
                                m_gwRspTimoutTimer.Stop();
                                if (m_gw_queueExpectedEcho.Count != 0) {

                                    ProtocolState echoItem = m_gw_queueExpectedEcho[0];

                                    // The item is removed only if it is still marked as sent. An
                                    // item that the timeout handler reset for a retry stays
                                    // queued.
                                    if (echoItem.Stage != ParseState.None)
                                    {
                                        m_gw_queueExpectedEcho.Remove(echoItem);
                                    }
                                }

                                miscUpdatePktOutStatus(false);
                            }
                            else {
                                m_gw_parserState = ParseState.WaitHeader;
                            }
                        }
                        else {
                            // Append the body to the packet 
                            m_gw_ePacket[m_gw_ePacketCount++] = ch;
                            
                            // The body is capped at Length - 1, which is 499 bytes. Reaching the
                            // cap resets the parser, clears both buffers and drops every queued
                            // command.
                            if (m_gw_ePacketCount >= (m_gw_ePacket.Length - 1)) {
                                //
                                // We over flowed our gw_ePacket buffer. Drop this packet!! 
                                //
                                miscUpdatePktOutStatus(true);

                                setStatusBarText(Severity.Critical, StringTable.ReadString(48301));
                            }

                        }
                        break;

                    }
                }
            }

            //
            // Get the next Characters to the receive buffer
            //
            try {
                if (m_gateway.IsOpen) {
                    int numIterations = 0; 

                    // At most 20 bytes are read per tick, so one tick never blocks the UI for
                    // long. A TimeoutException from ReadByte after the 3 ms ReadTimeout is caught
                    // below and ignored.
                    while(((m_gateway.BytesToRead > 0) && (numIterations < 20)))
                    {
                        int rdVal = m_gateway.ReadByte();

                        m_gw_rxBuffer[m_gw_rxBufferInCount++] = (byte)rdVal;

                        //
                        // Check for buffer wrap 
                        //
                        if (m_gw_rxBufferInCount >= (m_gw_rxBuffer.Length - 1)) 
                        {
                            m_gw_rxBufferInCount = 0;      

                            miscUpdatePktOutStatus(true);

                            setStatusBarText(Severity.Critical, StringTable.ReadString(48348));

                            break;              // leave the while() loop. 
                        }
                    }
                }
            }
            catch(System.TimeoutException)
            {   
            }
            catch (Exception exc)
            {
                DailyFileLog.WriteLog(String.Format(StringTable.ReadString(48397), exc.Message), Mode.Enabled);
            }
                           
            // If we are not waiting on a response - Clear this out!!
            //
            if (m_gw_parserState == ParseState.None)
            {
                // Reset PacketCount 
                miscUpdatePktOutStatus(false);
            }
        }

        /// <summary>
        /// Resets the parser, both indexes and both buffers. Passing true also drops every queued
        /// command, so no later command is sent after a failure.
        /// </summary>
        private void miscUpdatePktOutStatus(bool reset) {
            // Reset PacketCount 
            m_gw_parserState = ParseState.None;
            m_gw_rxBufferInCount = 0;
            m_gw_rxBufferOutCount = 0;
            m_gw_ePacketCount = 0;

            Array.Clear(m_gw_rxBuffer, 0, m_gw_rxBuffer.Length);
            Array.Clear(m_gw_ePacket, 0, m_gw_ePacket.Length);

            if (reset) {
                // Discard all queued up messages!! 
                m_gw_queueExpectedEcho.Clear(); 
            }
        }

        private void GWEchoTimeoutHandler(System.Object sender, EventArgs e)
        {
            // The timeout handler decides between retry and failure. A WriteValue item simply
            // finishes its delay. Other items count down RetriesLeft: while it is above
            // zero it is decremented, and Stage goes back to None so the next poll resends the
            // packet. At zero, the queue is dropped, the timer stops and a Fatal status is raised.
            bool breakOut = true;

            if (m_gw_queueExpectedEcho.Count > 0)
            {
                ProtocolState rspItem = m_gw_queueExpectedEcho.First();
                if (rspItem.Mode == ProtocolMode.WriteValue) {
                    m_gw_queueExpectedEcho.Remove(rspItem);
                    m_gwRspTimoutTimer.Stop();
                    breakOut = false;
                }
                else if (rspItem.RetriesLeft != 0) {
                    // For example, a RetriesLeft of 2 gives two resends after the first timeout, so
                    // the command is tried three times before the queue is dropped.
                    rspItem.RetriesLeft--;
                    breakOut = false;
                    rspItem.Stage = ParseState.None;
                }
            }


            if (breakOut) {
                miscUpdatePktOutStatus(true);

                m_gwRspTimoutTimer.Stop();

                setStatusBarText(Severity.Fatal, StringTable.ReadString(48539));
            }
        }


        /// <summary>
        /// The port is closed on finalization only if it is still open. Call ClosePort to release
        /// it sooner.
        /// </summary>
        ~RadioSerialClient()
        {
            ClosePort(); 
        }

        internal bool IsPortOpen() {
            return m_gateway.IsOpen;
        }

        internal void ClosePort() {
            // Close the port out when done
            if (m_gateway.IsOpen) {
                m_gateway.Close();
            }
        }

        /// <summary>
        /// This only stores the values. ApplyPortSettings must be called for them to reach the
        /// serial port.
        /// </summary>
        internal void SetPortSettings(string com_port, int theBaudRate) {
            m_GwCfg.baudRate    = theBaudRate;
            m_GwCfg.comPort     = com_port;
        }

        /****************************************************************************\
        * @fn      ApplyPortSettings
        *
        * @brief   Applies the configured port name and baud rate to the Serial Port.
        *
        *
	    \****************************************************************************/
        internal bool ApplyPortSettings()
        {
            bool success = false;

            // SerialPort changes take effect only on a closed port. The port is reopened lazily by
            // the next send.
            if (m_gateway.IsOpen) {
                m_gateway.Close(); // Must close com port for any Changes to take effect. 
            }

            // With a null or empty port name, nothing is applied and false is returned.
            if (!string.IsNullOrEmpty(m_GwCfg.comPort))
            {
                try {
                    m_gateway.BaudRate = m_GwCfg.baudRate;

                    // The port is opened only when a command is sent.
                    m_gateway.PortName = m_GwCfg.comPort; 
                    success = true;
                }
                catch (Exception ex)
                {
                    DailyFileLog.WriteLog(String.Format(StringTable.ReadString(48554), 
                                        m_GwCfg.comPort, m_GwCfg.baudRate.ToString(), ex.Message), Mode.Enabled);
                }
            }

            return success;
        }

        /****************************************************************************\
        * @fn      openSerialGateway
        *
        * @brief   Opens a Serial Port for Gateway Cmd/Rsp Transactions.
        *
        *
	    \****************************************************************************/
        //
        private bool openSerialGateway()
        {
            // Returns true when the port was already open or opened now. On failure, the poll loop
            // drops the queue and reports a Critical status.
            bool success = false;

            // If it is not already open... just see if you can open the Serial port 
            if (m_gateway.IsOpen)
            {
                success = true;
            }
            else
            { 
                try {
                    m_gateway.Open(); // Open the Serial Port for action !!
                    success = true; 
                }
                catch (System.UnauthorizedAccessException exc)
                {
                    DailyFileLog.WriteLog(String.Format(StringTable.ReadString(48684), exc.Message), Mode.Enabled);
                }
                catch (System.IO.IOException exc)
                {
                    DailyFileLog.WriteLog(String.Format(StringTable.ReadString(48761), exc.Message), Mode.Enabled);
                }
                catch (System.Exception exc)
                {
                    // Exceptions other than access and IO errors are logged with Mode.Automatic
                    // instead of Mode.Enabled.
                    DailyFileLog.WriteLog(String.Format(StringTable.ReadString(48684), exc.Message), Mode.Automatic);
                }
            }

            return success; 
        }

        internal bool SendCommand(CommandFrame values) {
            ProtocolState cmd = new ProtocolState();
            cmd.Frame = values;
            bool success = buildGeneralCmdPacket(ref cmd);

            // Marks the command as expecting a framed reply, so it stays queued until it is
            // matched or times out.
            cmd.ExpectsReply  = true;
            cmdGWTransaction(cmd);
            return success;

        }

        internal bool SendWriteValue(ProgCmdWriteValue values) {
            bool success = true;

            ProtocolState cmd = new ProtocolState();

            byte[] bytesToSend  = values.ToBytes();
            Array.Copy(bytesToSend, cmd.Buffer,  bytesToSend.Length); 
            cmd.Position        = bytesToSend.Length; 

            cmdGWTransaction(cmd);

            return success; 
        }

        /****************************************************************************\
        * @fn      cmdGWTransaction
        *
        * @brief   Called to Queue a Transaction to the Gateway
	    \****************************************************************************/
        //
        private void cmdGWTransaction(ProtocolState cmd) {
            // A packet with Position 0 is never queued. This covers a failed build or an empty
            // write-value payload, and the caller still receives its own success value.
            if (cmd.Position != 0) {
                m_gw_queueExpectedEcho.Add(cmd);
            }
        }

        /// <summary>
        /// Frames the command as 0x02, then the ASCII text, then 0x03. Arguments are joined with
        /// the separator string 284. For example, arguments "a" and "b" give "a" + separator + "b".
        /// On any exception, Position stays 0, so the command is not queued.
        /// </summary>
        private bool buildGeneralCmdPacket(ref ProtocolState cmd) {

            bool success = false;

            try {
                string strFinal=string.Empty; 

                foreach(string innerStr in cmd.Frame.Arguments)
                {
                    if (!string.IsNullOrEmpty(strFinal)) {
                        strFinal += StringTable.ReadString(284);
                        strFinal += innerStr;
                    }
                    else {
                        strFinal = innerStr;
                    }
                }            

                // SerialSettings.PacketFormat is used here as the format string, with four
                // arguments.
                string strPacket = string.Format(SerialSettings.PacketFormat, StringTable.ReadString(287), cmd.Frame.Category, cmd.Frame.Function, strFinal); 

                //
                // Convert the message to bytes and build the packet to send
                //
                byte[] serialBytesToSend = Encoding.ASCII.GetBytes(strPacket);

                // The framing bytes match those the receive parser looks for: 0x02 as the header
                // and 0x03 as the trailer.
                cmd.Buffer[0]                 = 0x02;
                cmd.Position                  = 1;
                serialBytesToSend.CopyTo(cmd.Buffer, cmd.Position); 
                cmd.Position += serialBytesToSend.Length;
                cmd.Buffer[cmd.Position++]    = 0x03; 

                success = true;
            }
            catch (Exception)
            {
                cmd.Position = 0;
            }

            return success;
        }

        /****************************************************************************\
        * @fn      processParsedEchoRsp
        *
        * @brief   Checks the Echo done on the incoming parsed packet assembled in 
        *          the cmdRsp buffer.
        *          
        * The packet body starts with '*' and its fields are separated by commas.
        * The category and function of the response are compared to the 
        * pending command.
        */ 
        private bool processParsedEchoRsp(byte[] rxBuffer, int numBytes, ProtocolState cmdRsp)
        {
            // Returns true only for a reply that belongs to the pending command. The body must
            // start with '*', which is skipped. The rest is split on commas and each field is
            // trimmed. For example, "*A, B ,C" gives ["A","B","C"]. Fewer than 3 fields is
            // rejected.
            bool goodReception = false;

            int MinResponsePacketLength = 3; // Fields minimum to have a successful response packet. 

            List<string> SubStringRspList = new List<string>();

            if (numBytes > 0)
            {
                // First Byte better be the header declaring this is part of the response 
                if (rxBuffer[0] == '*') {
                    byte[] chars = new byte[numBytes];
                    Array.Clear(chars, 0, chars.Length); 

                    int charsCount = 0;

                    // Go thru to end of Response Packet Length
                    for (int rxIndex=1; rxIndex<numBytes; rxIndex++) {
                        byte currByte = rxBuffer[rxIndex]; 

                        // Compare every Bytes to see when a token split is observed. 
                        if (currByte == ',') {
                            string s = Encoding.ASCII.GetString(chars, 0, charsCount); 
                            SubStringRspList.Add(s.Trim());                             // Add it to the substring Rsp List
                            Array.Clear(chars, 0, chars.Length);                        // reset the buffer & count
                            charsCount=0;
                        }
                        else {
                            chars[charsCount++] = rxBuffer[rxIndex]; // Add all non-token bytes to array
                        }
                    } // for 

                    // If you have chars to add at end of Rx - add them
                    if (charsCount > 0) {
                        string s = Encoding.ASCII.GetString(chars, 0, charsCount); 
                        SubStringRspList.Add(s.Trim()); 
                    }


                    // Parse thru the Response Packet. 
                    if (SubStringRspList.Count >= MinResponsePacketLength) {
                        CommandFrame rspPacket = new CommandFrame();
                        rspPacket.ParseTokens(SubStringRspList);                              // Parse the ePacket into SubStrRspListing

                        // A reply is accepted when its category and function match the pending
                        // frame, when its category equals string 49097, or when its function
                        // equals string 378. Any other reply is ignored.
                        if ((rspPacket.Category == cmdRsp.Frame.Category) && 
                            (rspPacket.Function == cmdRsp.Frame.Function)) {
                            goodReception = true;
                            bool ECHO_of_Cmd=false;
                            foreach(string s in rspPacket.Arguments) {
                                if (s == StringTable.ReadString(35586)) {
                                    ECHO_of_Cmd = true;
                                    break; 
                                }
                            }

                            if (ECHO_of_Cmd)
                            {
                                setStatusBarText(Severity.Critical, StringTable.ReadString(49045));
                            }
                            else {
                                setStatusBarText(Severity.Warning, StringTable.ReadString(49082));
                            }
                        }
                        else if (rspPacket.Category == StringTable.ReadString(49097)) {
                            goodReception = true;
                            if (rspPacket.Function == StringTable.ReadString(35586)) {
                                setStatusBarText(Severity.Critical, StringTable.ReadString(49045));
                            }
                        }
                        else if (rspPacket.Function == StringTable.ReadString(378)) {
                            goodReception = true;
                            // This reads Arguments[0], so it relies on ParseTokens leaving at
                            // least one argument for the three-field minimum.
                            if (rspPacket.Arguments[0] == StringTable.ReadString(35586)) {
                                setStatusBarText(Severity.Critical, StringTable.ReadString(49045));
                            }
                        }
                    }

                }
            }

            return goodReception; 
        }




    }

}
