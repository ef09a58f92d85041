/*
 * Keeps a UDP link to a GPS unit and its LTE settings, and passes what the unit sends back to
 * listeners through the ConfigurationUpdated event. TryConnect starts the client, and the client's
 * Connected event starts a one-second timer. The timer sends MD5-hashed credentials and then waits
 * for a reply that ParseResponse reports as Success, disconnecting if none arrives in time.
 * IsConfigChanged must run before ApplyConfiguration, because it compares against the stored
 * settings that ApplyConfiguration overwrites. Tenant lookups read the per-tenant lists in the
 * stored settings.
 */
namespace AliasEditor
{
	using RadioDiscoveryTool;
	using RadioDiscoveryTool.VEPG4Interface.Messaging;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Security.Cryptography;
	using System.Text;
	using System.Timers;

	internal class GpsConnectionManager
	{
		private string _statusText;
		private string _gpsIpAddress;
		private string _gpsUserLabel;
		/// <summary>
		/// Count of timer ticks between re-authentications once the link is Connected.
		/// </summary>
		private int _retryInterval;
		private System.Timers.Timer _timer;
		/// <summary>
		/// Ticks left before the timer acts; the timer callback lowers it and the packet handler
		/// resets it.
		/// </summary>
		private int _countdown;
		private ConnectionState _state;
		private UdpDiscoveryClient _client;
		private LTEConfigurationItems _config;

		public GpsConnectionManager()
		{
			_client = new UdpDiscoveryClient();
			_client.PacketReceived += new PacketReceivedHandler(OnPacketReceived);
			_retryInterval = 30;
			_config = new LTEConfigurationItems();
			_state = ConnectionState.Idle;
			// The timer ticks every second but is only started by the client's Connected event,
			// not here.
			_timer = new System.Timers.Timer();
			_timer.Interval = 1000;
			_timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerElapsed);
		}

		public event ConfigurationUpdatedHandler ConfigurationUpdated;

		public string StatusText
		{
			get
			{
				return _statusText;
			}
			private set
			{
				_statusText = value;
			}
		}

		public string GpsUserLabel
		{
			get
			{
				return _gpsUserLabel;
			}
			set
			{
				_gpsUserLabel = value;
			}
		}

		public string GpsIpAddress
		{
			get
			{
				return _gpsIpAddress;
			}
			set
			{
				_gpsIpAddress = value;
			}
		}

