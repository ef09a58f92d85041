/*
 * Opens the serial link named in the configuration and asks the attached device for a list,
 * setting deviceOnline only when the reply has the expected type. ConnectPort builds serialPort
 * and starts connection on it. RequestDeviceList relies on that serialPort, so it does nothing
 * useful until a connect has succeeded. Both methods share isClosing and comPortConfigured as
 * guards. The small nested classes hold record, group, channel and alias data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace AliasEditor
{
	public partial class MainForm3 : Form
	{
		/// <summary>
		/// Any existing port is closed before a new one is opened. isPaused ends true only when
		/// connection.Start succeeds, and every failure path leaves it false.
		/// </summary>
		private void ConnectPort()
		{
			try
			{
                if (isClosing || !comPortConfigured)
                {
                    return;
                }

                DailyFileLog.WriteLog(StringTable.ReadString(26117), Mode.Off);
                ClosePort();
                // The flags are tested again after ClosePort, so no new port is opened once either
                // has changed.
                if (!isClosing && comPortConfigured)
                {
					if (string.IsNullOrEmpty(configuration.P25ComPort))
					{
						DailyFileLog.WriteLog(StringTable.ReadString(26218), Mode.Off);
						isPaused = false;
						return;
					}
					DailyFileLog.WriteLog(string.Format(StringTable.ReadString(26331), configuration.P25ComPort, configuration.P25BaudRate), Mode.Off);
					string[] ports = SerialPort.GetPortNames();
					DailyFileLog.WriteLog(StringTable.ReadString(26436) + string.Join(StringTable.ReadString(24109), ports), Mode.Off);
					// The port name must be one the system reports, or the method gives up before
					// any SerialPort is built.
					if (!ports.Contains(configuration.P25ComPort))
					{
						DailyFileLog.WriteLog(StringTable.ReadString(26499) + configuration.P25ComPort + StringTable.ReadString(24195), Mode.Off);
						isPaused = false;
						return;
					}
					DailyFileLog.WriteLog(StringTable.ReadString(26578) + configuration.P25ComPort, Mode.Off);
					serialPort = new SerialPort(configuration.P25ComPort, configuration.P25BaudRate);
                    // This is a third check just before Start. If it fails, the port that was just
                    // built is released through ClosePort.
                    if (!isClosing && comPortConfigured)
                    {
						DailyFileLog.WriteLog(StringTable.ReadString(26655), Mode.Off);
                        if (connection.Start(serialPort))
                        {
							DailyFileLog.WriteLog(StringTable.ReadString(26764), Mode.Off);
							isPaused = true;
						}
						else
						{
							ClosePort();
							DailyFileLog.WriteLog(StringTable.ReadString(26916), Mode.Off);
							isPaused = false;
						}
					}
					else
					{
						ClosePort();
					}
				}
			}
			catch (ArgumentException argEx)
			{
				// Each handler closes the port and clears isPaused. Only the general handler logs
				// with Mode.Enabled and adds the exception type name.
				ClosePort();
				DailyFileLog.WriteLog(StringTable.ReadString(27060) + argEx.Message, Mode.Off);
				isPaused = false;
			}
			catch (UnauthorizedAccessException accessEx)
			{
				ClosePort();
				DailyFileLog.WriteLog(StringTable.ReadString(27165) + accessEx.Message, Mode.Off);
				isPaused = false;
			}
			catch (Exception ex)
			{
				ClosePort();
				DailyFileLog.WriteLog(StringTable.ReadString(27284) + ex.GetType().Name + StringTable.ReadString(25051) + ex.Message, Mode.Enabled);
				isPaused = false;
			}
			finally
			{
				// pollingGate is reset on every path, including the early return at the top of the
				// try.
				pollingGate = 0;
				DailyFileLog.WriteLog(StringTable.ReadString(27359), Mode.Off);
			}
		}
		private void RequestDeviceList()
		{
			if (isClosing || !comPortConfigured)
			{
				return;
			}
			// The cache is cleared even when no request is sent below.
			aliasCache.Clear();
			if (!string.IsNullOrEmpty(configuration.P25ComPort) && serialPort != null)
			{
				// A single message is sent through a new DeviceClient, and the wait is bounded by
				// TimeoutMs.
				var deviceClient = new DeviceClient(serialPort);
				var reply = deviceClient.SendAndWait(new DeviceMessageEventArgs(StringTable.ReadString(294), StringTable.ReadString(532), StringTable.ReadString(411), new List<string>()), connection, TimeoutMs, null, null);
				// Only a reply of the expected type marks the device online; a null or other reply
				// tears the link down unless the form is closing.
				if (reply != null && reply.MessageType == StringTable.ReadString(301))
				{
					if (!isClosing && comPortConfigured)
					{
						deviceOnline = true;
					}
					return;
				}
				if (isClosing)
				{
					return;
				}
				// A missing or wrong reply stops the connection and closes the port.
				connection.Stop();
				ClosePort();
				return;
			}
		}
		private string ReadUnitId(DataRow row)
		{
			// The column value is passed through StripComment before it is returned.
			return StripComment(row.Field<string>(StringTable.ReadString(4282)));
		}
		private class ExportRecord
		{
			internal string UnitId;
			internal string Name;
			internal string Group;
			internal string Talkgroup;
			internal double Latitude;
			internal double Longitude;
			internal DateTime Time;
		}
		private class GroupEntry
		{
			internal string Id;
			internal string Label;
			internal ExportRecord Record;
		}
		private class ChannelEntry
		{
			internal string Code;
			internal string Description;
			/// <summary>
			/// Each instance gets its own empty dictionary, so Aliases is never null after
			/// construction.
			/// </summary>
			internal Dictionary<string, GroupEntry> Aliases = new Dictionary<string, GroupEntry>();
		}
		private class AliasEntry
		{
			internal string Key;
			internal string Name;
		}
	}
}
