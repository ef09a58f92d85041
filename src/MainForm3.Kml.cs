/*
 * Builds a KML document of unit positions, saves it to a fixed data path, and passes a per-unit
 * map of the same placemarks to SaveSections. In active mode, history entries from logEntries
 * become positioned UnitRecords through BuildUnitReport, limited to units ticked in unitTable and
 * sorted by time. Each report then becomes a placemark whose style depends on whether it is that
 * unit's first, last or an intermediate report. Otherwise each ticked row gives one placemark from
 * its latest record. Both paths feed KmlBuilder.AddDevicePlacemark and RecordUnit with text from
 * AppendAlias and BuildDescription.
 */
namespace AliasEditor
{
    using System;
    using System.IO;
    using System.Globalization;
    using SharpKml.Dom;
    using SharpKml.Base;
    using System.Device.Location;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Data;
    using System.Linq;
    using RadioDiscoveryTool;

    public partial class MainForm3 : Form
    {
        private void ExportKml()
        {
            Kml kml = new Kml();
            Document document = new Document();
            document.Name = "Radio_Discovery";
            document.Id = "RadioDiscovery";
            KmlBuilder.AddStyles(document);
            // Keyed by device name, so all placemarks of one unit collect under a single
            // ChannelEntry that is handed to SaveSections at the end.
            Dictionary<string, ChannelEntry> entries = new Dictionary<string, ChannelEntry>();

            // Active mode plots every positioned report of each ticked unit as a track; the other
            // mode plots only one latest position per ticked row.
            if (isActiveMode)
            {
                // This set collects the unit ids of the rows ticked for plotting.
                HashSet<string> plottedUnitIds = new HashSet<string>(
                    from r in unitTable.DefaultView.Cast<DataRowView>().Select(v => v.Row)
                    where r.Field<bool>(StringTable.ReadString(19440))
                    select ReadUnitId(r)
                );

                var gpsFixParser = new GpsFixParser();
                // Sorting by EventTime matters: the first/last scan below takes list order as time
                // order, and GroupBy keeps first-appearance order, so colour indices follow each
                // unit's earliest report.
                List<UnitRecord> reports = logEntries
                    .Select(c => BuildUnitReport(c, plottedUnitIds))
                                .Where(c => c != null && !string.IsNullOrEmpty(c.UnitId))
                                .OrderBy(c => c.EventTime)
                                .ToList();

                var groupedByUnit = reports.GroupBy(c => c.UnitId).ToList();
                Dictionary<string, int> unitToColorIndex = new Dictionary<string, int>();
                int colorIndexCounter = 0;

                // Example: sorted reports A@t1, B@t2, A@t3 give A index 0 and B index 1.
                foreach (var group in groupedByUnit)
                {
                    unitToColorIndex[group.Key] = colorIndexCounter++;
                }

                Dictionary<string, UnitRecord> unitIdFirstPCTEntries = new Dictionary<string, UnitRecord>();
                Dictionary<string, UnitRecord> unitIdLastPCTEntries = new Dictionary<string, UnitRecord>();

                // The first report seen for a unit is kept and the last is overwritten on each
                // pass. A unit with a single report has the same object in both maps.
                foreach (var pctData in reports)
                {
                    string unitId = pctData.UnitId;

                    if (!unitIdFirstPCTEntries.ContainsKey(unitId))
                    {
                        unitIdFirstPCTEntries[unitId] = pctData;
                    }

                    unitIdLastPCTEntries[unitId] = pctData;
                }

                foreach (var report in reports)
                {
                    var unit = new {
                        Id = report.UnitId,
                        RawId = report.RawUnitId
                    };

                    string alias = string.Empty;

                    // Find returns null when no alias entry matches, and the alias then stays
                    // empty.
                    var aliasInfo = configuration.P25UnitAliasList.Find(s => s.ID == unit.Id);
                    if (aliasInfo != null)
                        alias = aliasInfo.Alias;

                    string styleId;
                    // This compares object references. The first-report test runs first, so a lone
                    // report takes the group-two style. The modulo wraps the unit index: with four
                    // styles, unit index 5 uses entry 1.
                    if (report == unitIdFirstPCTEntries[unit.Id])
                        styleId = StyleCatalog.StyleIdGroupTwo[unitToColorIndex[unit.Id] % StyleCatalog.StyleIdGroupTwo.Length];
                    else if (report == unitIdLastPCTEntries[unit.Id])
                        styleId = StyleCatalog.StyleIdGroupOne[unitToColorIndex[unit.Id] % StyleCatalog.StyleIdGroupOne.Length];
                    else
                        styleId = StyleCatalog.StyleIdGroupThree[unitToColorIndex[unit.Id] % StyleCatalog.StyleIdGroupThree.Length];

                    // These lines become the placemark details and, through BuildDescription, the
                    // stored description, in this order. Altitude and GPS fix lines are added only
                    // when present.
                    List<string> details = new List<string>();
                    details.Add(string.IsNullOrEmpty(report.TalkGroupName) ? $"Talk Group: {report.TalkGroup}" : $"Talk Group: {report.TalkGroup} ({report.TalkGroupName})");
                    details.Add($"Emergency: {(report.Emergency ? "Emergency" : "No")}");
                    details.Add($"RSSI: {report.RSSI}");
                    details.Add($"Latitude: {report.LatitudeText}");
                    details.Add($"Longitude: {report.LongitudeText}");
                    string altitude = report.Altitude;
                    if (!string.IsNullOrEmpty(altitude)) details.Add($"Alt: {altitude}");

                    string gpsFix = report.GPSFix;
                    if (!string.IsNullOrEmpty(report.GPSFix)) details.Add($"GPS Fix: {gpsFix}");

                    details.Add($"Time: {report.EventTime.ToString("yyyy-MM-dd HH:mm:ss")}");

                    DateTime eventTime = report.EventTime;
                    string deviceName = KmlBuilder.FormatDeviceName(unit.Id);
                    string deviceEvent = KmlBuilder.FormatDeviceEvent(unit.Id, eventTime);
                    string deviceAlert = KmlBuilder.FormatDeviceAlert(unit.Id, eventTime);

                    KmlBuilder.AddDevicePlacemark(document, unit.RawId, alias, eventTime, "High", new Vector(report.Latitude, report.Longitude), details, styleId, deviceAlert, deviceName, deviceEvent, "utili.png");
                    // Each report is stored under its deviceEvent key inside the unit's entry. Two
                    // reports that yield the same key leave only the later one.
                    RecordUnit(entries, deviceName, AppendAlias(unit.RawId, alias), deviceEvent, eventTime.ToString(), deviceAlert, unit.RawId, BuildDescription(unit.RawId, alias, details), styleId, report.Latitude, report.Longitude, eventTime);
                }
            }
            else
            {
                // Advanced only for rows that are actually plotted, so skipped rows don't use up a
                // style.
                int colorIndex = 0;
                foreach (DataRow row in unitTable.DefaultView.Cast<DataRowView>().Select(r => r.Row).Where(r => r.Field<bool>(StringTable.ReadString(19440))).ToList())
                {
                    string unitId = string.Empty;

                    var location = GetLatestRecordForRow(row);
                    if (location != null)
                    {
                        // This is an exact text comparison: a location with either coordinate
                        // equal to "0" is skipped, while text such as "0.0" is not.
                        if (location.Latitude != "0" && location.Longitude != "0")
                        {
                            string alias = string.Empty;

                            string radioId = (string)row[StringTable.ReadString(4282)];
                            // The stripped id is used for the alias lookup and the KmlBuilder
                            // keys. The raw radioId is used for names and descriptions.
                            unitId = StripComment(radioId);

                            var aliasInfo = configuration.P25UnitAliasList.Find(s => s.ID == unitId);
                            if (aliasInfo != null)
                                alias = aliasInfo.Alias;

                            List<string> details = new List<string>();
                            String talkGroupAlias = row[StringTable.ReadString(19554)] as string;

                            details.Add(string.IsNullOrEmpty(talkGroupAlias) ? $"Talk Group: {row[StringTable.ReadString(19533)]}" : $"Talk Group: {row[StringTable.ReadString(19533)]} ({talkGroupAlias})");

                            details.Add($"Emergency: {(row.Field<Boolean>(StringTable.ReadString(19514)) ? "Emergency" : "No")}");
                            details.Add($"RSSI: {row[StringTable.ReadString(19604)]}");
                            details.Add($"Latitude: {location.Latitude}");
                            details.Add($"Longitude: {location.Longitude}");
                            string altitude = location.Altitude;
                            if (!String.IsNullOrEmpty(altitude))
                                details.Add($"Alt: {altitude}");

                            string gpsFix = location.GpsFix;
                            if (!String.IsNullOrEmpty(gpsFix))
                                details.Add($"GPS Fix: {gpsFix}");

                            details.Add($"Time: {((DateTime)row[StringTable.ReadString(1139)]).ToString("yyyy-MM-dd HH:mm:ss")}");

                            // This mode always uses group-one styles, one colour per plotted row
                            // in row order.
                            string styleId = StyleCatalog.StyleIdGroupOne[colorIndex % StyleCatalog.StyleIdGroupOne.Length];
                            string deviceId = KmlBuilder.FormatDeviceId(unitId);
                            string deviceName = KmlBuilder.FormatDeviceName(unitId);
                            string deviceTag = KmlBuilder.FormatDeviceTag(unitId);
                            DateTime eventTime = row.Field<DateTime>(StringTable.ReadString(1139));

                            // Parsing with InvariantCulture reads a dot decimal separator whatever
                            // the machine locale is. Coordinate text that is not a number throws
                            // here.
                            KmlBuilder.AddDevicePlacemark(document, radioId, alias, eventTime, "High", new Vector(Double.Parse(location.Latitude, CultureInfo.InvariantCulture), Double.Parse(location.Longitude, CultureInfo.InvariantCulture)), details, styleId, deviceId, deviceName, deviceTag, "utili.png");
                            RecordUnit(
                                entries, deviceName,
                                AppendAlias(radioId, alias),
                                deviceTag, eventTime.ToString(),
                                deviceId, radioId,
                                BuildDescription(radioId, alias, details), styleId, Double.Parse(location.Latitude, CultureInfo.InvariantCulture), Double.Parse(location.Longitude, CultureInfo.InvariantCulture), eventTime);
                                colorIndex++;
                        }
                    }
                }
            }

            kml.Feature = document;

            // The file is serialized to a temporary path first and then moved over the target, so
            // the target is only ever replaced by a fully written file.
            string targetPath = Path.Combine(AppConstants.CommonDataPathG, AppConstants.DataPathM);
            string tempPath = Path.Combine(AppConstants.CommonDataPathG, "temp_" + AppConstants.DataPathM + ".tmp");

            // Holding fileLock keeps the write, move and SaveSections together against other code
            // that locks the same object.
            lock (fileLock)
            {
                Serializer serializer = new Serializer();
                using (FileStream stream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    serializer.Serialize(kml, stream);
                }

                // File.Move fails if the destination exists, so the old file is deleted first.
                if (File.Exists(targetPath)) File.Delete(targetPath);
                File.Move(tempPath, targetPath);

                SaveSections(entries, isActiveMode);
            }
        }

