using System;
using System.Globalization;
using System.Linq;
using AliasEditor;

namespace RadioDiscoveryTool.ToKML
{
	/// <summary>
	/// Holds a position parsed from degree/minute text. Each coordinate has its own valid flag,
	/// which is set only when that coordinate parsed.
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

		public void SetLatitude(string latitude)
		{
			// Parsing needs an apostrophe after at least one character, otherwise the value is
			// left unchanged.
			int num = latitude.IndexOf('\'', 0);
			if (num <= 0)
			{
				return;
			}
			try
			{
				string text = latitude.Substring(0, num).Trim();
				int num2 = latitude.IndexOf('"', num + 1);
				// Degrees-minutes-seconds form: the text before the apostrophe is D.MM, followed
				// by seconds and then a hemisphere letter. For example, "12.34'56"N" gives 12 +
				// 34/60 + 56/3600 = 12.582222.
				if (num2 != 0 && num2 > num)
				{
					string text2 = latitude.Substring(num + 1, num2 - (num + 1)).Trim();
					string text3 = latitude.Substring(num2 + 1, 1).Trim();
					if (double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
					{
						double num3 = Math.Truncate(result);
						double num4 = (result - num3) * 100.0;
						// Rounding before truncating keeps a value such as 33.9999999, caused by
						// floating-point error, from dropping to 33.
						num4 = Math.Round(num4, 6);
						num4 = Math.Truncate(num4);
						double num5 = 0.0;
						if (double.TryParse(text2, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
						{
							// Seconds above 100 are treated as hundredths, so 5600 becomes 56.
							if (result > 100.0)
							{
								result /= 100.0;
							}
							num5 = result;
						}
						num3 = num3 + num4 / 60.0 + num5 / 3600.0;
						Latitude = Math.Round(num3, 6);
						if (text3.Contains('S'))
						{
							Latitude *= -1.0;
						}
						IsLatValid = true;
					}
				}
				else
				{
					num2 = latitude.IndexOf('.', 0);
					if (num2 > 0)
					{
						string degreesText = latitude.Substring(0, num2);
						// Decimal-minutes form: the text before the first '.' is degrees, and the
						// minutes text skips two trailing characters (a separator and the
						// hemisphere letter). For example, "12.5000 N" gives 12 + 5000/60 by this
						// arithmetic.
						string minutesText = latitude.Substring(num2 + 1, latitude.Length - num2 - 3);
						string hemisphereText = latitude.Substring(latitude.Length - 1, 1).Trim();
						if (double.TryParse(degreesText, NumberStyles.Number, CultureInfo.InvariantCulture, out var result2))
						{
							double num6 = Math.Truncate(result2);
							if (double.TryParse(minutesText, NumberStyles.Number, CultureInfo.InvariantCulture, out result2))
							{
								double num7 = Math.Round(result2, 6);
								num6 += num7 / 60.0;
								Latitude = Math.Round(num6, 6);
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
			int num = longitude.IndexOf('\'', 0);
			if (num <= 0)
			{
				return;
			}
			try
			{
				string text = longitude.Substring(0, num).Trim();
				int num2 = longitude.IndexOf('"', num + 1);
				if (num2 != 0 && num2 > num)
				{
					string text2 = longitude.Substring(num + 1, num2 - (num + 1)).Trim();
					string text3 = longitude.Substring(num2 + 1, 1).Trim();
					if (double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
					{
						double num3 = Math.Truncate(result);
						double num4 = (result - num3) * 100.0;
						num4 = Math.Round(num4, 6);
						num4 = Math.Truncate(num4);
						double num5 = 0.0;
						if (double.TryParse(text2, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
						{
							if (result > 100.0)
							{
								result /= 100.0;
							}
							num5 = result;
						}
						num3 = num3 + num4 / 60.0 + num5 / 3600.0;
						Longitude = Math.Round(num3, 6);
						if (text3.Contains('W'))
						{
							Longitude *= -1.0;
						}
						IsLongValid = true;
					}
					return;
				}
				num2 = longitude.IndexOf('.', 0);
				if (num2 > 0)
				{
					string degreesText = longitude.Substring(0, num2);
					string minutesText = longitude.Substring(num2 + 1, longitude.Length - num2 - 3);
					string hemisphereText = longitude.Substring(longitude.Length - 1, 1).Trim();
					if (double.TryParse(degreesText, NumberStyles.Number, CultureInfo.InvariantCulture, out var result2))
					{
						double num6 = Math.Truncate(result2);
						if (double.TryParse(minutesText, NumberStyles.Number, CultureInfo.InvariantCulture, out result2))
						{
							double num7 = Math.Round(result2, 6);
							num6 += num7 / 60.0;
							Longitude = Math.Round(num6, 6);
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

		public void SetAltitude(string altitude)
		{
			// Removes any 'm' or 'f' unit letter, so "123.456m" becomes 123.46. No conversion is
			// made between metres and feet.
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
	/// <summary>
	/// Call settings and received-signal data for one voice call. The RSSI rating is left out of
	/// XML serialization, so after deserializing it returns to the constructor default.
	/// </summary>
	[Serializable]
	public class VoiceCallDetails
	{
		/// <summary>
		/// RSSI thresholds in dBm, ordered from floor to weak.
		/// </summary>
		public const int RssiFloorDbm = -118;

		public const int RssiLowDbm = -110;

		public const int RssiWeakDbm = -100;

		public const int NoValue = 255;

		public string TxPowerRf { get; set; }

		public string RxRSSI { get; set; }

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
		/// Copy constructor. The position is deep-copied, but the squelch, scan, alert and
		/// call-mark settings are not copied.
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
