/*
 * Coordinates the tool's work: it loads settings, creates a serial radio client, turns GPS and
 * voice-call log files into KML exports, and sends commands to the radio. InitializeRadio must run
 * first, because it fills m_settings and creates radioClient, and the import, probe and radio
 * methods read these. Radio status changes and operation results are both wrapped in
 * MessageEventArgs by the PostMessage overloads and raised through OnMessagePosted. A timer
 * started in the constructor does log-file housekeeping every five minutes, and the finalizer
 * writes the current settings back.
 */
using System.Collections.Generic;
using System.IO;
using System.Timers;

using RadioDiscoveryTool;
using RadioDiscoveryTool.ToKML;

namespace AliasEditor
{
    internal class DiscoveryController
	{
		private DriverChecker driverChecker;

		private RDTSettings settings;

		/// <summary>
		/// Overwritten by each ImportGpsLogs call and stamped onto every track built during that
		/// call.
		/// </summary>
		public string radioId;

		/// <summary>
		/// Kilometers until SetDistanceUnit changes it; ParseVoiceCallLogs passes it to each
		/// call-log load.
		/// </summary>
		public DistanceUnit distanceUnit;

		/// <summary>
		/// Null until InitializeRadio runs. The connection, port and send methods below use it
		/// without a check, so calling them earlier throws NullReferenceException.
		/// </summary>
		private RadioSerialClient radioClient;

		private Timer logTimer;

		public DiscoveryController()
		{
			driverChecker = new DriverChecker();
			distanceUnit = DistanceUnit.Kilometers;
			logTimer = new Timer();
			// The interval is in milliseconds, so 300000 is five minutes. Elapsed first fires five
			// minutes after construction, then repeats, on a thread-pool thread rather than the
			// caller's thread.
			logTimer.Interval = 300000.0;
			logTimer.Elapsed += OnLogTimerElapsed;
			logTimer.Start();
		}

		/// <summary>
		/// Runs on the finalizer thread when the garbage collector reclaims the controller, so
		/// settings are saved at an unpredictable time, and m_settings is still null if
		/// InitializeRadio never ran.
		/// </summary>
		~DiscoveryController()
		{
			SaveAppSettings();
		}

		public RDTSettings m_settings
		{
			get
			{
				return settings;
			}
			set
			{
				settings = value;
			}
		}

		public event ValueChangedHandler MessagePosted;

		public void InitializeRadio()
		{
			// Settings must load before the client is built from RadioSerialConfiguration; a load
			// warning reaches only handlers already subscribed to MessagePosted.
			LoadAppSettings();
			radioClient = new RadioSerialClient(m_settings.RadioSerialConfiguration);
			radioClient.StatusChanged +=
				OnRadioStatusChanged;

			DailyFileLog.WriteLog(
				StringTable.ReadString(47094),
				Mode.Off);
		}

		private void OnLogTimerElapsed(object sender,
			ElapsedEventArgs e)
		{
			// On each tick, a log file is begun when IsLogForToday returns true; then, if
			// DeleteOldLogs returns true, the removal is recorded.
			if (DailyFileLog.IsLogForToday())
			{
				DailyFileLog.BeginLogFile(
					StringTable.ReadString(44447));
			}

			if (DailyFileLog.DeleteOldLogs())
			{
				DailyFileLog.WriteLog(
					StringTable.ReadString(47113),
					Mode.Off);
			}
		}

		private void OnRadioStatusChanged(object sender,
			ResponseEventArgs response)
		{
			PostMessage(response);
		}

		private void PostMessage(ResponseEventArgs response)
		{
			MessageEventArgs messageEventArgs =
				new MessageEventArgs();

			messageEventArgs.Category =
				MessageCategory.Information;

			messageEventArgs.Radio = response;
			OnMessagePosted(messageEventArgs);
		}

		private void PostMessage(StatusEventArgs status,
			MessageCategory category =
				MessageCategory.General)
		{
			MessageEventArgs messageEventArgs =
				new MessageEventArgs();

			messageEventArgs.Category = category;
			messageEventArgs.Status = status;
			OnMessagePosted(messageEventArgs);
		}

		protected virtual void OnMessagePosted(MessageEventArgs e)
		{
			// Copying the delegate to a local keeps a concurrent unsubscribe between the null
			// check and the call from causing a NullReferenceException.
			ValueChangedHandler handler =
				MessagePosted;

			if (handler != null)
			{
				handler(this, e);
			}
		}

		private void LoadAppSettings()
		{
			SettingsStore settingsStore = new SettingsStore();
			bool success = false;
			// The loaded value replaces m_settings even when success comes back false, and the
			// data directories are ensured in either case.
			m_settings = settingsStore.LoadSettings(ref success);
			if (!success)
			{
				StatusEventArgs status =
					new StatusEventArgs();

				string text = StringTable.ReadString(47188);
				status.Text = text;
				status.Succeeded = false;
				PostMessage(status,
					MessageCategory.Warning);
			}

			settingsStore.EnsureDataDirectories();
		}

		private void SaveAppSettings()
		{
			SettingsStore settingsStore = new SettingsStore();
			settingsStore.SaveSettings(m_settings);
		}

		public void SetDistanceUnit(DistanceUnit unit)
		{
			distanceUnit = unit;
		}