        /// <summary>
        /// A positioned report of a unit in allowedUnitIds as a UnitRecord, or null; the twin of
        /// DiscoveryForm.UnitQuery.BuildUnitRecord.
        /// </summary>
        private UnitRecord BuildUnitReport(HistoryEntry entry, HashSet<string> allowedUnitIds)
        {
            // A null record, a unit outside allowedUnitIds, a payload that isn't an
            // ExtendedLicenseMessage, or a coordinate equal to the marker string each yield null.
            // ExportKml's query then drops these.
            UnitCallRecord record = ParseTupleToRecord(entry);
            if (record == null || !allowedUnitIds.Contains(record.UnitId) || !(entry.Item2 is ExtendedLicenseMessage message)
                || record.Latitude == StringTable.ReadString(19499) || record.Longitude == StringTable.ReadString(19499))
                return null;
            // The coordinates are parsed with the current culture for placement and also kept as
            // the original text for the detail lines.
            return new UnitRecord
            {
                RawUnitId = message.UnitIdText, UnitId = record.UnitId, TalkGroup = record.TalkGroupDisplay, TalkGroupName = record.TalkGroupName,
                EventTime = record.Time, Latitude = double.Parse(record.Latitude), Longitude = double.Parse(record.Longitude),
                LatitudeText = record.Latitude, LongitudeText = record.Longitude, Altitude = record.Altitude, GPSFix = record.GpsFix,
                RSSI = record.Rssi, Emergency = record.Emergency
            };
        }

