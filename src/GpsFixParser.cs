/*
 * Turns text lines into GpsPosition objects, one line at a time through ParseLine or a whole file
 * through ReadFixesFromFile, which also gathers BatterySample records. Each line goes to ParseRmc,
 * ParseGga or ParseGll depending on which StringTable marker it contains. Each of these splits the
 * line on commas, drops it unless a status field matches an expected value, and merges it into a
 * dictionary keyed by the line's time field. Lines of different kinds with the same key therefore
 * fill in one shared GpsPosition: later lines overwrite coordinates, while fix quality is kept
 * once set. Battery lines attach a copy of their sample to the entry that the positions
 * dictionary's Last() returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RadioDiscoveryTool.ToKML;

namespace AliasEditor
{
	internal class GpsFixParser
	{
		/// <summary>
		/// Every ReadFixesFromFile call clears and refills this list and returns this same list, so
		/// a caller holding an earlier result sees it change on the next read.
		/// </summary>
		private List<GpsPosition> fixes;

		public GpsFixParser()
		{
			fixes = new List<GpsPosition>();
		}

		/// <summary>
		/// Uses a fresh dictionary, so nothing carries over between calls. Returns null for a null
		/// or empty line, for a line with none of the three markers, or for one its parser rejects;
		/// battery lines are not handled here.
		/// </summary>
		public GpsPosition ParseLine(string line)
		{
			GpsPosition result = null;
			Dictionary<string, GpsPosition> positions = new Dictionary<string, GpsPosition>();
			if (!string.IsNullOrEmpty(line))
			{
				if (line.Contains(StringTable.ReadString(68960)))
				{
					ParseRmc(ref positions, line);
				}
				else if (line.Contains(StringTable.ReadString(68967)))
				{
					ParseGga(ref positions, line);
				}
				else if (line.Contains(StringTable.ReadString(68974)))
				{
					ParseGll(ref positions, line);
				}
				if (positions.Count > 0)
				{
					// A single line adds at most one key, so First() is the only entry.
					result = positions.First().Value;
				}
			}
			return result;
		}

		/// <summary>
		/// Positions from all marker kinds are merged by time key across the whole file and then
		/// copied into fixes, giving one position per distinct key. Battery samples are appended to
		/// the caller's list, not substituted for it. A missing file is logged and gives an empty
		/// list. Because fixes is filled only after the loop, an exception while reading or parsing
		/// lines is logged and the list comes back empty.
		/// </summary>
		public List<GpsPosition> ReadFixesFromFile(string path, ref List<BatterySample> batterySamples)
		{
			fixes.Clear();
			Dictionary<string, GpsPosition> positions = new Dictionary<string, GpsPosition>();
			Dictionary<string, BatterySample> samples = new Dictionary<string, BatterySample>();
			if (File.Exists(path))
			{
				try
				{
					// The markers are tested in this order and the first match wins, so a line
					// containing several markers reaches only one parser.
					foreach (string line in File.ReadAllLines(path).ToList())
					{
						if (line.Contains(StringTable.ReadString(68960)))
						{
							ParseRmc(ref positions, line);
						}
						else if (line.Contains(StringTable.ReadString(68967)))
						{
							ParseGga(ref positions, line);
						}
						else if (line.Contains(StringTable.ReadString(68974)))
						{
							ParseGll(ref positions, line);
						}
						else if (line.Contains(StringTable.ReadString(68981)))
						{
							// Battery lines get the positions built so far, so a sample can attach
							// only to a position from an earlier line.
							ParseBatteryLine(ref samples, ref positions, line);
						}
					}
					foreach (KeyValuePair<string, GpsPosition> entry in positions)
					{
						fixes.Add(entry.Value);
					}
					foreach (KeyValuePair<string, BatterySample> entry in samples)
					{
						batterySamples.Add(entry.Value);
					}
				}
				catch (Exception ex)
				{
					DailyFileLog.WriteLog(string.Format(StringTable.ReadString(68992), path, ex.Message), Mode.Error);
				}
			}
			else
			{
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(69101), path), Mode.Error);
			}
			return fixes;
		}

		/// <summary>
		/// Needs at least 11 fields and a status in field 2 equal to the expected StringTable
		/// value; otherwise the line is ignored. Field 1 is the key and is passed with the date in
		/// field 9 to ParseDateTime. Fields 3 to 6 are coordinates with hemispheres, and field 7 is
		/// the speed.
		/// </summary>
		private void ParseRmc(ref Dictionary<string, GpsPosition> positions, string line)
		{
			string[] array = line.Split(',');
			if (array.Count() <= 10)
			{
				return;
			}
			string status = array[2].Trim();
			if (!(status == StringTable.ReadString(69148)))
			{
				return;
			}
			string key = array[1].Trim();
			string date = array[9].Trim();
			string latitude = array[3].Trim();
			string latHemisphere = array[4].Trim();
			string longitude = array[5].Trim();
			string longHemisphere = array[6].Trim();
			string speed = array[7].Trim();
			// An entry already made by a line with the same key has its coordinates, speed and
			// time overwritten, but an existing fix quality is left alone.
			if (positions.ContainsKey(key))
			{
				GpsPosition position = positions[key];
				position.ParseLatitude(latitude, latHemisphere);
				position.ParseLongitude(longitude, longHemisphere);
				position.ParseSpeed(speed);
				position.ParseDateTime(date, key);
				if (string.IsNullOrEmpty(position.GpsFixQuality))
				{
					position.GpsFixQuality = status;
					position.GpsFixDescription = StringTable.ReadString(69151);
				}
				if (!position.When.HasValue)
				{
					position.ParseDateTime(date, key);
				}
				return;
			}
			GpsPosition newPosition = new GpsPosition();
			newPosition.ParseLatitude(latitude, latHemisphere);
			newPosition.ParseLongitude(longitude, longHemisphere);
			newPosition.ParseSpeed(speed);
			newPosition.ParseDateTime(date, key);
			newPosition.GpsFixQuality = status;
			newPosition.GpsFixDescription = StringTable.ReadString(69151);
			positions.Add(key, newPosition);
		}

		/// <summary>
		/// Needs at least 7 fields. Field 6 carries the status followed by a '*' checksum, which is
		/// cut off before the comparison. Field 5 is the key and fields 1 to 4 the coordinates; no
		/// time or speed is set here.
		/// </summary>
		private void ParseGll(ref Dictionary<string, GpsPosition> positions, string line)
		{
			string[] array = line.Split(',');
			if (array.Count() <= 6)
			{
				return;
			}
			string status = array[6].Trim();
			int checksumStart = status.IndexOf('*');
			if (checksumStart >= 0)
			{
				status = status.Substring(0, checksumStart);
			}
			if (!(status == StringTable.ReadString(69148)))
			{
				return;
			}
			string key = array[5].Trim();
			string latitude = array[1].Trim();
			string latHemisphere = array[2].Trim();
			string longitude = array[3].Trim();
			string longHemisphere = array[4].Trim();
			if (positions.ContainsKey(key))
			{
				GpsPosition position = positions[key];
				position.ParseLatitude(latitude, latHemisphere);
				position.ParseLongitude(longitude, longHemisphere);
				if (string.IsNullOrEmpty(position.GpsFixQuality))
				{
					position.GpsFixQuality = status;
					position.GpsFixDescription = StringTable.ReadString(69184);
				}
				return;
			}
			GpsPosition newPosition = new GpsPosition();
			newPosition.ParseLatitude(latitude, latHemisphere);
			newPosition.ParseLongitude(longitude, longHemisphere);
			newPosition.GpsFixQuality = status;
			newPosition.GpsFixDescription = StringTable.ReadString(69184);
			positions.Add(key, newPosition);
		}

		/// <summary>
		/// Returns unless there are at least 11 fields and field 6 equals one StringTable value.
		/// The quality stored below, and passed to DescribeFixQuality, is therefore always that
		/// value.
		/// </summary>
		private void ParseGga(ref Dictionary<string, GpsPosition> positions, string line)
		{
			string[] array = line.Split(',');
			if (array.Count() <= 10 || !(StringTable.ReadString(69217) == array[6].Trim()))
			{
				return;
			}
			string key = array[1].Trim();
			string latitude = array[2].Trim();
			string latHemisphere = array[3].Trim();
			string longitude = array[4].Trim();
			string longHemisphere = array[5].Trim();
			// Field 9 is the altitude; of the three parsers, only this one sets altitude.
			string altitude = array[9].Trim();
			if (positions.ContainsKey(key))
			{
				GpsPosition position = positions[key];
				position.ParseLatitude(latitude, latHemisphere);
				position.ParseLongitude(longitude, longHemisphere);
				position.ParseAltitude(altitude);
				if (string.IsNullOrEmpty(position.GpsFixQuality))
				{
					position.GpsFixQuality = array[6].Trim();
					position.GpsFixDescription = DescribeFixQuality(array[6].Trim());
				}
				return;
			}
			GpsPosition newPosition = new GpsPosition();
			newPosition.ParseLatitude(latitude, latHemisphere);
			newPosition.ParseLongitude(longitude, longHemisphere);
			newPosition.ParseAltitude(altitude);
			newPosition.GpsFixQuality = array[6].Trim();
			newPosition.GpsFixDescription = DescribeFixQuality(array[6].Trim());
			positions.Add(key, newPosition);
		}

		/// <summary>
		/// Maps a single character '0' to '8' to its own StringTable text. Null, empty or longer
		/// input such as "12", or any other single character, falls through to a text built from
		/// two StringTable pieces around the raw value.
		/// </summary>
		private static string DescribeFixQuality(string quality)
		{
			if (quality != null && quality.Length == 1)
			{
				switch (quality[0])
				{
				case '0':
					return StringTable.ReadString(69220);
				case '1':
					return StringTable.ReadString(69235);
				case '2':
					return StringTable.ReadString(69262);
				case '3':
					return StringTable.ReadString(69279);
				case '4':
					return StringTable.ReadString(69294);
				case '5':
					return StringTable.ReadString(69333);
				case '6':
					return StringTable.ReadString(69352);
				case '7':
					return StringTable.ReadString(69405);
				case '8':
					return StringTable.ReadString(69430);
				}
			}
			return StringTable.ReadString(69451) + quality + StringTable.ReadString(69470);
		}

		/// <summary>
		/// Drops everything from the first '*' on, then needs at least 10 comma fields. Field 1 is
		/// the date and field 2 the time, which is also the key, so a later line with the same time
		/// is ignored and the first sample stays.
		/// </summary>
		private void ParseBatteryLine(ref Dictionary<string, BatterySample> samples, ref Dictionary<string, GpsPosition> positions, string line)
		{
			string[] array = line.Split('*')[0].Split(',');
			if (array.Count() < 10)
			{
				return;
			}
			string time = array[2];
			string date = array[1];
			string powerState = array[9];
			string cycleCount = array[7];
			string batteryLevel = array[3];
			string batteryHealth = array[4];
			string batteryVoltage = array[5];
			string healthStatus = array[6];
			string chargePercentage = array[8];
			BatterySample sample;
			if (samples.ContainsKey(time))
			{
				sample = samples[time];
				return;
			}
			sample = new BatterySample();
			sample.ParseDateTime(date, time);
			sample.ParseCycleCount(cycleCount);
			sample.ParseChargePercentage(chargePercentage);
			sample.ParseBatteryVoltage(batteryVoltage);
			sample.ParseHealthStatus(healthStatus);
			sample.ParseBatteryLevel(batteryLevel);
			sample.ParseBatteryHealth(batteryHealth);
			sample.ParsePowerState(powerState);
			// Only the entry that Last() returns is considered, and only if it has no Context yet.
			// It receives a new BatterySample filled by CopyFrom, not the stored sample object
			// itself.
			if (positions.Count > 0)
			{
				GpsPosition lastPosition = positions.Last().Value;
				if (lastPosition != null && lastPosition.Context == null)
				{
					lastPosition.Context = new BatterySample();
					lastPosition.Context.CopyFrom(sample);
				}
			}
			samples.Add(time, sample);
		}
	}
}
