/*
 * Turns a list of voice call log entries into KML map files and copies each call's wav file next
 * to them. ExportCallLogs and RefreshKmlFolder are the two entry points; both rely on
 * BuildCallLogDocument, which makes one folder per call with a local placemark and an optional
 * receive placemark. ExportCallLogs also uses BuildPinDocument, which places one pin per received
 * call that has a valid local position. The per-call document is built before any wav file is
 * copied, and building it repoints every entry's WavFileStorageLocation at the target wav folder.
 * Later reads of those entries, such as the parser's save step, therefore see the copied location.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RadioDiscoveryTool;
using RadioDiscoveryTool.ToKML;
using SharpKml.Base;
using SharpKml.Dom;
using Document = SharpKml.Dom.Document;
using Point = SharpKml.Dom.Point;

namespace AliasEditor
{
	/// <summary>
	/// Stateless: every method works only on its arguments and the file system, so one instance can
	/// serve any number of exports.
	/// </summary>
	internal class KmlExporter2
	{
		/// <summary>
		/// Result layout: outputFolder/&lt;name&gt;/&lt;name&gt;.kml holds the received-call pins,
		/// &lt;name&gt;_Pin_Only.kml holds the per-call document, and FullSizeMap.kml is written by
		/// the parser. WavFiles is the folder the wav files are copied into. On return,
		/// pinOnlyKmlPath holds the _Pin_Only path.
		/// </summary>
		public void ExportCallLogs(string outputFolder, List<VoiceCallLogInfo> callLogs, RDTSettings settings, CallLogParser parser, ref string pinOnlyKmlPath)
		{
			string fileName = "doc.kml";
			string folderName = "TempWavFiles";
			string fullSizeMapFileName = "FullSizeMap.kml";
			// Cleared first, so an exception anywhere below leaves the caller with an empty path
			// rather than a stale one.
			pinOnlyKmlPath = string.Empty;
			// The first radio ESN found names both the subfolder and the output files. With no
			// ESN, everything goes under TempWavFiles. Repeat exports for the same radio reuse
			// that folder.
			string radioEsn = parser.FirstRadioEsn(callLogs);
			if (!string.IsNullOrEmpty(radioEsn))
			{
				folderName = radioEsn;
			}
			outputFolder = Path.Combine(outputFolder, folderName);
			string wavFolder = Path.Combine(outputFolder, "WavFiles");
			if (!Directory.Exists(outputFolder))
			{
				Directory.CreateDirectory(outputFolder);
			}
			if (!Directory.Exists(wavFolder))
			{
				Directory.CreateDirectory(wavFolder);
			}
			// This call copies the wav files and rewrites each entry's WavFileStorageLocation to
			// wavFolder, so the entries no longer point at their source files afterwards.
			Document callsDocument = BuildCallLogDocument(folderName, wavFolder, callLogs, settings.GPSVoiceLogConfiguration.DisplayRxVolumeAsPercentage, settings.GPSVoiceLogConfiguration.DisplayAsImperialMeasurements, out bool hasCallPlacemarks);
			Document pinDocument = BuildPinDocument(folderName, callLogs, out bool hasPins);
			// The initial "doc.kml" value is replaced here and is never used on this path.
			fileName = $"{folderName}.kml";
			string kmlPath = Path.Combine(outputFolder, fileName);
			string logPath;
			// The pin file is written only when at least one received call has a valid position. A
			// write failure is logged and the export carries on.
			if (hasPins && pinDocument != null)
			{
				try
				{
					Serializer serializer = new Serializer();
					using (FileStream stream = new FileStream(kmlPath, FileMode.Create))
					{
						serializer.Serialize(pinDocument, stream);
					}
				}
				catch (Exception ex)
				{
					DailyFileLog.WriteLog($"An error occurred creating the KML file. {ex.Message}", Mode.Enabled);
				}
			}
			else
			{
				// At this point fileName already holds the <name>.kml name, so the message names
				// the pin file that was skipped.
				DailyFileLog.WriteLog($"All voice call CSV files do not contain a valid location.\n\nThe file {fileName} which contains the map pins for recorded voice calls will not be produced.\n\nThe file {fullSizeMapFileName} will be produced which shows the route that the vehicle has travelled.", Mode.Enabled);
			}
			// The per-call document goes to this file whatever the pin outcome, so this path is
			// always set on normal return.
			fileName = $"{folderName}_Pin_Only.kml";
			string pinOnlyPath = Path.Combine(outputFolder, fileName);
			// Serialization here is outside the try block, so an I/O exception while writing this
			// file propagates to the caller. The catch below only covers opening the file.
			if (callsDocument != null)
			{
				Serializer serializer = new Serializer();
				using (FileStream stream = new FileStream(pinOnlyPath, FileMode.Create))
				{
					serializer.Serialize(callsDocument, stream);
				}
				try
				{
					// The file is opened in its associated viewer only when at least one placemark
					// was produced. Otherwise it still exists but holds only styles and empty
					// folders.
					if (hasCallPlacemarks)
					{
						WindowHelpers.OpenAndFocus(pinOnlyPath);
					}
					else
					{
						DailyFileLog.WriteLog($"No wav files to add to the file {fileName}.", Mode.Enabled);
					}
				}
				catch (Exception ex)
				{
					DailyFileLog.WriteLog($"An error occurred creating the KML file. {ex.Message}", Mode.Enabled);
				}
			}
			// The route map is always requested, even when neither KML above has placemarks. The
			// parser receives the per-call KML path so it can link to it.
			logPath = Path.Combine(outputFolder, fullSizeMapFileName);
			parser.SaveCallLogs(logPath, callLogs, pinOnlyPath);
			pinOnlyKmlPath = pinOnlyPath;
		}

		/// <summary>
		/// Rebuilds outputFolder/WavFiles/doc.kml from the given entries. Their wav files are
		/// copied into WavFiles/Current, which is cleared first of files not referenced by this
		/// batch. An empty radio name gives the generic document and folder names.
		/// </summary>
		public void RefreshKmlFolder(string outputFolder, List<VoiceCallLogInfo> callLogs, bool displayRxVolumeAsPercentage, bool displayAsImperialMeasurements)
		{
			string fileName = "doc.kml";
			outputFolder = Path.Combine(outputFolder, "WavFiles");
			string currentFolder = Path.Combine(outputFolder, "Current");
			if (!Directory.Exists(outputFolder))
			{
				Directory.CreateDirectory(outputFolder);
			}
			if (!Directory.Exists(currentFolder))
			{
				Directory.CreateDirectory(currentFolder);
			}
			// Emptying Current leaves only this batch's wav files. A file that this batch already
			// reads from Current (a repeat of an earlier refresh) is kept. A file that cannot be
			// deleted is logged and left in place. A later copy to the same name is then skipped,
			// so the old file stays.
			string[] files = Directory.GetFiles(currentFolder);
			foreach (string file in files)
			{
				// A file is kept only when its full path equals the combined storage location and
				// file name of some entry as exact strings. For example, an entry with location
				// ...\WavFiles\Current and name a.wav keeps ...\WavFiles\Current\a.wav.
				if (callLogs.Exists(c => Path.Combine(c.WavFileStorageLocation, c.FileName) == file))
				{
					continue;
				}
				try
				{
					File.Delete(file);
				}
				catch (Exception ex)
				{
					DailyFileLog.WriteLog($"Could not delete file: {file}{Environment.NewLine}{ex.Message}", Mode.Enabled);
				}
			}
			// The result is always a Document, and hasPlacemarks decides below whether the viewer
			// is opened.
			Document document = BuildCallLogDocument(string.Empty, currentFolder, callLogs, displayRxVolumeAsPercentage, displayAsImperialMeasurements, out bool hasPlacemarks);
			if (document != null)
			{
				// As in ExportCallLogs, write errors here are not caught; only the open step is
				// guarded.
				Serializer serializer = new Serializer();
				string kmlPath = Path.Combine(outputFolder, fileName);
				using (FileStream stream = new FileStream(kmlPath, FileMode.Create))
				{
					serializer.Serialize(document, stream);
				}
				try
				{
					if (hasPlacemarks)
					{
						WindowHelpers.OpenAndFocus(kmlPath);
					}
					else
					{
						DailyFileLog.WriteLog($"No wav files to add to the file {fileName}.", Mode.Enabled);
					}
				}
				catch (Exception ex)
				{
					DailyFileLog.WriteLog($"An error occurred creating the KML file. {ex.Message}", Mode.Enabled);
				}
			}
		}

		/// <summary>
		/// Builds one folder per entry, in input order. Each folder holds a Data subfolder with up
		/// to two placemarks: one at the entry's local position and one at its receive position.
		/// Either placemark is skipped when its latitude or longitude is invalid. hasPlacemarks
		/// becomes true as soon as either kind is added. With an empty list the document has no
		/// name and holds only the style definitions.
		/// </summary>
		private Document BuildCallLogDocument(string radioName, string wavFolder, List<VoiceCallLogInfo> callLogs, bool displayVolumeAsPercentage, bool displayAsImperialMeasurements, out bool hasPlacemarks)
		{
			Document document = new Document();
			List<Folder> folders = new List<Folder>();
			string sourceWavPath = string.Empty;
			hasPlacemarks = false;
			foreach (VoiceCallLogInfo item in callLogs)
			{
				if (string.IsNullOrEmpty(item.WavFileStorageLocation))
				{
					sourceWavPath = item.LongFileName;
				}
				else
				{
					sourceWavPath = Path.Combine(item.WavFileStorageLocation, item.FileName);
				}
				// Mutates the caller's entry, so after the build every entry points at the target
				// folder, whether or not its copy succeeds.
				item.WavFileStorageLocation = wavFolder;
				Folder folder = new Folder();
				if (!string.IsNullOrEmpty(radioName))
				{
					folder.Name = "Recorded voice calls using radio " + radioName + " - " + item.FileName;
					// Set on every pass with the same value, so the document name depends only on
					// whether radioName is empty.
					document.Name = radioName;
				}
				else
				{
					folder.Name = item.FileName;
					document.Name = "Recorded voice calls";
				}
				folder.Visibility = true;
				Folder dataFolder = new Folder();
				dataFolder.Name = "Data";
				Timestamp timestamp = new Timestamp();
				bool hasTimestamp = false;
				// Only the exact day/month/year 24-hour pattern is accepted, read as local time.
				// Any other text, or a result equal to DateTime.MinValue, leaves both placemarks
				// without a time.
				if (!string.IsNullOrEmpty(item.CreationDate) && DateTime.TryParseExact(item.CreationDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var result) && result != DateTime.MinValue)
				{
					timestamp.When = result;
					hasTimestamp = true;
				}
				// Defaults used when no branch below assigns a style. rxStyleUrl changes only in
				// the rating branches of the non-PCEI path, so PCEI entries always get Style28Id
				// for their receive placemark.
				string styleUrl = StyleCatalog.Style19Id;
				string rxStyleUrl = StyleCatalog.Style28Id;
				if (item.CallInfo.LocalLatLong.IsLatValid && item.CallInfo.LocalLatLong.IsLongValid)
				{
					hasPlacemarks = true;
					Placemark placemark = new Placemark();
					placemark.Name = item.FileName + " - " + item.CallDirection;
					string altitudeText = "Not Present";
					if (item.CallInfo.LocalLatLong.IsAltValid)
					{
						placemark.Geometry = new Point
						{
							Coordinate = new Vector(item.CallInfo.LocalLatLong.Latitude, item.CallInfo.LocalLatLong.Longitude, item.CallInfo.LocalLatLong.Altitude)
						};
						// Altitude is shown with two decimals and left-padded to at least five
						// characters, so 3.5 gives " 3.50 metres" while 12.3456 gives "12.35
						// metres".
						altitudeText = item.CallInfo.LocalLatLong.Altitude.ToString("0.00").PadLeft(5, ' ') + " metres";
						if (displayAsImperialMeasurements)
						{
							// The feet value is rounded to two places before formatting, so the
							// same padding rule applies to it.
							double altitudeFeet = Math.Round(item.CallInfo.LocalLatLong.Altitude * AppConstants.MetersToFeet, 2);
							altitudeText = altitudeFeet.ToString("0.00").PadLeft(5, ' ') + " feet";
						}
					}
					else
					{
						placemark.Geometry = new Point
						{
							Coordinate = new Vector(item.CallInfo.LocalLatLong.Latitude, item.CallInfo.LocalLatLong.Longitude)
						};
					}
					placemark.Description = new Description();
					string durationText = "Not Present";
					bool isLongCall = false;
					// Minutes, seconds and hundredths, e.g. 75.5 seconds becomes "01:15.50". Whole
					// hours are not shown by this format.
					durationText = item.DurationOfFile.ToString("mm\\:ss\\.ff");
					// Calls of 512 ms or less count as short and get the short-call style of their
					// group. A 400 ms call therefore takes the short style, while a 600 ms one
					// keeps the base or call-mark style.
					if (item.DurationOfFile.TotalMilliseconds > 512.0)
					{
						isLongCall = true;
					}
					string callType = item.CallInfo.CallType;
					string callTo = item.CallInfo.CallTo;
					string callFrom = item.CallInfo.CallFromUnit;
					bool isAlert = false;
					// Emergency calls hide type, target and source as "Not Present". Checks are
					// case-insensitive, and the emergency test wins over the alert test, so a type
					// containing both is not treated as an alert.
					if (item.TypeOfCall.ToUpper().Contains("EMERGENCY"))
					{
						callType = "Not Present";
						callTo = "Not Present";
						callFrom = "Not Present";
					}
					else if (item.TypeOfCall.ToUpper().Contains("ALERT"))
					{
						isAlert = true;
					}
					// The rogue tag is appended after the emergency override, so an emergency
					// rogue call shows "Not Present [ROGUE]".
					if (item.FileGenre.Contains("Rogue"))
					{
						callType += " [ROGUE]";
					}
					string descriptionHtml;
					// PCEI-direction calls describe zone and transmit power and take their style
					// only from call length. Alerts add the trunk site ID at the end.
					if (item.CallDirection.Contains("PCEI"))
					{
						descriptionHtml = (isAlert ? $"<br><b>File:</b> {item.CreationDate}, {item.FreqOfCall} MHz, Zone {item.CallDetails.LocalZone}, {item.TypeOfCall}, {item.CallDetails.TxPowerRf} Watt Tx Power <br> <b>Type:</b> {callType}, <br> <b>To:</b> {callTo} <br> <b>From:</b> {callFrom} <br><b>Call ID:</b> {item.FileName} <br><b>Radio ESN:</b> {item.RadioESN} <br><b>Radio Ch:</b> {item.CallDetails.LocalChannel} <br><b>Call Duration:</b> {durationText} <br><b>GPS Altitude:</b> {altitudeText} <br><b>Trunk Site ID:</b> {item.CallInfo.CallTrkSite}" : $"<br><b>File:</b> {item.CreationDate}, {item.FreqOfCall} MHz, Zone {item.CallDetails.LocalZone}, {item.TypeOfCall}, {item.CallDetails.TxPowerRf} Watt Tx Power <br> <b>Type:</b> {callType}, <br> <b>To:</b> {callTo} <br> <b>From:</b> {callFrom} <br><b>Call ID:</b> {item.FileName} <br><b>Radio ESN:</b> {item.RadioESN} <br><b>Radio Ch:</b> {item.CallDetails.LocalChannel} <br><b>Call Duration:</b> {durationText} <br>  <b>GPS Altitude:</b> {altitudeText}");
						styleUrl = StyleCatalog.Style02Id;
						if (!isLongCall)
						{
							styleUrl = StyleCatalog.Style22Id;
						}
					}
					else
					{
						// The raw volume text is replaced by the percentage field plus " %" when
						// that display option is set.
						string volume = item.CallDetails.LocalVolume;
						if (displayVolumeAsPercentage)
						{
							volume = item.CallDetails.LocalVolumePercentage + " %";
						}
						string averageRssi = string.Empty;
						// The 30-second average line is added only when that field has non-blank
						// text.
						if (!string.IsNullOrWhiteSpace(item.CallDetails.RxRSSIAverage30Sec))
						{
							averageRssi = $"<br><b>RSSI (Avg over 30 seconds):</b> {item.CallDetails.RxRSSIAverage30Sec} dBm";
						}
						descriptionHtml = (isAlert ? $"<br><b>File:</b> {item.CreationDate}, {item.FreqOfCall} MHz, Tx Site ID {item.CallInfo.CallTrkSite}, {item.TypeOfCall}, RSSI {item.CallDetails.RxRSSI} dBm {volume} <br> <b>Type:</b> {callType}, <br> <b>To:</b> {callTo} <br> <b>From:</b> {callFrom} <br><b>Call ID:</b> {item.FileName} <br><b>Radio ESN:</b> {item.RadioESN} <br><b>Radio Ch:</b> {item.CallDetails.LocalChannel} <br><b>Call Duration:</b> {durationText} <br> <b>GPS Altitude:</b> {altitudeText} <br><b>Trunk Site ID:</b> {item.CallInfo.CallTrkSite}{averageRssi}" : $"<br><b>File:</b> {item.CreationDate}, {item.FreqOfCall} MHz, {item.TypeOfCall}, RSSI {item.CallDetails.RxRSSI} dBm {volume} <br> <b>Type:</b> {callType}, <br> <b>To:</b> {callTo} <br> <b>From:</b> {callFrom} <br> <b>Call ID:</b> {item.FileName} <br><b>Radio ESN:</b> {item.RadioESN} <br><b>Radio Ch:</b> {item.CallDetails.LocalChannel} <br><b>Call Duration:</b> {durationText} <br><b>GPS Altitude:</b> {altitudeText}{averageRssi}");
						// A call-mark setting matters only for long calls: in each rating group a
						// short call takes the short style first, and only a long call with a
						// non-empty setting takes the call-mark style.
						bool noCallMark = string.IsNullOrEmpty(item.CallDetails.LocalCallMarkSetting);
						// Each RSSI rating picks a base, short-call and call-mark style plus a
						// receive style. Any rating other than the four named ones falls to the
						// last group. For example, a long Good call with a call mark gets
						// Style03Id for the local pin and Style31Id for the receive pin.
						if (item.CallDetails.rssiRating == RssiRating.Excellent)
						{
							styleUrl = StyleCatalog.Style15Id;
							if (!isLongCall)
							{
								styleUrl = StyleCatalog.Style20Id;
							}
							else if (!noCallMark)
							{
								styleUrl = StyleCatalog.Style01Id;
							}
							rxStyleUrl = StyleCatalog.Style32Id;
						}
						else if (item.CallDetails.rssiRating == RssiRating.Good)
						{
							styleUrl = StyleCatalog.Style17Id;
							if (!isLongCall)
							{
								styleUrl = StyleCatalog.Style23Id;
							}
							else if (!noCallMark)
							{
								styleUrl = StyleCatalog.Style03Id;
							}
							rxStyleUrl = StyleCatalog.Style31Id;
						}
						else if (item.CallDetails.rssiRating == RssiRating.Fair)
						{
							styleUrl = StyleCatalog.Style16Id;
							if (!isLongCall)
							{
								styleUrl = StyleCatalog.Style21Id;
							}
							else if (!noCallMark)
							{
								styleUrl = StyleCatalog.Style06Id;
							}
							rxStyleUrl = StyleCatalog.Style29Id;
						}
						else if (item.CallDetails.rssiRating == RssiRating.Poor)
						{
							styleUrl = StyleCatalog.Style18Id;
							if (!isLongCall)
							{
								styleUrl = StyleCatalog.Style24Id;
							}
							else if (!noCallMark)
							{
								styleUrl = StyleCatalog.Style04Id;
							}
							rxStyleUrl = StyleCatalog.Style30Id;
						}
						else
						{
							styleUrl = StyleCatalog.Style19Id;
							if (!isLongCall)
							{
								styleUrl = StyleCatalog.Style25Id;
							}
							else if (!noCallMark)
							{
								styleUrl = StyleCatalog.Style05Id;
							}
							rxStyleUrl = StyleCatalog.Style28Id;
						}
					}
					// The assembled fragment is dropped into the shared description template,
					// which is formatted with the fragment as its only argument.
					placemark.Description.Text = string.Format(KmlTemplates.DescriptionHtmlTemplate, descriptionHtml);
					if (hasTimestamp)
					{
						placemark.Time = timestamp;
					}
					placemark.StyleUrl = new Uri(styleUrl, UriKind.Relative);
					dataFolder.AddFeature(placemark);
				}
				// Independent of the local placemark, so an entry with only a valid receive
				// position still yields a folder with one placemark.
				if (item.CallDetails.RxLatLong.IsLatValid && item.CallDetails.RxLatLong.IsLongValid)
				{
					hasPlacemarks = true;
					Placemark rxPlacemark = new Placemark();
					// The receive placemark's name combines the call direction, the PCEI label and
					// the calling unit.
					rxPlacemark.Name = item.FileName + " - " + item.CallDirection + " PCEI" + item.CallInfo.CallFromUnit;
					string rxAltitudeText = "Not Present";
					if (item.CallDetails.RxLatLong.IsAltValid)
					{
						rxPlacemark.Geometry = new Point
						{
							Coordinate = new Vector(item.CallDetails.RxLatLong.Latitude, item.CallDetails.RxLatLong.Longitude, item.CallDetails.RxLatLong.Altitude)
						};
						rxAltitudeText = item.CallDetails.RxLatLong.Altitude.ToString("0.00").PadLeft(5, ' ') + " metres";
						if (displayAsImperialMeasurements)
						{
							double rxAltitudeFeet = Math.Round(item.CallDetails.RxLatLong.Altitude * AppConstants.MetersToFeet, 2);
							rxAltitudeText = rxAltitudeFeet.ToString("0.00").PadLeft(5, ' ') + " feet";
						}
					}
					else
					{
						rxPlacemark.Geometry = new Point
						{
							Coordinate = new Vector(item.CallDetails.RxLatLong.Latitude, item.CallDetails.RxLatLong.Longitude)
						};
					}
					rxPlacemark.Description = new Description();
					string rxAverageRssi = string.Empty;
					if (!string.IsNullOrWhiteSpace(item.CallDetails.RxRSSIAverage30Sec))
					{
						rxAverageRssi = $"<br><b>RSSI (Avg over 30 seconds):</b> {item.CallDetails.RxRSSIAverage30Sec} dBm";
					}
					// Unlike the local description, this one lists the raw type and call fields
					// with no emergency masking or rogue tag, and RSSI has no dBm unit.
					string rxDescriptionHtml = $"<br><b>File:</b> {item.CreationDate}<br><b>Unit PCEI:</b> {item.FreqOfCall}<br><b>Type of Call:</b> {item.TypeOfCall} {item.CallInfo.CallType}<br><b>To ID:</b> {item.CallInfo.CallTo}<br><b>From ID:</b> {item.CallInfo.CallFromUnit}<br><b>GPS Altitude:</b> {rxAltitudeText}<br><b>RSSI:</b> {item.CallDetails.RxRSSI}{rxAverageRssi}";
					rxPlacemark.Description.Text = string.Format(KmlTemplates.DescriptionHtmlTemplate, rxDescriptionHtml);
					if (hasTimestamp)
					{
						rxPlacemark.Time = timestamp;
					}
					rxPlacemark.StyleUrl = new Uri(rxStyleUrl, UriKind.Relative);
					dataFolder.AddFeature(rxPlacemark);
				}
				// Each folder is added even when its Data subfolder is empty, so every entry
				// appears in the document.
				folder.AddFeature(dataFolder);
				folders.Add(folder);
				// An existing file of the same name is never overwritten, so repeat exports keep
				// the first copy. Copy errors are logged, and the placemark then points at a missing
				// wav file.
				string path = Path.Combine(wavFolder, item.FileName);
				if (File.Exists(path))
				{
					continue;
				}
				try
				{
					File.Copy(sourceWavPath, path);
				}
				catch (Exception ex)
				{
					DailyFileLog.WriteLog($"Could not copy file: {sourceWavPath}{Environment.NewLine}{ex.Message}", Mode.Enabled);
				}
			}
			// This list covers every style id the loop above can assign, so every placemark's
			// StyleUrl resolves within the document. Removing one leaves the placemarks that use
			// it unstyled.
			document.AddStyle(StyleCatalog.CreateStyle01(0.0));
			document.AddStyle(StyleCatalog.CreateStyle02(0.0));
			document.AddStyle(StyleCatalog.CreateStyle03(0.0));
			document.AddStyle(StyleCatalog.CreateStyle04(0.0));
			document.AddStyle(StyleCatalog.CreateStyle05(0.0));
			document.AddStyle(StyleCatalog.CreateStyle06(0.0));
			document.AddStyle(StyleCatalog.CreateStyle15(0.0));
			document.AddStyle(StyleCatalog.CreateStyle16(0.0));
			document.AddStyle(StyleCatalog.CreateStyle17(0.0));
			document.AddStyle(StyleCatalog.CreateStyle18(0.0));
			document.AddStyle(StyleCatalog.CreateStyle19(0.0));
			document.AddStyle(StyleCatalog.CreateStyle21(0.0));
			document.AddStyle(StyleCatalog.CreateStyle24(0.0));
			document.AddStyle(StyleCatalog.CreateStyle23(0.0));
			document.AddStyle(StyleCatalog.CreateStyle20(0.0));
			document.AddStyle(StyleCatalog.CreateStyle22(0.0));
			document.AddStyle(StyleCatalog.CreateStyle25(0.0));
			document.AddStyle(StyleCatalog.CreateStyle32(0.0));
			document.AddStyle(StyleCatalog.CreateStyle31(0.0));
			document.AddStyle(StyleCatalog.CreateStyle30(0.0));
			document.AddStyle(StyleCatalog.CreateStyle28(0.0));
			document.AddStyle(StyleCatalog.CreateStyle29(0.0));
			// Folders are attached after the styles, so the styles come first in the document's
			// output.
			foreach (Folder callFolder in folders)
			{
				document.AddFeature(callFolder);
			}
			return document;
		}

		/// <summary>
		/// Builds a single folder of pins, one for each entry whose local position is valid and
		/// whose call direction contains "RX". hasPins reports whether any pin was added. An empty
		/// or unmatched list still returns a document with the folder and its styles.
		/// </summary>
		private Document BuildPinDocument(string radioName, List<VoiceCallLogInfo> callLogs, out bool hasPins)
		{
			Document document = new Document();
			List<Folder> folders = new List<Folder>();
			hasPins = false;
			Folder folder = new Folder();
			if (!string.IsNullOrEmpty(radioName))
			{
				folder.Name = "Recorded voice calls using radio " + radioName;
				document.Name = radioName + " Pin Locations";
			}
			else
			{
				folder.Name = "LMR General Logging";
				document.Name = "Vehicle Route";
			}
			folder.Visibility = true;
			Folder dataFolder = new Folder();
			dataFolder.Name = "Data";
			foreach (VoiceCallLogInfo item in callLogs)
			{
				// Both the position check and the case-sensitive "RX" test must pass; any other
				// entry is ignored and contributes nothing.
				if (!item.CallInfo.LocalLatLong.IsLatValid || !item.CallInfo.LocalLatLong.IsLongValid || !item.CallDirection.Contains("RX"))
				{
					continue;
				}
				hasPins = true;
				Timestamp timestamp = new Timestamp();
				bool hasTimestamp = false;
				// Uses the same date pattern and MinValue rule as the per-call document, so a pin
				// has a time exactly when its call placemark does.
				if (!string.IsNullOrEmpty(item.CreationDate) && DateTime.TryParseExact(item.CreationDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var result) && result != DateTime.MinValue)
				{
					timestamp.When = result;
					hasTimestamp = true;
				}
				string styleUrl = StyleCatalog.Style19Id;
				Placemark placemark = new Placemark();
				placemark.Name = item.FileName + " - " + item.CallDirection;
				if (item.CallInfo.LocalLatLong.IsAltValid)
				{
					placemark.Geometry = new Point
					{
						Coordinate = new Vector(item.CallInfo.LocalLatLong.Latitude, item.CallInfo.LocalLatLong.Longitude, item.CallInfo.LocalLatLong.Altitude)
					};
				}
				else
				{
					placemark.Geometry = new Point
					{
						Coordinate = new Vector(item.CallInfo.LocalLatLong.Latitude, item.CallInfo.LocalLatLong.Longitude)
					};
				}
				placemark.Description = new Description();
				bool isAlert = false;
				// Alert pins add a "Unit PCEI" line filled from the call's trunk site field, and
				// omit the leading line break used by other pins.
				if (item.TypeOfCall.ToUpper().Contains("ALERT"))
				{
					isAlert = true;
				}
				string descriptionHtml = ((!isAlert) ? $"<br><b>RSSI: {item.CallDetails.RxRSSI} dBm</b><br><b>Radio Ch Freq: {item.FreqOfCall}</b>" : $"<b>RSSI: {item.CallDetails.RxRSSI} dBm</b><br><b>Unit PCEI: {item.CallInfo.CallTrkSite}</b><br><b>Radio Ch Freq: {item.FreqOfCall}</b>");
				// Only the base style per rating is used here; call length and call mark do not
				// affect pin styles.
				if (item.CallDetails.rssiRating == RssiRating.Excellent)
				{
					styleUrl = StyleCatalog.Style15Id;
				}
				else if (item.CallDetails.rssiRating == RssiRating.Good)
				{
					styleUrl = StyleCatalog.Style17Id;
				}
				else if (item.CallDetails.rssiRating == RssiRating.Fair)
				{
					styleUrl = StyleCatalog.Style16Id;
				}
				else if (item.CallDetails.rssiRating == RssiRating.Poor)
				{
					styleUrl = StyleCatalog.Style18Id;
				}
				else
				{
					styleUrl = StyleCatalog.Style19Id;
				}
				placemark.Description.Text = string.Format(KmlTemplates.DescriptionHtmlTemplate, descriptionHtml);
				if (hasTimestamp)
				{
					placemark.Time = timestamp;
				}
				placemark.StyleUrl = new Uri(styleUrl, UriKind.Relative);
				dataFolder.AddFeature(placemark);
			}
			folder.AddFeature(dataFolder);
			folders.Add(folder);
			// These five styles are the only ids BuildPinDocument assigns, so each pin's style is
			// defined in this document.
			document.AddStyle(StyleCatalog.CreateStyle15(0.0));
			document.AddStyle(StyleCatalog.CreateStyle16(0.0));
			document.AddStyle(StyleCatalog.CreateStyle17(0.0));
			document.AddStyle(StyleCatalog.CreateStyle18(0.0));
			document.AddStyle(StyleCatalog.CreateStyle19(0.0));
			foreach (Folder pinFolder in folders)
			{
				document.AddFeature(pinFolder);
			}
			return document;
		}
	}
}