        /// <summary>
        /// With a non-empty alias the id and alias are merged through a format string; otherwise
        /// the id is returned unchanged.
        /// </summary>
        private static string AppendAlias(string unitId, string alias)
        {
            if (!string.IsNullOrEmpty(alias))
                return string.Format(StringTable.ReadString(259), unitId, alias);
            return unitId;
        }

        private static string BuildDescription(string unitId, string alias, List<string> details)
        {
            string description = string.Empty;
            // The header that includes the alias is used only when there is an alias and the id
            // doesn't contain a given substring; otherwise the header shows just the id.
            if (!string.IsNullOrEmpty(alias) && !unitId.Contains(StringTable.ReadString(169)))
                description += string.Format(StringTable.ReadString(21547), unitId, alias);
            else
                description += string.Format(StringTable.ReadString(21594), unitId);

            // Each detail is appended through the same per-line format. Null details leave only
            // the header.
            if (details != null)
            {
                foreach (string detail in details)
                {
                    description += string.Format(StringTable.ReadString(242), detail);
                }
            }
            return description;
        }

        /// <summary>
        /// Creates the ChannelEntry for code on first use; later calls only overwrite its
        /// Description with the newest displayName. Each call adds or replaces one GroupEntry keyed
        /// by groupId. Callers pass the event-time text as label, the description as Group and the
        /// style id as Talkgroup.
        /// </summary>
        private static void RecordUnit(Dictionary<string, ChannelEntry> entries, string code, string displayName, string groupId, string label, string unitId, string name, string description, string styleId, double latitude, double longitude, DateTime time)
        {
            ChannelEntry entry;
            if (!entries.TryGetValue(code, out entry))
            {
                entry = new ChannelEntry();
                entry.Code = code;
                entry.Description = displayName;
                entries[code] = entry;
            }
            else
            {
                entry.Description = displayName;
            }

            GroupEntry groupEntry = new GroupEntry();
            groupEntry.Id = groupId;
            groupEntry.Label = label;
            groupEntry.Record = new ExportRecord
            {
                UnitId = unitId,
                Name = name,
                Group = description,
                Talkgroup = styleId,
                Latitude = latitude,
                Longitude = longitude,
                Time = time
            };
            // Indexer assignment replaces any earlier GroupEntry with the same groupId rather than
            // throwing on a duplicate.
            entry.Aliases[groupId] = groupEntry;
        }
    }
}
