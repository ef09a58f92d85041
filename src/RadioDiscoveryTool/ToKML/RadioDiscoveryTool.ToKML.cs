/*
 * Defines two serializable data types. VoiceLatLongInfo holds a location parsed from text, with
 * one validity flag per coordinate. VoiceCallDetails groups radio and local-setting strings with
 * one such location. The Set methods change a coordinate and raise its flag only when parsing
 * succeeds, so a default instance reads zero with every flag false until then. Copying a
 * VoiceCallDetails builds its own VoiceLatLongInfo rather than sharing the source's.
 */
using System;
using System.Globalization;
using System.Linq;
using AliasEditor;

namespace RadioDiscoveryTool.ToKML
{
	/// <summary>
	/// Each coordinate has an Is...Valid flag because 0.0 is also a real coordinate and cannot mark
	/// a value as unset.
	/// </summary>
	[Serializable]
	public class VoiceLatLongInfo
	{
		public double Latitude { get; set; }

		public double Longitude { get; set; }

		public double Altitude { get; set; }

		public bool IsLatValid { get; set; }

		public bool IsLongValid { get; set; }

		public bool IsAltValid { get; set; }

		public VoiceLatLongInfo()
		{
			IsLatValid = false;
			IsLongValid = false;
			IsAltValid = false;
			Latitude = 0.0;
			Longitude = 0.0;
			Altitude = 0.0;
		}

		public VoiceLatLongInfo(VoiceLatLongInfo other)
		{
			Latitude = other.Latitude;
			Longitude = other.Longitude;
			Altitude = other.Altitude;
			IsAltValid = other.IsAltValid;
			IsLatValid = other.IsLatValid;
			IsLongValid = other.IsLongValid;
		}