		public bool ImportGpsLogs(string[] files,
			string exportPath, string selectedRadioId,
			out List<BatterySample> batterySamples)
		{
			bool result = false;
			batterySamples = null;
			StatusEventArgs status =
				new StatusEventArgs();

			GpsFixParser gpsFixParser =
				new GpsFixParser();

			List<TrackStatistics> tracks = new List<TrackStatistics>();
			List<BatterySample> samples = new List<BatterySample>();
			radioId = selectedRadioId;
			foreach (string file in files)
			{
				// Each file becomes one track named after the file without its extension, so
				// logs/day1.txt gives day1.
				TrackStatistics track =
					new TrackStatistics(Path.GetFileNameWithoutExtension(file));

				track.RadioId = radioId;
				// Every file adds samples to the same shared list.
				track.Points.AddRange(
					gpsFixParser.ReadFixesFromFile(file, ref samples));

				track.Calculate();
				tracks.Add(track);
			}

			// batterySamples stays null unless some file produced a sample; otherwise it is the
			// single list shared by all files.
			if (samples.Count > 0)
			{
				batterySamples = samples;
			}

			// A nonempty files array always yields tracks, even when a file produced no points, so
			// only an empty array reaches the else branch.
			if (tracks.Count > 0)
			{
				KmlExporter kmlExporter =
					new KmlExporter();

				if (kmlExporter.ExportTracks(
					exportPath, radioId, tracks, m_settings))
				{
					status.Text =
						StringTable.ReadString(47253);

					status.Succeeded = true;
				}
				else
				{
					status.Text =
						StringTable.ReadString(47306);

					status.Succeeded = false;
				}
			}
			else
			{
				status.Text =
					StringTable.ReadString(47411);

				status.Succeeded = false;
			}

			PostMessage(status);
			return result;
		}

		public bool ParseVoiceCallLogs(string[] files,
			string exportPath, out List<VoiceCallLogInfo> callLogs,
			out string exportedFile)
		{
			bool result = false;
			exportedFile = string.Empty;
			StatusEventArgs status =
				new StatusEventArgs();

			CallLogParser callLogParser = new CallLogParser();
			List<VoiceCallLogInfo> loaded = new List<VoiceCallLogInfo>();
			foreach (string file in files)
			{
				VoiceCallLogInfo voiceCallLogInfo =
					callLogParser.LoadCallLog(file, distanceUnit);

				// A null result marks a failed file, but its failure text is replaced below if any
				// other file loaded.
				if (voiceCallLogInfo != null)
				{
					loaded.Add(voiceCallLogInfo);
				}
				else
				{
					status.Text =
						StringTable.ReadString(47452);

					status.Succeeded = false;
				}
			}

			if (loaded.Count > 0)
			{
				KmlExporter2 kmlExporter =
					new KmlExporter2();

				// The exporter writes the output file path into exportedFile through ref;
				// exportedFile stays empty when nothing loaded.
				kmlExporter.ExportCallLogs(
					exportPath, loaded, m_settings, callLogParser,
					ref exportedFile);

				callLogs = loaded;
				status.Text =
					StringTable.ReadString(47575);

				status.Succeeded = true;
			}
			else
			{
				callLogs = null;
				status.Text =
					StringTable.ReadString(47634);

				status.Succeeded = false;
			}

			PostMessage(status);
			return result;
		}

		public Dictionary<string, FileKind> GetFileKinds(
			string[] files)
		{
			Dictionary<string, FileKind> kinds =
				new Dictionary<string, FileKind>();

			CallLogParser callLogParser = new CallLogParser();
			foreach (string file in files)
			{
				FileKind fileKind =
					callLogParser.DetectCallLogType(file);

				// For a repeated path, the first detected kind is kept, though detection still
				// runs each time. Keys compare case-sensitively, so paths that differ only in case
				// count as different files.
				if (!kinds.ContainsKey(file))
				{
					kinds.Add(file, fileKind);
				}
			}

			return kinds;
		}

		internal bool IsRadioConnected()
		{
			return radioClient.IsPortOpen();
		}

		internal void CloseRadio()
		{
			radioClient.ClosePort();
		}

		internal void WriteRadioSetting(string portName, int baudRate)
		{
			// The port settings are stored first and then applied, so the apply step uses the new
			// port name and baud rate.
			radioClient.SetPortSettings(portName, baudRate);
			radioClient.ApplyPortSettings();
		}

		internal bool ProbeRadio(FileKind kind)
		{
			bool result = false;
			// Without a configured COM port, nothing is sent and the method returns false.
			if (!string.IsNullOrEmpty(m_settings.RadioSerialConfiguration.comPort))
			{
				KeyCommandFrame command = new KeyCommandFrame();
				command.Function = StringTable.ReadString(378);
				// FileKind.GpsLog selects one argument; every other kind gets the other.
				if (kind == FileKind.GpsLog)
				{
					command.Arguments.Add(
						StringTable.ReadString(19665));
				}
				else
				{
					command.Arguments.Add(
						StringTable.ReadString(47761));
				}

				result = radioClient.SendCommand(command);
			}

			return result;
		}

		internal bool WriteRadioValue(byte address,
			ushort value)
		{
			bool result = false;
			// Uses the same COM-port guard as ProbeRadio; the payload is built from a fixed code,
			// the address and the value.
			if (!string.IsNullOrEmpty(m_settings.RadioSerialConfiguration.comPort))
			{
				ProgCmdWriteValue progCmdWriteValue = new ProgCmdWriteValue();
				progCmdWriteValue.SetPayload(14184, address,
					value);

				result = radioClient.SendWriteValue(progCmdWriteValue);
			}

			return result;
		}
	}
}