		private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// The test reads the value before it is lowered, so a countdown of 3 fires on the
			// fourth tick. After a successful reply sets it to 30, the next re-authentication
			// comes on the 31st tick.
			if(_countdown-- <= 0)
			{
				_countdown = _retryInterval;
				// Sending credentials moves the state to Waiting with 10 ticks to spare; a Success
				// reply in that window moves it back to Connected.
				if(_state == ConnectionState.Authenticating || _state == ConnectionState.Connected)
				{
					_state = ConnectionState.Waiting;
					_countdown = 10;
					Authenticate(_config.LTEGPS_UserName, _config.LTEGPS_Password);
				}
				else if(_state == ConnectionState.Waiting)
				{
					DailyFileLog.WriteLog(string.Format(StringTable.ReadString(53556), _statusText), Mode.Error);
					Disconnect();
				}
			}
		}

		internal bool IsConfigChanged(LTEConfigurationItems newConfig)
		{
			bool changed = false;
			// When any of the address, port, user name or password differs, the link is dropped as
			// a side effect, so the caller has to reconnect.
			if(newConfig.LTEGPSIPAddress != _config.LTEGPSIPAddress || newConfig.LTEGPSUDPPort != _config.LTEGPSUDPPort || newConfig.LTEGPS_UserName != _config.LTEGPS_UserName || newConfig.LTEGPS_Password != _config.LTEGPS_Password)
			{
				Disconnect();
				changed = true;
			}
			return changed;
		}

		internal void ApplyConfiguration(LTEConfigurationItems newConfig)
		{
			_config.CopyLteSettingsFrom(newConfig);
			GpsIpAddress = _config.LTEGPSIPAddress;
			if(!string.IsNullOrEmpty(_config.LTEGPSIPAddress))
			{
				_statusText = StringTable.ReadString(53679) + _config.LTEGPSIPAddress;
			}
			else
			{
				_statusText = "";
			}
		}

		/// <summary>
		/// Returns a new empty list when the tenant is not numeric or no entry matches; otherwise
		/// returns the list of the first matching entry.
		/// </summary>
		internal List<StatusMsgInformation> GetStatusMessages(string tenant)
		{
			int tenantId;
			List<StatusMsgInformation> messages;
			if(Int32.TryParse(tenant, out tenantId))
			{
				if(_config.LTEProcessConfigList.Exists((LTEProcessConfigurationItems item) => { return item.TenantId == tenantId; }))
				{
					messages = _config.LTEProcessConfigList.Find((LTEProcessConfigurationItems item) => { return item.TenantId == tenantId; }).StatusMsgList;
				}
				else
				{
					messages = new List<StatusMsgInformation>();
				}
			}
			else
			{
				messages = new List<StatusMsgInformation>();
			}
			return messages;
		}

		/// <summary>
		/// Uses the same tenant lookup as GetStatusMessages, but returns the alias list.
		/// </summary>
		internal List<AliasInformation> GetAliases(string tenant)
		{
			int tenantId;
			List<AliasInformation> aliases;
			if(Int32.TryParse(tenant, out tenantId))
			{
				if(_config.LTEProcessConfigList.Exists((LTEProcessConfigurationItems item) => { return item.TenantId == tenantId; }))
				{
					aliases = _config.LTEProcessConfigList.Find((LTEProcessConfigurationItems item) => { return item.TenantId == tenantId; }).AliasList;
				}
				else
				{
					aliases = new List<AliasInformation>();
				}
			}
			else
			{
				aliases = new List<AliasInformation>();
			}
			return aliases;
		}

		internal bool TryConnect()
		{
			bool started = false;
			// With no address it returns false and leaves the state unchanged.
			if(!string.IsNullOrEmpty(_config.LTEGPSIPAddress))
			{
				_statusText = StringTable.ReadString(53679) + _config.LTEGPSIPAddress;
				GpsIpAddress = _config.LTEGPSIPAddress;
				// The state is set before Start and goes back to Idle if Start fails.
				_state = ConnectionState.Authenticating;
				started = _client.Start(GpsIpAddress, _config.LTEGPSUDPPort);
				if(!started)
				{
					_state = ConnectionState.Idle;
				}
			}
			return started;
		}

		internal void Disconnect()
		{
			_client.Stop();
			_state = ConnectionState.Idle;
		}

		private void OnPacketReceived(object sender, PacketEventArgs e)
		{
			switch(e.Kind)
			{
			case Rank.DataReceived:
				byte[] data = new byte[e.Payload.Length];
				e.Payload.CopyTo(data, 0);
				List<ParsedRecord> records = new List<ParsedRecord>();
				Alignment result = ParseResponse(data, ref records);
				if(result == Alignment.Success)
				{
					// Only a reply that comes during the Waiting window restarts the full
					// re-authentication interval.
					if(_state == ConnectionState.Waiting)
					{
						_countdown = _retryInterval;
					}
					_state = ConnectionState.Connected;
				}
				// Records are sent as an Alert even when the reply as a whole is not a Success.
				if(records.Count() > 0)
				{
					NotifyConfigurationUpdated(null, records, NotificationKind.Alert);
				}
				break;
			case Rank.Connected:
				_state = ConnectionState.Authenticating;
				// Gives the link three ticks to settle before credentials are first sent.
				_countdown = 3;
				_timer.Start();
				NotifyConfigurationUpdated(null, null, NotificationKind.Normal2);
				break;
			case Rank.ConnectionClosed:
				_state = ConnectionState.Idle;
				_timer.Stop();
				NotifyConfigurationUpdated(null, null, NotificationKind.Normal2);
				break;
			}
		}

		/// <summary>
		/// Returns None2 when no packet decodes. Otherwise the result comes from the last packet
		/// decoded, and each non-status packet adds one record.
		/// </summary>
		internal Alignment ParseResponse(byte[] payload, ref List<ParsedRecord> records)
		{
			Alignment result = Alignment.None2;
			int remaining = System.Linq.Enumerable.Count(payload);
			List<DevicePacket> packets = new List<DevicePacket>();
			int offset = 0;
			// Decodes the packets in the payload one after another. For example, a 40-byte payload
			// holding packets of 24 and 16 bytes goes from 40 to 16 to 0 bytes remaining.
			while(remaining != 0)
			{
				try
				{
					DevicePacket decoder = new DevicePacket();
					byte[] chunk = new byte[remaining];
					System.Array.Copy(payload, offset, chunk, 0, remaining);
					DevicePacket packet = decoder.Decode(chunk);
					packets.Add(packet);
					if(remaining >= packet.GetEncodedSize())
					{
						remaining -= packet.GetEncodedSize();
						offset += packet.GetEncodedSize();
					}
					else
					{
						remaining = 0;
					}
				}
				catch(System.Exception ex)
				{
					// A decode error ends the loop but keeps the packets already decoded.
					remaining = 0;
					DailyFileLog.WriteLog(string.Format(StringTable.ReadString(53712), ex.Message), Mode.Error);
				}
			}
			if(packets.Count() > 0)
			{
				using(List<DevicePacket>.Enumerator enumerator = packets.GetEnumerator())
				{
					while(enumerator.MoveNext())
					{
						DevicePacket packet = enumerator.Current;
						string text = System.Text.Encoding.UTF8.GetString(packet.payload);
						string[] separators = new string[] { StringTable.ReadString(12377) };
						string[] lines = text.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
						// A reply with a single line holding the first marker is a status reply:
						// Partial, or Success if the line also holds the second marker.
						if(lines.Count() == 1 && lines[0].Contains(StringTable.ReadString(53846)))
						{
							result = Alignment.Partial;
							if(lines[0].Contains(StringTable.ReadString(53857)))
							{
								result = Alignment.Success;
							}
						}
						else
						{
							result = Alignment.Error;
							ParsedRecord record = new ParsedRecord();
							records.Add(record.FromLines(lines.ToList()));
						}
					}
				}
			}
			return result;
		}

		internal bool Authenticate(string userName, string password)
		{
			bool result = false;
			try
			{
				TXPkt_Authorization packet = new TXPkt_Authorization();
				string credentials = userName + StringTable.ReadString(53862) + password;
				byte[] hash = ComputeMd5(credentials);
				// If the hash length does not match the field, the packet is queued with md5Auth
				// left unchanged. A null hash from ComputeMd5 makes Count throw, which the catch
				// below logs, and the method returns false.
				if(System.Linq.Enumerable.Count(hash) == System.Linq.Enumerable.Count(packet.md5Auth))
				{
					System.Array.Copy(hash, packet.md5Auth, System.Linq.Enumerable.Count(packet.md5Auth));
				}
				_client.QueueMessage(packet);
				// True means the packet was queued, not that the unit accepted it.
				result = true;
			}
			catch(Exception ex)
			{
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(53865), ex.Message), Mode.Error);
			}
			return result;
		}

		internal byte[] ComputeMd5(string input)
		{
			byte[] hash = null;
			try
			{
				MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
				byte[] bytes = System.Text.Encoding.ASCII.GetBytes(input);
				hash = md5.ComputeHash(bytes);
			}
			catch(Exception ex)
			{
				// The input is replaced by a fixed mask in the log, so the credentials are not
				// written out.
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(53974), "***", ex.Message), Mode.Warning);
			}
			// Returns null if hashing failed.
			return hash;
		}

		private void NotifyConfigurationUpdated(ParsedRecord record, List<ParsedRecord> records = null, NotificationKind kind = NotificationKind.Normal2, string note = "")
		{
			DeviceEventArgs args = new DeviceEventArgs();
			// Records is always a list, and it is empty when no records are passed.
			args.Records = new List<ParsedRecord>();
			args.Title = _statusText;
			// Each event carries the current title, running flag and state, taken at the moment it
			// is raised.
			args.IsRunning = _client.IsRunning();
			args.State = _state;
			args.Kind = kind;
			args.Note = note;
			if(record != null)
			{
				args.Record = new ParsedRecord();
				args.Record.CopyFrom(record);
			}
			if(records != null)
			{
				using(List<ParsedRecord>.Enumerator enumerator = records.GetEnumerator())
				{
					while(enumerator.MoveNext())
					{
						ParsedRecord source = enumerator.Current;
						// Each record is copied into a new ParsedRecord, so handlers get different
						// instances from the list that was passed in.
						ParsedRecord copy = new ParsedRecord();
						copy.CopyFrom(source);
						args.Records.Add(copy);
					}
				}
			}
			OnConfigurationUpdated(args);
		}

		protected virtual void OnConfigurationUpdated(DeviceEventArgs e)
		{
			// The delegate is copied once, so the null check and the call use the same value.
			ConfigurationUpdatedHandler handler = ConfigurationUpdated;
			if(handler != null)
			{
				handler(this, e);
			}
		}
	}
}