		/// <summary>
		/// Needs an apostrophe after at least one character; without one it returns and leaves the
		/// latitude unchanged. When a '"' follows the apostrophe, the text before the apostrophe is
		/// read as degrees.minutes and the text between the marks as seconds: "48.07'30\"N" gives
		/// 48 + 7/60 + 30/3600 = 48.125. Otherwise the decimal form below is used. A hemisphere
		/// containing 'S' negates the result, failed parses leave the value unchanged, and
		/// exceptions are logged.
		/// </summary>
		public void SetLatitude(string latitude)
		{
			int apostropheIndex = latitude.IndexOf('\'', 0);
			if (apostropheIndex <= 0)
			{
				return;
			}
			try
			{
				string degreesMinutesText = latitude.Substring(0, apostropheIndex).Trim();
				int separatorIndex = latitude.IndexOf('"', apostropheIndex + 1);
				if (separatorIndex != 0 && separatorIndex > apostropheIndex)
				{
					string secondsText = latitude.Substring(apostropheIndex + 1, separatorIndex - (apostropheIndex + 1)).Trim();
					string hemisphereText = latitude.Substring(separatorIndex + 1, 1).Trim();
					if (double.TryParse(degreesMinutesText, NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
					{
						double degrees = Math.Truncate(result);
						// Rounding to six places before truncating stops a product that floating
						// point lands just below a whole number from losing a minute.
						double minutes = (result - degrees) * 100.0;
						minutes = Math.Round(minutes, 6);
						minutes = Math.Truncate(minutes);
						double seconds = 0.0;
						if (double.TryParse(secondsText, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
						{
							// Seconds above 100 are read as hundredths, so "3050" becomes 30.5.
							if (result > 100.0)
							{
								result /= 100.0;
							}
							seconds = result;
						}
						degrees = degrees + minutes / 60.0 + seconds / 3600.0;
						Latitude = Math.Round(degrees, 6);
						if (hemisphereText.Contains('S'))
						{
							Latitude *= -1.0;
						}
						IsLatValid = true;
					}
				}
				else
				{
					separatorIndex = latitude.IndexOf('.', 0);
					if (separatorIndex > 0)
					{
						string degreesText = latitude.Substring(0, separatorIndex);
						// Degrees come from the text before the first '.'. Minutes come from the
						// text after it, minus the final two characters, and the hemisphere comes
						// from the last character.
						string minutesText = latitude.Substring(separatorIndex + 1, latitude.Length - separatorIndex - 3);
						string hemisphereText = latitude.Substring(latitude.Length - 1, 1).Trim();
						if (double.TryParse(degreesText, NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
						{
							double degrees = Math.Truncate(result);
							if (double.TryParse(minutesText, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
							{
								double minutes = Math.Round(result, 6);
								degrees += minutes / 60.0;
								Latitude = Math.Round(degrees, 6);
								if (hemisphereText.Contains('S'))
								{
									Latitude *= -1.0;
								}
								IsLatValid = true;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(69473), ex.Message), Mode.Error);
			}
		}

		public void SetLongitude(string longitude)
		{
			// The same two formats as SetLatitude, with 'W' making the value negative.
			int apostropheIndex = longitude.IndexOf('\'', 0);
			if (apostropheIndex <= 0)
			{
				return;
			}
			try
			{
				string degreesMinutesText = longitude.Substring(0, apostropheIndex).Trim();
				int separatorIndex = longitude.IndexOf('"', apostropheIndex + 1);
				if (separatorIndex != 0 && separatorIndex > apostropheIndex)
				{
					string secondsText = longitude.Substring(apostropheIndex + 1, separatorIndex - (apostropheIndex + 1)).Trim();
					string hemisphereText = longitude.Substring(separatorIndex + 1, 1).Trim();
					if (double.TryParse(degreesMinutesText, NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
					{
						double degrees = Math.Truncate(result);
						double minutes = (result - degrees) * 100.0;
						minutes = Math.Round(minutes, 6);
						minutes = Math.Truncate(minutes);
						double seconds = 0.0;
						if (double.TryParse(secondsText, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
						{
							if (result > 100.0)
							{
								result /= 100.0;
							}
							seconds = result;
						}
						degrees = degrees + minutes / 60.0 + seconds / 3600.0;
						Longitude = Math.Round(degrees, 6);
						if (hemisphereText.Contains('W'))
						{
							Longitude *= -1.0;
						}
						IsLongValid = true;
					}
					// Returning here keeps the decimal form below from also running after the
					// seconds form has been tried.
					return;
				}
				separatorIndex = longitude.IndexOf('.', 0);
				if (separatorIndex > 0)
				{
					string degreesText = longitude.Substring(0, separatorIndex);
					string minutesText = longitude.Substring(separatorIndex + 1, longitude.Length - separatorIndex - 3);
					string hemisphereText = longitude.Substring(longitude.Length - 1, 1).Trim();
					if (double.TryParse(degreesText, NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
					{
						double degrees = Math.Truncate(result);
						if (double.TryParse(minutesText, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
						{
							double minutes = Math.Round(result, 6);
							degrees += minutes / 60.0;
							Longitude = Math.Round(degrees, 6);
							if (hemisphereText.Contains('W'))
							{
								Longitude *= -1.0;
							}
							IsLongValid = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(69605), ex.Message), Mode.Error);
			}
		}

		/// <summary>
		/// Blanks out every 'm' and 'f' so a unit suffix does not block parsing: "123.456m" becomes
		/// 123.46 with IsAltValid set. Text that still fails to parse leaves Altitude and its flag
		/// unchanged.
		/// </summary>
		public void SetAltitude(string altitude)
		{
			altitude = altitude.Replace('m', ' ');
			altitude = altitude.Replace('f', ' ');
			try
			{
				if (double.TryParse(altitude.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
				{
					Altitude = Math.Round(result, 2);
					IsAltValid = true;
				}
			}
			catch (Exception ex)
			{
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(69739), ex.Message), Mode.Error);
			}
		}
	}
	[Serializable]
	public class VoiceCallDetails
	{
		/// <summary>
		/// Signal thresholds in dBm, rising from -118 through -110 to -100.
		/// </summary>
		public const int RssiFloorDbm = -118;

		public const int RssiLowDbm = -110;

		public const int RssiWeakDbm = -100;

		public const int NoValue = 255;

		public string TxPowerRf { get; set; }

		public string RxRSSI { get; set; }

		/// <summary>
		/// XmlIgnore keeps the rating out of XmlSerializer output. A deserialized instance
		/// therefore holds what the parameterless constructor set, RssiRating.Unknown.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public RssiRating rssiRating { get; set; }

		public string RxRSSIAverage30Sec { get; set; }

		public VoiceLatLongInfo RxLatLong { get; set; }

		public string LocalVolume { get; set; }

		public string LocalZone { get; set; }

		public string LocalChannel { get; set; }

		public string LocalVolumePercentage { get; set; }

		public string LocalSqlSetting { get; set; }

		public string LocalSqlTight { get; set; }

		public string LocalScanSetting { get; set; }

		public string LocalAlertSetting { get; set; }

		public string LocalCallMarkSetting { get; set; }

		public VoiceCallDetails()
		{
			TxPowerRf = string.Empty;
			RxRSSI = string.Empty;
			RxLatLong = new VoiceLatLongInfo();
			LocalVolume = string.Empty;
			LocalZone = string.Empty;
			LocalChannel = string.Empty;
			rssiRating = RssiRating.Unknown;
			LocalVolumePercentage = string.Empty;
			RxRSSIAverage30Sec = string.Empty;
		}

		/// <summary>
		/// The strings are shared, which has no visible effect since strings are immutable.
		/// RxLatLong gets a new VoiceLatLongInfo, so changing one copy's location leaves the
		/// other's as it was.
		/// </summary>
		public VoiceCallDetails(VoiceCallDetails other)
		{
			TxPowerRf = other.TxPowerRf;
			RxRSSI = other.RxRSSI;
			RxLatLong = new VoiceLatLongInfo(other.RxLatLong);
			LocalVolume = other.LocalVolume;
			LocalZone = other.LocalZone;
			LocalChannel = other.LocalChannel;
			rssiRating = other.rssiRating;
			LocalVolumePercentage = other.LocalVolumePercentage;
			RxRSSIAverage30Sec = other.RxRSSIAverage30Sec;
		}
	}
}
