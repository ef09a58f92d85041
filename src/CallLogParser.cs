/*
 * Reads recorded call files through WaveInfoReader and turns their INFO name and comment fields
 * into a VoiceCallLogInfo. TryParseCallLog is the central path: it records file metadata and
 * playing time, matches the INFO name against marker strings from StringTable to pick a Full,
 * Strict or Minimal layout, and hands the name and comments to that layout's parsers. LoadCallLog
 * wraps it with an existence check and logging, and DetectCallLogType repeats the same
 * classification without parsing. The comment parsers cut the text into sections and map tokens to
 * fields through small integer tables, with shared handling for volume, RSSI rating and
 * zone/channel. The remaining helpers pick the first radio ESN or series from a list and save or
 * load a labelled list as XML.
 */
using RadioDiscoveryTool;
using RadioDiscoveryTool.ToKML;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace AliasEditor
{
	internal class CallLogParser
	{
		/// <summary>
		/// ParseFullComments maps twelve detail tokens; a thirteenth token must exist before the
		/// last one is considered as the 30-second RSSI average.
		/// </summary>
		private const int MinDetailFieldCount = 13;

		public CallLogParser()
		{
		}

		/// <summary>
		/// Returns the filled record on success and null on failure, writing a log line in both
		/// failure cases. Because unit defaults to Default rather than Extended, a plain call
		/// accepts only files whose name matches the Full marker.
		/// </summary>
		public VoiceCallLogInfo LoadCallLog(string filePath, DistanceUnit unit = DistanceUnit.Default)
		{
			VoiceCallLogInfo voiceCallLogInfo = new VoiceCallLogInfo();
			if (File.Exists(filePath))
			{
				// TryParseCallLog may have filled some fields before failing; those partial values
				// are discarded here because null is returned.
				if (this.TryParseCallLog(ref voiceCallLogInfo, filePath, unit))
				{
					return voiceCallLogInfo;
				}
				// The file exists but could not be read or classified, which is logged with a
				// different message from the missing-file case below.
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(69871), filePath), Mode.Enabled);
			}
			else
			{
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(70033), filePath), Mode.Enabled);
			}
			return null;
		}

		/// <summary>
		/// Classifies a file without filling any record and without the unit check that
		/// TryParseCallLog applies. It returns Unknown when the file or its INFO block is invalid,
		/// when the name is empty, when no marker matches, or when any exception is thrown.
		/// </summary>
		public FileKind DetectCallLogType(string filePath)
		{
			FileKind result = FileKind.Unknown;
			WaveInfoReader waveInfoReader = new WaveInfoReader();
			try
			{
				waveInfoReader.TryReadFile(filePath);
				if (waveInfoReader.IsFileValid)
				{
					if (waveInfoReader.IsInfoValid)
					{
						if (!string.IsNullOrEmpty(waveInfoReader.infoName))
						{
							// The markers are tested in this fixed order, so a name containing
							// more than one marker is classified by the first match.
							// TryParseCallLog uses the same order, and the two must stay in step.
							if (waveInfoReader.infoName.Contains(StringTable.ReadString(70124)))
							{
								result = FileKind.Full;
							}
							else if (waveInfoReader.infoName.Contains(StringTable.ReadString(39917)))
							{
								result = FileKind.Strict;
							}
							else if (waveInfoReader.infoName.Contains(StringTable.ReadString(33407)) || waveInfoReader.infoName.Contains(StringTable.ReadString(39802)))
							{
								result = FileKind.Minimal;
							}
						}
					}
				}
			}
			catch (WaveFormatException)
			{
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Returns true only when a layout was recognised and allowed for the given unit. Any
		/// exception, including one from the Parse helpers, is caught and turns into a false
		/// result.
		/// </summary>
		public bool TryParseCallLog(ref VoiceCallLogInfo callLogInfo, string filePath, DistanceUnit unit)
		{
			bool result = false;
			WaveInfoReader waveInfoReader = new WaveInfoReader();
			try
			{
				// File metadata is written before the file is read, so these fields stay filled
				// even when parsing fails and false is returned.
				callLogInfo.FileName = Path.GetFileName(filePath);
				long length = new FileInfo(filePath).Length;
				callLogInfo.FileSize = length.ToString();
				callLogInfo.LongFileName = filePath;
				callLogInfo.ParentDir = Directory.GetParent(filePath).Name;
				waveInfoReader.TryReadFile(filePath);
				if (waveInfoReader.IsFileValid)
				{
					if (waveInfoReader.IsDataLengthValid)
					{
						if (waveInfoReader.dataAvgBytesPerSecond != 0)
						{
							// Playing time is the data length divided by the average byte rate.
							// For example, 160000 data bytes at 16000 bytes per second gives
							// 160000000 / 16000 = 10000 ms, which is 10 seconds. The zero check
							// above avoids dividing by zero.
							double milliseconds = (double)(waveInfoReader.dataLength * 1000) / waveInfoReader.dataAvgBytesPerSecond;
							callLogInfo.DurationOfFile = TimeSpan.FromMilliseconds(milliseconds);
						}
					}
					if (waveInfoReader.IsInfoValid)
					{
						// Unknown is kept when the name is empty or matches no marker, and it
						// leads to the Unknown branch of the switch below.
						CallLogParser.InfoFormat infoFormat = CallLogParser.InfoFormat.Unknown;
						if (!string.IsNullOrEmpty(waveInfoReader.infoName))
						{
							if (waveInfoReader.infoName.Contains(StringTable.ReadString(70124)))
							{
								infoFormat = CallLogParser.InfoFormat.Full;
							}
							else if (waveInfoReader.infoName.Contains(StringTable.ReadString(39917)))
							{
								infoFormat = CallLogParser.InfoFormat.Strict;
							}
							else if (waveInfoReader.infoName.Contains(StringTable.ReadString(33407)) || waveInfoReader.infoName.Contains(StringTable.ReadString(39802)))
							{
								infoFormat = CallLogParser.InfoFormat.Minimal;
							}
						}
						switch (infoFormat)
						{
							// Full is the only layout parsed for every unit. It also copies
							// creation date, series, ESN and genre straight from the INFO fields
							// after trimming them.
							case CallLogParser.InfoFormat.Full:
								if (!string.IsNullOrEmpty(waveInfoReader.infoName))
								{
									this.ParseFullName(waveInfoReader.infoName, ref callLogInfo);
								}
								if (!string.IsNullOrEmpty(waveInfoReader.infoComments))
								{
									this.ParseFullComments(waveInfoReader.infoComments, ref callLogInfo);
								}
								if (!string.IsNullOrEmpty(waveInfoReader.infoCreationDate))
								{
									callLogInfo.CreationDate = waveInfoReader.infoCreationDate.Trim();
								}
								if (!string.IsNullOrEmpty(waveInfoReader.infoSoftware))
								{
									callLogInfo.RadioSeries = waveInfoReader.infoSoftware.Trim();
								}
								if (!string.IsNullOrEmpty(waveInfoReader.infoEngrg))
								{
									callLogInfo.RadioESN = waveInfoReader.infoEngrg.Trim();
								}
								if (!string.IsNullOrEmpty(waveInfoReader.infoGenre))
								{
									callLogInfo.FileGenre = waveInfoReader.infoGenre.Trim();
								}
								result = true;
								break;
							case CallLogParser.InfoFormat.Strict:
								// Strict, Minimal and Unknown layouts are parsed only when unit is
								// Extended; otherwise the method logs and leaves result false.
								if (unit != DistanceUnit.Extended)
								{
									DailyFileLog.WriteLog(string.Format(StringTable.ReadString(70141), StringTable.ReadString(39917)), Mode.Enabled);
								}
								else
								{
									if (!string.IsNullOrEmpty(waveInfoReader.infoName))
									{
										this.ParseStrictName(waveInfoReader.infoName, ref callLogInfo);
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoComments))
									{
										this.ParseStrictComments(waveInfoReader.infoComments, ref callLogInfo);
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoCreationDate))
									{
										callLogInfo.CreationDate = waveInfoReader.infoCreationDate.Trim();
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoSoftware))
									{
										callLogInfo.RadioSeries = waveInfoReader.infoSoftware.Trim();
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoEngrg))
									{
										callLogInfo.RadioESN = waveInfoReader.infoEngrg.Trim();
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoGenre))
									{
										callLogInfo.FileGenre = waveInfoReader.infoGenre.Trim();
									}
									result = true;
								}
								break;
							// In the Minimal layout, CreationDate comes from the name only, and
							// genre and ESN are fixed table strings instead of INFO values.
							case CallLogParser.InfoFormat.Minimal:
								if (unit != DistanceUnit.Extended)
								{
									DailyFileLog.WriteLog(string.Format(StringTable.ReadString(70323), StringTable.ReadString(33407), StringTable.ReadString(39802)), Mode.Enabled);
								}
								else
								{
									if (!string.IsNullOrEmpty(waveInfoReader.infoName))
									{
										this.ParseMinimalName(waveInfoReader.infoName, ref callLogInfo);
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoComments))
									{
										// The first Minimal marker selects the fixed-width comment
										// parser; names that matched only the second marker use
										// the free-form parser.
										if (waveInfoReader.infoName.Contains(StringTable.ReadString(33407)))
										{
											this.ParseMinimalFixedComments(waveInfoReader.infoComments, ref callLogInfo);
										}
										else
										{
											this.ParseMinimalFreeComments(waveInfoReader.infoComments, ref callLogInfo);
										}
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoSoftware))
									{
										callLogInfo.RadioSeries = waveInfoReader.infoSoftware.Trim();
									}
									callLogInfo.FileGenre = StringTable.ReadString(70256);
									// The ESN placeholder also depends on which Minimal marker the
									// name contains, so the two Minimal variants can be told apart
									// afterwards.
									if (waveInfoReader.infoName.Contains(StringTable.ReadString(33407)))
									{
										callLogInfo.RadioESN = StringTable.ReadString(70273);
									}
									else
									{
										callLogInfo.RadioESN = StringTable.ReadString(70296);
									}
									result = true;
								}
								break;
							// When unit is Extended, an unrecognised name is logged and then
							// parsed as if it were Full, and true is returned. Otherwise it is
							// logged and rejected.
							case CallLogParser.InfoFormat.Unknown:
								if (unit == DistanceUnit.Extended)
								{
									DailyFileLog.WriteLog(string.Format(StringTable.ReadString(70453), waveInfoReader.infoName), Mode.Enabled);
									if (!string.IsNullOrEmpty(waveInfoReader.infoName))
									{
										this.ParseFullName(waveInfoReader.infoName, ref callLogInfo);
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoComments))
									{
										this.ParseFullComments(waveInfoReader.infoComments, ref callLogInfo);
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoCreationDate))
									{
										callLogInfo.CreationDate = waveInfoReader.infoCreationDate.Trim();
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoSoftware))
									{
										callLogInfo.RadioSeries = waveInfoReader.infoSoftware.Trim();
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoEngrg))
									{
										callLogInfo.RadioESN = waveInfoReader.infoEngrg.Trim();
									}
									if (!string.IsNullOrEmpty(waveInfoReader.infoGenre))
									{
										callLogInfo.FileGenre = waveInfoReader.infoGenre.Trim();
									}
									result = true;
								}
								else
								{
									DailyFileLog.WriteLog(string.Format(StringTable.ReadString(70597), waveInfoReader.infoName), Mode.Enabled);
								}
								break;
						}
					}
				}
			}
			catch (WaveFormatException)
			{
				// The file-format exception and all other exceptions both end with result false;
				// nothing is rethrown to the caller.
				result = false;
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Fills Title from the text before the first separator marker, then splits the rest on
		/// another table string. The second part becomes TypeOfCall, and the last two parts are
		/// joined into CreationDate. CallDirection is always a fixed table string in this layout.
		/// </summary>
		private void ParseMinimalName(string infoName, ref VoiceCallLogInfo callLogInfo)
		{
			string[] separators = new string[] { StringTable.ReadString(34008) };
			int splitIndex = infoName.IndexOf(StringTable.ReadString(70729), 0);
			// A marker at index 0 or no marker at all (-1) leaves every field untouched.
			if (splitIndex > 0)
			{
				callLogInfo.Title = infoName.Substring(0, splitIndex).Trim();
				// The remainder starts at the marker itself, so the marker text goes into the
				// split along with the rest.
				string remainder = infoName.Substring(splitIndex).Trim();
				if (!string.IsNullOrEmpty(remainder))
				{
					string[] parts = remainder.Split(separators, StringSplitOptions.RemoveEmptyEntries);
					callLogInfo.FreqOfCall = parts[0].Trim();
					if (parts.Length > 0)
					{
						int partCount = parts.Length;
						callLogInfo.TypeOfCall = parts[1].Trim();
						callLogInfo.CallDirection = StringTable.ReadString(478);
						// For example, with four parts [p0, p1, p2, p3], CreationDate is p2 +
						// separator + p3. With exactly two parts, it is p0 + separator + p1.
						callLogInfo.CreationDate = parts[partCount - 2] + StringTable.ReadString(34008) + parts[partCount - 1];
					}
				}
			}
		}

		/// <summary>
		/// Splits fixed-width comments into three sections around the first 'm': the call-info text
		/// up to and including that 'm', a 40-character details window near the end, and the
		/// routing text between them. Each section is then tokenized and mapped to fields. Routing
		/// runs last, so its From and To values replace any set from the call-info section.
		/// </summary>
		private void ParseMinimalFixedComments(string comments, ref VoiceCallLogInfo callLogInfo)
		{
			char[] spaceSeparator = new char[] { ' ' };
			int unitEnd = comments.IndexOf('m', 0);
			if (unitEnd > 0)
			{
				string callInfoText = comments.Substring(0, unitEnd + 1).Trim();
				// The details window is the 40 characters that end one character before the last.
				// With Length 100, it covers indices 59..98.
				string detailsText = comments.Substring(comments.Length - 41, 40).Trim();
				string routingText = "";
				// Routing text exists only when there is room between the call-info text and the
				// details window. With Length 100 and 'm' at 9, it is Substring(11, 48), which
				// covers indices 11..58 and ends just before the window. The character right after
				// the 'm' and the final character belong to no section.
				if (comments.Length > 42 + (unitEnd + 1))
				{
					routingText = comments.Substring(unitEnd + 2, comments.Length - 42 - (unitEnd + 1)).Trim();
				}
				// Each map position is an enum value of the field being filled, and the entry is
				// the 1-based token that fills it; 0 means the field is not taken from this
				// section. In this call-info map, positions 1–3 take tokens 1–3, and positions 0
				// and 4 are skipped.
				int[] callInfoMap = new int[] { 0, 1, 2, 3, 0 };
				int[] detailsMap = new int[] { 0, 1, 2, 3, 4, 0, 0 };
				int[] routingMap = new int[] { 1, 2, 3, 4 };
				if (!string.IsNullOrEmpty(callInfoText))
				{
					string[] tokens = callInfoText.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
					int tokenCount = tokens.Length;
					for (int fieldIndex = 0; fieldIndex < callInfoMap.Length; fieldIndex++)
					{
						int tokenIndex = callInfoMap[fieldIndex] - 1;
						// Missing tokens are skipped rather than throwing, so short sections
						// simply leave later fields unset.
						if (tokenIndex >= 0 && tokenIndex < tokenCount)
						{
							switch ((CallInfoField)fieldIndex)
							{
								case CallInfoField.TrunkSite:
									callLogInfo.CallInfo.CallTrkSite = tokens[tokenIndex].Trim();
									break;
								case CallInfoField.Latitude:
									callLogInfo.CallInfo.LocalLatLong.SetLatitude(tokens[tokenIndex].Trim());
									break;
								case CallInfoField.Longitude:
									callLogInfo.CallInfo.LocalLatLong.SetLongitude(tokens[tokenIndex].Trim());
									break;
								case CallInfoField.Altitude:
									callLogInfo.CallInfo.LocalLatLong.SetAltitude(tokens[tokenIndex].Trim());
									break;
								case CallInfoField.CallType:
									// A comma-separated token fills up to three call parts in
									// order. Extra parts match no case and are ignored.
									string[] callParts = tokens[tokenIndex].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
									for (int partIndex = 0; partIndex < callParts.Length; partIndex++)
									{
										switch ((CallPartField)partIndex)
										{
											case CallPartField.CallType:
												callLogInfo.CallInfo.CallType = callParts[partIndex].Trim();
												break;
											case CallPartField.CallTo:
												callLogInfo.CallInfo.CallTo = callParts[partIndex].Trim();
												break;
											case CallPartField.CallFrom:
												callLogInfo.CallInfo.CallFromUnit = callParts[partIndex].Trim();
												break;
										}
									}
									break;
							}
						}
					}
				}
				// Details positions 1–4 take the first four space-separated tokens, and positions
				// 0, 5 and 6 are not read from fixed-width comments.
				if (!string.IsNullOrEmpty(detailsText))
				{
					string[] tokens = detailsText.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
					int tokenCount = tokens.Length;
					for (int fieldIndex = 0; fieldIndex < detailsMap.Length; fieldIndex++)
					{
						int tokenIndex = detailsMap[fieldIndex] - 1;
						if (tokenIndex >= 0 && tokenIndex < tokenCount)
						{
							switch ((CallDetailField)fieldIndex)
							{
								case CallDetailField.TxPower:
									callLogInfo.CallDetails.TxPowerRf = tokens[tokenIndex];
									break;
								case CallDetailField.RxRssi:
									callLogInfo.CallDetails.RxRSSI = tokens[tokenIndex].Trim();
									// The rating is worked out as soon as the RSSI text is stored,
									// so the two always come from the same token.
									callLogInfo.CallDetails.rssiRating = this.GetSignalRating(callLogInfo.CallDetails.RxRSSI);
									break;
								case CallDetailField.RxLatitude:
									callLogInfo.CallDetails.RxLatLong.SetLatitude(tokens[tokenIndex]);
									break;
								case CallDetailField.RxLongitude:
									callLogInfo.CallDetails.RxLatLong.SetLongitude(tokens[tokenIndex]);
									break;
								case CallDetailField.RxAltitude:
									callLogInfo.CallDetails.RxLatLong.SetAltitude(tokens[tokenIndex]);
									break;
								case CallDetailField.Volume:
									callLogInfo.CallDetails.LocalVolume = tokens[tokenIndex];
									// A default text is set first and stays when the token is not
									// a whole number that fits in a short.
									callLogInfo.CallDetails.LocalVolumePercentage = StringTable.ReadString(41655);
									short volume;
									if (short.TryParse(callLogInfo.CallDetails.LocalVolume, out volume))
									{
										if (volume <= 255)
										{
											// Integer division truncates the scaled value: for a
											// volume of 128, 128 * 100 / 255 = 12800 / 255 = 50.
											callLogInfo.CallDetails.LocalVolumePercentage = (volume * 100 / 255).ToString();
											callLogInfo.CallDetails.LocalVolumePercentage += StringTable.ReadString(70734);
										}
										else
										{
											callLogInfo.CallDetails.LocalVolumePercentage = StringTable.ReadString(70737);
										}
									}
									break;
								case CallDetailField.ZoneChannel:
									// When the token contains the table string, it is split on '-'
									// into zone and channel. Otherwise that table string itself
									// becomes the zone and the whole token becomes the channel.
									if (tokens[tokenIndex].Contains(StringTable.ReadString(551)))
									{
										string[] zoneChannel = tokens[tokenIndex].Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
										callLogInfo.CallDetails.LocalZone = zoneChannel[0].Trim();
										callLogInfo.CallDetails.LocalChannel = zoneChannel[1].Trim();
									}
									else
									{
										callLogInfo.CallDetails.LocalZone = StringTable.ReadString(551);
										callLogInfo.CallDetails.LocalChannel = tokens[tokenIndex];
									}
									break;
							}
						}
					}
				}
				if (!string.IsNullOrEmpty(routingText))
				{
					// Routing tokens are separated by the same marker string that ParseMinimalName
					// uses to end the title, not by spaces. The four entries fill From, To,
					// repeater and squelch code in token order.
					string[] routingSeparators = new string[] { StringTable.ReadString(70729) };
					string[] tokens = routingText.Split(routingSeparators, StringSplitOptions.RemoveEmptyEntries);
					int tokenCount = tokens.Length;
					for (int fieldIndex = 0; fieldIndex < routingMap.Length; fieldIndex++)
					{
						int tokenIndex = routingMap[fieldIndex] - 1;
						if (tokenIndex >= 0 && tokenIndex < tokenCount)
						{
							switch ((CallRoutingField)fieldIndex)
							{
								case CallRoutingField.From:
									callLogInfo.CallInfo.CallFromUnit = tokens[tokenIndex].Trim();
									break;
								case CallRoutingField.To:
									callLogInfo.CallInfo.CallTo = tokens[tokenIndex].Trim();
									break;
								case CallRoutingField.RxRepeater:
									callLogInfo.CallInfo.CallRXRptr = tokens[tokenIndex].Trim();
									break;
								case CallRoutingField.DSquelchCode:
									callLogInfo.CallInfo.CallDSqlCode = tokens[tokenIndex].Trim();
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles free-form Minimal comments that have no call-info section. It looks for where
		/// the details begin, splits the text there into routing (before) and details (after), and
		/// then applies the same details and routing maps as the fixed-width parser. When nothing
		/// is found, no field is changed.
		/// </summary>
		private void ParseMinimalFreeComments(string comments, ref VoiceCallLogInfo callLogInfo)
		{
			char[] spaceSeparator = new char[] { ' ' };
			string statusPattern = StringTable.ReadString(70746);
			string secondMarker = StringTable.ReadString(70759);
			string firstMarker = StringTable.ReadString(70766);
			string thirdMarker = StringTable.ReadString(41665);
			bool found = false;
			string detailsText = "";
			string routingText = "";
			int markerIndex = 0;
			// The regular-expression test comes first, and the split falls at the first 'S' in the
			// text.
			if (Regex.IsMatch(comments, statusPattern))
			{
				markerIndex = comments.IndexOf('S', 0);
				detailsText = comments.Substring(markerIndex).Trim();
				routingText = comments.Substring(0, markerIndex).Trim();
				found = true;
			}
			else if (comments.Contains(firstMarker))
			{
				// The marker position is taken before the Replace call on the next line, so the
				// split index refers to the text as it was before the replacement.
				markerIndex = comments.IndexOf(firstMarker, 0);
				comments = comments.Replace(StringTable.ReadString(70781), StringTable.ReadString(70798));
				// The split starts five characters before the marker and moves back one more when
				// that character is not a space. For example, with the marker at 20, the split is
				// 15, or 14 if comments[15] is not a space.
				int splitIndex = markerIndex - 5;
				if (splitIndex > 0 && comments[splitIndex] != ' ')
				{
					splitIndex--;
				}
				detailsText = comments.Substring(splitIndex).Trim();
				routingText = comments.Substring(0, splitIndex).Trim();
				found = true;
			}
			else if (comments.Contains(secondMarker))
			{
				markerIndex = comments.IndexOf(secondMarker, 0);
				// In this branch and the next, a variant string is rewritten into the marker text
				// itself before the details are tokenized.
				comments = comments.Replace(StringTable.ReadString(70811), StringTable.ReadString(70759));
				int splitIndex = markerIndex - 5;
				if (splitIndex > 0 && comments[splitIndex] != ' ')
				{
					splitIndex--;
				}
				detailsText = comments.Substring(splitIndex).Trim();
				routingText = comments.Substring(0, splitIndex).Trim();
				found = true;
			}
			else if (comments.Contains(thirdMarker))
			{
				markerIndex = comments.IndexOf(thirdMarker, 0);
				comments = comments.Replace(StringTable.ReadString(70820), StringTable.ReadString(41665));
				int splitIndex = markerIndex - 5;
				if (splitIndex > 0 && comments[splitIndex] != ' ')
				{
					splitIndex--;
				}
				detailsText = comments.Substring(splitIndex).Trim();
				routingText = comments.Substring(0, splitIndex).Trim();
				found = true;
			}
			if (found)
			{
				// These maps match those in ParseMinimalFixedComments, so both Minimal variants
				// fill the same detail and routing fields.
				int[] detailsMap = new int[] { 0, 1, 2, 3, 4, 0, 0 };
				int[] routingMap = new int[] { 1, 2, 3, 4 };
				if (!string.IsNullOrEmpty(detailsText))
				{
					string[] tokens = detailsText.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
					int tokenCount = tokens.Length;
					for (int fieldIndex = 0; fieldIndex < detailsMap.Length; fieldIndex++)
					{
						int tokenIndex = detailsMap[fieldIndex] - 1;
						if (tokenIndex >= 0 && tokenIndex < tokenCount)
						{
							switch ((CallDetailField)fieldIndex)
							{
								case CallDetailField.TxPower:
									callLogInfo.CallDetails.TxPowerRf = tokens[tokenIndex];
									break;
								case CallDetailField.RxRssi:
									callLogInfo.CallDetails.RxRSSI = tokens[tokenIndex].Trim();
									callLogInfo.CallDetails.rssiRating = this.GetSignalRating(callLogInfo.CallDetails.RxRSSI);
									break;
								case CallDetailField.RxLatitude:
									callLogInfo.CallDetails.RxLatLong.SetLatitude(tokens[tokenIndex]);
									break;
								case CallDetailField.RxLongitude:
									callLogInfo.CallDetails.RxLatLong.SetLongitude(tokens[tokenIndex]);
									break;
								case CallDetailField.RxAltitude:
									callLogInfo.CallDetails.RxLatLong.SetAltitude(tokens[tokenIndex]);
									break;
								case CallDetailField.Volume:
									callLogInfo.CallDetails.LocalVolume = tokens[tokenIndex];
									callLogInfo.CallDetails.LocalVolumePercentage = StringTable.ReadString(41655);
									short volume;
									if (short.TryParse(callLogInfo.CallDetails.LocalVolume, out volume))
									{
										if (volume <= 255)
										{
											callLogInfo.CallDetails.LocalVolumePercentage = (volume * 100 / 255).ToString();
											callLogInfo.CallDetails.LocalVolumePercentage += StringTable.ReadString(70734);
										}
										else
										{
											callLogInfo.CallDetails.LocalVolumePercentage = StringTable.ReadString(70737);
										}
									}
									break;
								case CallDetailField.ZoneChannel:
									if (tokens[tokenIndex].Contains(StringTable.ReadString(551)))
									{
										string[] zoneChannel = tokens[tokenIndex].Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
										callLogInfo.CallDetails.LocalZone = zoneChannel[0].Trim();
										callLogInfo.CallDetails.LocalChannel = zoneChannel[1].Trim();
									}
									else
									{
										callLogInfo.CallDetails.LocalZone = StringTable.ReadString(551);
										callLogInfo.CallDetails.LocalChannel = tokens[tokenIndex];
									}
									break;
							}
						}
					}
				}
				if (!string.IsNullOrEmpty(routingText))
				{
					string[] routingSeparators = new string[] { StringTable.ReadString(70729) };
					string[] tokens = routingText.Split(routingSeparators, StringSplitOptions.RemoveEmptyEntries);
					int tokenCount = tokens.Length;
					for (int fieldIndex = 0; fieldIndex < routingMap.Length; fieldIndex++)
					{
						int tokenIndex = routingMap[fieldIndex] - 1;
						if (tokenIndex >= 0 && tokenIndex < tokenCount)
						{
							switch ((CallRoutingField)fieldIndex)
							{
								case CallRoutingField.From:
									callLogInfo.CallInfo.CallFromUnit = tokens[tokenIndex].Trim();
									break;
								case CallRoutingField.To:
									callLogInfo.CallInfo.CallTo = tokens[tokenIndex].Trim();
									break;
								case CallRoutingField.RxRepeater:
									callLogInfo.CallInfo.CallRXRptr = tokens[tokenIndex].Trim();
									break;
								case CallRoutingField.DSquelchCode:
									callLogInfo.CallInfo.CallDSqlCode = tokens[tokenIndex].Trim();
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Works the same way as ParseFullName. The split result decides whether the call type is
		/// one part or two joined by the separator.
		/// </summary>
		private void ParseStrictName(string infoName, ref VoiceCallLogInfo callLogInfo)
		{
			string[] separators = new string[] { StringTable.ReadString(34008) };
			int splitIndex = infoName.IndexOf(StringTable.ReadString(70729), 0);
			if (splitIndex > 0)
			{
				callLogInfo.Title = infoName.Substring(0, splitIndex).Trim();
				string remainder = infoName.Substring(splitIndex).Trim();
				if (!string.IsNullOrEmpty(remainder))
				{
					string[] parts = remainder.Split(separators, StringSplitOptions.RemoveEmptyEntries);
					callLogInfo.FreqOfCall = parts[0].Trim();
					if (parts.Length > 0)
					{
						// With three parts, TypeOfCall is p1 and CallDirection is p2. With four or
						// more, TypeOfCall is p1 + separator + p2 and CallDirection is p3; any
						// parts after p3 are ignored.
						if (parts.Length < 4)
						{
							callLogInfo.TypeOfCall = parts[1].Trim();
							callLogInfo.CallDirection = parts[2].Trim();
						}
						else
						{
							callLogInfo.TypeOfCall = parts[1].Trim() + StringTable.ReadString(34008) + parts[2].Trim();
							callLogInfo.CallDirection = parts[3].Trim();
						}
					}
				}
			}
		}

		/// <summary>
		/// Splits the comments at the first occurrence of a table marker into call-info text and
		/// details text. The first five call-info tokens and the first seven detail tokens fill
		/// their fields in position order. Unlike the Full layout, squelch, scan, alert and
		/// call-mark settings and the 30-second average are never read.
		/// </summary>
		private void ParseStrictComments(string comments, ref VoiceCallLogInfo callLogInfo)
		{
			char[] spaceSeparator = new char[] { ' ' };
			int splitIndex = comments.IndexOf(StringTable.ReadString(70829), 0);
			// A marker at index 0 or none at all leaves the record unchanged.
			if (splitIndex > 0)
			{
				string callInfoText = comments.Substring(0, splitIndex).Trim();
				// The details text keeps the marker at its start, so the marker's text counts
				// toward the token positions.
				string detailsText = comments.Substring(splitIndex).Trim();
				// Identity maps: map position i takes token i, so the extra tokenCount bound in
				// the loop stops at the last token present.
				int[] callInfoMap = new int[] { 1, 2, 3, 4, 5 };
				int[] detailsMap = new int[] { 1, 2, 3, 4, 5, 6, 7 };
				if (!string.IsNullOrEmpty(callInfoText))
				{
					string[] tokens = callInfoText.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
					int tokenCount = tokens.Length;
					for (int fieldIndex = 0; fieldIndex < tokenCount && fieldIndex < callInfoMap.Length; fieldIndex++)
					{
						int tokenIndex = callInfoMap[fieldIndex] - 1;
						if (tokenIndex >= 0 && tokenIndex < tokenCount)
						{
							switch ((CallInfoField)fieldIndex)
							{
								case CallInfoField.TrunkSite:
									callLogInfo.CallInfo.CallTrkSite = tokens[tokenIndex].Trim();
									break;
								case CallInfoField.Latitude:
									callLogInfo.CallInfo.LocalLatLong.SetLatitude(tokens[tokenIndex].Trim());
									break;
								case CallInfoField.Longitude:
									callLogInfo.CallInfo.LocalLatLong.SetLongitude(tokens[tokenIndex].Trim());
									break;
								case CallInfoField.Altitude:
									callLogInfo.CallInfo.LocalLatLong.SetAltitude(tokens[tokenIndex].Trim());
									break;
								case CallInfoField.CallType:
									string[] callParts = tokens[tokenIndex].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
									for (int partIndex = 0; partIndex < callParts.Length; partIndex++)
									{
										switch ((CallPartField)partIndex)
										{
											case CallPartField.CallType:
												callLogInfo.CallInfo.CallType = callParts[partIndex].Trim();
												break;
											case CallPartField.CallTo:
												callLogInfo.CallInfo.CallTo = callParts[partIndex].Trim();
												break;
											case CallPartField.CallFrom:
												callLogInfo.CallInfo.CallFromUnit = callParts[partIndex].Trim();
												break;
										}
									}
									break;
							}
						}
					}
				}
				if (!string.IsNullOrEmpty(detailsText))
				{
					string[] tokens = detailsText.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
					int tokenCount = tokens.Length;
					for (int fieldIndex = 0; fieldIndex < tokenCount && fieldIndex < detailsMap.Length; fieldIndex++)
					{
						int tokenIndex = detailsMap[fieldIndex] - 1;
						if (tokenIndex >= 0 && tokenIndex < tokenCount)
						{
							switch ((CallDetailField)fieldIndex)
							{
								case CallDetailField.TxPower:
									callLogInfo.CallDetails.TxPowerRf = tokens[tokenIndex];
									break;
								case CallDetailField.RxRssi:
									callLogInfo.CallDetails.RxRSSI = tokens[tokenIndex].Trim();
									callLogInfo.CallDetails.rssiRating = this.GetSignalRating(callLogInfo.CallDetails.RxRSSI);
									break;
								case CallDetailField.RxLatitude:
									callLogInfo.CallDetails.RxLatLong.SetLatitude(tokens[tokenIndex]);
									break;
								case CallDetailField.RxLongitude:
									callLogInfo.CallDetails.RxLatLong.SetLongitude(tokens[tokenIndex]);
									break;
								case CallDetailField.RxAltitude:
									callLogInfo.CallDetails.RxLatLong.SetAltitude(tokens[tokenIndex]);
									break;
								case CallDetailField.Volume:
									callLogInfo.CallDetails.LocalVolume = tokens[tokenIndex];
									callLogInfo.CallDetails.LocalVolumePercentage = StringTable.ReadString(41655);
									short volume;
									if (short.TryParse(callLogInfo.CallDetails.LocalVolume, out volume))
									{
										if (volume <= 255)
										{
											callLogInfo.CallDetails.LocalVolumePercentage = (volume * 100 / 255).ToString();
											callLogInfo.CallDetails.LocalVolumePercentage += StringTable.ReadString(70734);
										}
										else
										{
											callLogInfo.CallDetails.LocalVolumePercentage = StringTable.ReadString(70737);
										}
									}
									break;
								case CallDetailField.ZoneChannel:
									if (tokens[tokenIndex].Contains(StringTable.ReadString(551)))
									{
										string[] zoneChannel = tokens[tokenIndex].Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
										callLogInfo.CallDetails.LocalZone = zoneChannel[0].Trim();
										callLogInfo.CallDetails.LocalChannel = zoneChannel[1].Trim();
									}
									else
									{
										callLogInfo.CallDetails.LocalZone = StringTable.ReadString(551);
										callLogInfo.CallDetails.LocalChannel = tokens[tokenIndex];
									}
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Produces the same Title, FreqOfCall, TypeOfCall and CallDirection split as
		/// ParseStrictName; it is used for Full names and for unrecognised names accepted under the
		/// Extended unit.
		/// </summary>
		private void ParseFullName(string infoName, ref VoiceCallLogInfo callLogInfo)
		{
			string[] separators = new string[] { StringTable.ReadString(34008) };
			int splitIndex = infoName.IndexOf(StringTable.ReadString(70729), 0);
			if (splitIndex > 0)
			{
				callLogInfo.Title = infoName.Substring(0, splitIndex).Trim();
				string remainder = infoName.Substring(splitIndex).Trim();
				if (!string.IsNullOrEmpty(remainder))
				{
					string[] parts = remainder.Split(separators, StringSplitOptions.RemoveEmptyEntries);
					callLogInfo.FreqOfCall = parts[0].Trim();
					if (parts.Length > 0)
					{
						if (parts.Length < 4)
						{
							callLogInfo.TypeOfCall = parts[1].Trim();
							callLogInfo.CallDirection = parts[2].Trim();
						}
						else
						{
							callLogInfo.TypeOfCall = parts[1].Trim() + StringTable.ReadString(34008) + parts[2].Trim();
							callLogInfo.CallDirection = parts[3].Trim();
						}
					}
				}
			}
		}

		/// <summary>
		/// Extends the Strict comment parsing to twelve detail fields, which adds the squelch,
		/// scan, alert and call-mark settings. It also looks at a possible thirteenth token for the
		/// 30-second RSSI average.
		/// </summary>
		private void ParseFullComments(string comments, ref VoiceCallLogInfo callLogInfo)
		{
			char[] spaceSeparator = new char[] { ' ' };
			int splitIndex = comments.IndexOf(StringTable.ReadString(70829), 0);
			if (splitIndex > 0)
			{
				string callInfoText = comments.Substring(0, splitIndex).Trim();
				string detailsText = comments.Substring(splitIndex).Trim();
				int[] callInfoMap = new int[] { 1, 2, 3, 4, 5 };
				// Twelve identity entries map detail tokens 0..11 to fields 0..11; any token after
				// the twelfth is not read by the loop below.
				int[] detailsMap = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
				string[] detailTokens = detailsText.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
				// For example, with 13 tokens, token 12 is stored as the average only if it
				// contains the table string. With 12 tokens, the average is left unset.
				if (detailTokens.Length >= MinDetailFieldCount)
				{
					string lastToken = detailTokens[detailTokens.Length - 1].Trim();
					if (lastToken.Contains(StringTable.ReadString(41665)))
					{
						callLogInfo.CallDetails.RxRSSIAverage30Sec = lastToken;
					}
				}
				if (!string.IsNullOrEmpty(callInfoText))
				{
					string[] tokens = callInfoText.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
					int tokenCount = tokens.Length;
					for (int fieldIndex = 0; fieldIndex < tokenCount && fieldIndex < callInfoMap.Length; fieldIndex++)
					{
						int tokenIndex = callInfoMap[fieldIndex] - 1;
						if (tokenIndex >= 0 && tokenIndex < tokenCount)
						{
							switch ((CallInfoField)fieldIndex)
							{
								case CallInfoField.TrunkSite:
									callLogInfo.CallInfo.CallTrkSite = tokens[tokenIndex].Trim();
									break;
								case CallInfoField.Latitude:
									callLogInfo.CallInfo.LocalLatLong.SetLatitude(tokens[tokenIndex].Trim());
									break;
								case CallInfoField.Longitude:
									callLogInfo.CallInfo.LocalLatLong.SetLongitude(tokens[tokenIndex].Trim());
									break;
								case CallInfoField.Altitude:
									callLogInfo.CallInfo.LocalLatLong.SetAltitude(tokens[tokenIndex].Trim());
									break;
								case CallInfoField.CallType:
									string[] callParts = tokens[tokenIndex].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
									for (int partIndex = 0; partIndex < callParts.Length; partIndex++)
									{
										switch ((CallPartField)partIndex)
										{
											case CallPartField.CallType:
												callLogInfo.CallInfo.CallType = callParts[partIndex].Trim();
												break;
											case CallPartField.CallTo:
												callLogInfo.CallInfo.CallTo = callParts[partIndex].Trim();
												break;
											case CallPartField.CallFrom:
												callLogInfo.CallInfo.CallFromUnit = callParts[partIndex].Trim();
												break;
										}
									}
									break;
							}
						}
					}
				}
				if (!string.IsNullOrEmpty(detailsText))
				{
					string[] tokens = detailsText.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
					int tokenCount = tokens.Length;
					for (int fieldIndex = 0; fieldIndex < tokenCount && fieldIndex < detailsMap.Length; fieldIndex++)
					{
						int tokenIndex = detailsMap[fieldIndex] - 1;
						if (tokenIndex >= 0 && tokenIndex < tokenCount)
						{
							switch ((CallDetailField)fieldIndex)
							{
								case CallDetailField.TxPower:
									callLogInfo.CallDetails.TxPowerRf = tokens[tokenIndex];
									break;
								case CallDetailField.RxRssi:
									callLogInfo.CallDetails.RxRSSI = tokens[tokenIndex].Trim();
									callLogInfo.CallDetails.rssiRating = this.GetSignalRating(callLogInfo.CallDetails.RxRSSI);
									break;
								case CallDetailField.RxLatitude:
									callLogInfo.CallDetails.RxLatLong.SetLatitude(tokens[tokenIndex]);
									break;
								case CallDetailField.RxLongitude:
									callLogInfo.CallDetails.RxLatLong.SetLongitude(tokens[tokenIndex]);
									break;
								case CallDetailField.RxAltitude:
									callLogInfo.CallDetails.RxLatLong.SetAltitude(tokens[tokenIndex]);
									break;
								case CallDetailField.Volume:
									callLogInfo.CallDetails.LocalVolume = tokens[tokenIndex];
									callLogInfo.CallDetails.LocalVolumePercentage = StringTable.ReadString(41655);
									short volume;
									if (short.TryParse(callLogInfo.CallDetails.LocalVolume, out volume))
									{
										if (volume <= 255)
										{
											callLogInfo.CallDetails.LocalVolumePercentage = (volume * 100 / 255).ToString();
											callLogInfo.CallDetails.LocalVolumePercentage += StringTable.ReadString(70734);
										}
										else
										{
											callLogInfo.CallDetails.LocalVolumePercentage = StringTable.ReadString(70737);
										}
									}
									break;
								case CallDetailField.ZoneChannel:
									if (tokens[tokenIndex].Contains(StringTable.ReadString(551)))
									{
										string[] zoneChannel = tokens[tokenIndex].Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
										callLogInfo.CallDetails.LocalZone = zoneChannel[0].Trim();
										callLogInfo.CallDetails.LocalChannel = zoneChannel[1].Trim();
									}
									else
									{
										callLogInfo.CallDetails.LocalZone = StringTable.ReadString(551);
										callLogInfo.CallDetails.LocalChannel = tokens[tokenIndex];
									}
									break;
								// These five setting fields exist only in the Full layout, because
								// the Strict and Minimal detail maps are shorter.
								case CallDetailField.SquelchSetting:
									callLogInfo.CallDetails.LocalSqlSetting = tokens[tokenIndex];
									break;
								case CallDetailField.SquelchTight:
									callLogInfo.CallDetails.LocalSqlTight = tokens[tokenIndex];
									break;
								case CallDetailField.ScanSetting:
									callLogInfo.CallDetails.LocalScanSetting = tokens[tokenIndex];
									break;
								case CallDetailField.AlertSetting:
									callLogInfo.CallDetails.LocalAlertSetting = tokens[tokenIndex];
									break;
								case CallDetailField.CallMarkSetting:
									callLogInfo.CallDetails.LocalCallMarkSetting = tokens[tokenIndex];
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks the list in order and returns the first non-empty RadioESN, or an empty string
		/// when none has one or the list is empty.
		/// </summary>
		internal string FirstRadioEsn(List<VoiceCallLogInfo> voiceCallLogs)
		{
			string result = string.Empty;
			using (List<VoiceCallLogInfo>.Enumerator enumerator = voiceCallLogs.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VoiceCallLogInfo voiceCallLogInfo = enumerator.Current;
					if (!string.IsNullOrEmpty(voiceCallLogInfo.RadioESN))
					{
						result = voiceCallLogInfo.RadioESN;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Works like FirstRadioEsn but over RadioSeries, so the two results may come from
		/// different records.
		/// </summary>
		internal string FirstRadioSeries(List<VoiceCallLogInfo> voiceCallLogs)
		{
			string result = string.Empty;
			using (List<VoiceCallLogInfo>.Enumerator enumerator = voiceCallLogs.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					VoiceCallLogInfo voiceCallLogInfo = enumerator.Current;
					if (!string.IsNullOrEmpty(voiceCallLogInfo.RadioSeries))
					{
						result = voiceCallLogInfo.RadioSeries;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Rates an RSSI text in one of two ways. Text containing 'S' is rated by which digits
		/// appear anywhere in it, checking 9/8, then 7/6, then 5/4, and otherwise Poor. Any other
		/// text is parsed as a whole number and compared with the thresholds in VoiceCallDetails.
		/// </summary>
		internal RssiRating GetSignalRating(string rssi)
		{
			RssiRating rssiRating = RssiRating.Unknown;
			// The numeric form is used only in the non-'S' branch; text that still does not parse
			// as a short returns Unknown.
			string numericRssi = rssi.Replace(StringTable.ReadString(41665), StringTable.ReadString(34008)).Trim();
			if (rssi.Contains('S'))
			{
				rssiRating = RssiRating.Poor;
				// Digits are found anywhere in the text and higher pairs are checked first, so
				// "S9" gives Excellent, "S6" gives Good and "S3" gives Poor.
				if (rssi.Contains('9') || rssi.Contains('8'))
				{
					rssiRating = RssiRating.Excellent;
				}
				else if (rssi.Contains('7') || rssi.Contains('6'))
				{
					rssiRating = RssiRating.Good;
				}
				else if (rssi.Contains('5') || rssi.Contains('4'))
				{
					rssiRating = RssiRating.Fair;
				}
			}
			else
			{
				short rssiDbm;
				if (short.TryParse(numericRssi, out rssiDbm))
				{
					// The thresholds are tested in this order and the first one the value is
					// strictly greater than decides the rating; a value equal to a threshold falls
					// to the next lower rating.
					if (rssiDbm > VoiceCallDetails.RssiWeakDbm)
					{
						rssiRating = RssiRating.Excellent;
					}
					else if (rssiDbm > VoiceCallDetails.RssiLowDbm)
					{
						rssiRating = RssiRating.Good;
					}
					else if (rssiDbm > VoiceCallDetails.RssiFloorDbm)
					{
						rssiRating = RssiRating.Fair;
					}
					else
					{
						rssiRating = RssiRating.Poor;
					}
				}
			}
			return rssiRating;
		}

		public void ReservedHook(string fileName)
		{
		}

		/// <summary>
		/// Wraps the list and label in VoiceCallLogInformationList and writes them as XML.
		/// FileMode.Create replaces any existing file, and serialization or I/O exceptions reach
		/// the caller.
		/// </summary>
		public void SaveCallLogs(string fileName, List<VoiceCallLogInfo> voiceCallLogs, string label)
		{
			VoiceCallLogInformationList voiceCallLogInformationList = new VoiceCallLogInformationList();
			voiceCallLogInformationList.VoiceCallLogs = voiceCallLogs;
			voiceCallLogInformationList.Label = label;
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(VoiceCallLogInformationList));
			using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
			{
				xmlSerializer.Serialize(fileStream, voiceCallLogInformationList);
			}
		}

		/// <summary>
		/// Reads a file written by SaveCallLogs. It returns true and sets both ref arguments only
		/// after deserialization succeeds. When the file is missing or any exception is thrown, it
		/// returns false and leaves the caller's list and label as they were.
		/// </summary>
		public bool LoadCallLogs(string fileName, ref List<VoiceCallLogInfo> voiceCallLogs, ref string label)
		{
			bool result = false;
			VoiceCallLogInformationList voiceCallLogInformationList = new VoiceCallLogInformationList();
			if (File.Exists(fileName))
			{
				try
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(VoiceCallLogInformationList));
					using (FileStream fileStream = File.OpenRead(fileName))
					{
						voiceCallLogInformationList = (VoiceCallLogInformationList)xmlSerializer.Deserialize(fileStream);
					}
					// These assignments come after the stream is closed and after deserialization
					// has returned, so a failed read never replaces the caller's values.
					voiceCallLogs = voiceCallLogInformationList.VoiceCallLogs;
					label = voiceCallLogInformationList.Label;
					result = true;
				}
				catch (Exception)
				{
				}
			}
			return result;
		}

		/// <summary>
		/// Layout chosen by TryParseCallLog from the INFO name, following the same marker order
		/// that DetectCallLogType uses for FileKind.
		/// </summary>
		private enum InfoFormat
		{
			Unknown,
			Full,
			Strict,
			Minimal,
			Partial,
			Reserved
		}
	}
}
