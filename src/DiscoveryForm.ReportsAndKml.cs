using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RadioDiscoveryTool;
using SharpKml.Base;
using SharpKml.Dom;

namespace AliasEditor
{
    public partial class DiscoveryForm : Form
    {
        /// <summary>
        /// Raised on the link's reader task for every valid frame. The work is queued to the UI
        /// thread; nothing thrown here may reach the reader task, since an exception there ends it.
        /// </summary>
        private void OnMessageReceived(object sender, EventArgs e)
        {
            try
            {
                DeviceMessageEventArgs message = e as DeviceMessageEventArgs;
                if (message == null)
                {
                    return;
                }
                if (InvokeRequired)
                {
                    // BeginInvoke queues ProcessMessage and returns at once, so the reader task is
                    // never blocked by grid work. An exception inside ProcessMessage is raised on
                    // the UI thread, not here, which is why ProcessMessage has its own try/catch.
                    BeginInvoke(new MessageHandler(ProcessMessage), message);
                    return;
                }
                ProcessMessage(message);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed so it never reaches the reader task.
                DailyFileLog.WriteLog(ex.GetType().Name + StringTable.ReadString(25051) + ex.Message, Mode.Enabled);
            }
        }

        /// <summary>
        /// Logs the message, keeps a valid report in the history and adds or updates the unit's row.
        /// </summary>
        private void ProcessMessage(DeviceMessageEventArgs message)
        {
            try
            {
                // The track log is written before validation, so messages that match none of the
                // three kinds are still logged.
                WriteTrackLog(message);

                // The kinds are tried in the order WriteTrackLog uses; only a valid one is kept.
                ChannelResponse report = new PortRangeResponse(message);
                if (!report.IsValid)
                {
                    report = new StatusResponse(message);
                }
                if (!report.IsValid)
                {
                    report = new ExtendedResponse(message);
                }
                if (!report.IsValid)
                {
                    return;
                }
                // The device counts as online only after a report has passed validation.
                deviceOnline = true;

                // The second accepted tag marks an emergency call.
                HistoryEntry entry = new HistoryEntry(report.ExtraFields[0] == StringTable.ReadString(544), report);
                // History grows in arrival order. MergeRecords depends on that order when it takes
                // the last record per unit.
                history.Add(entry);

                UnitCallRecord record = ToUnitRecord(entry);
                if (record != null)
                {
                    // Static mode rebuilds from the whole history on every message, so its cost
                    // grows with the history.
                    if (isActiveMode)
                    {
                        // Active mode keeps every report as its own row, newest first.
                        DataRow row = unitTable.NewRow();
                        row[StringTable.ReadString(19514)] = record.Emergency;
                        row[StringTable.ReadString(1139)] = record.Time;
                        row[StringTable.ReadString(19533)] = record.TalkGroupDisplay;
                        row[StringTable.ReadString(19554)] = record.TalkGroupName;
                        row[StringTable.ReadString(4282)] = PassThrough(record.UnitId);
                        row[StringTable.ReadString(19585)] = GetUnitAlias(record.UnitId);
                        row[StringTable.ReadString(19604)] = record.Rssi;
                        row[StringTable.ReadString(19463)] = record.Latitude;
                        row[StringTable.ReadString(19480)] = record.Longitude;
                        row[StringTable.ReadString(19613)] = record.Altitude;
                        row[StringTable.ReadString(19630)] = record.GpsFix;
                        row[StringTable.ReadString(19645)] = record.Message;
                        // The flag column starts as this row's own position state.
                        // RemoveDuplicateRows later sets the kept row to true if any of the unit's
                        // rows had it.
                        row[StringTable.ReadString(25265)] = HasValidPosition(row);
                        unitTable.Rows.InsertAt(row, 0);
                    }
                    else
                    {
                        MergeRecords();
                    }
                    // A report without a fix takes the unit's position within two seconds of it.
                    AddPageContext context = new AddPageContext { Owner = this, UnitIdToFind = record.UnitId };
                    // In active mode the report was just inserted at index 0, so this finds that
                    // new row. In static mode it finds the unit's single merged row.
                    DataRow unitRow = unitTable.AsEnumerable().FirstOrDefault(context.MatchesRowUnitId);
                    if (unitRow != null && !HasValidPosition(unitRow))
                    {
                        ApplyGpsFix(unitRow, record.UnitId, record.TalkGroupDisplay, record.Time);
                    }
                    ScrollToFirstVisibleCell();
                }
                // A refresh is marked even when the entry gave no record.
                MarkRefreshPending();
            }
            catch (Exception ex)
            {
                DailyFileLog.WriteLog(ex.GetType().Name + StringTable.ReadString(25051) + ex.Message, Mode.Enabled);
            }
        }

        private void OnHelpClick(object sender, EventArgs e)
        {
            try
            {
                WindowHelpers.OpenAndFocus(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase) + StringTable.ReadString(30774));
            }
            catch (Exception ex)
            {
                DailyFileLog.WriteLog(string.Format(StringTable.ReadString(30829), ex.Message), Mode.Enabled);
            }
        }

        /// <summary>
        /// A message text that reports a call rather than a position.
        /// </summary>
        private static bool IsAffirmative(string message)
        {
            return message == StringTable.ReadString(517) || message == StringTable.ReadString(483);
        }

        /// <summary>
        /// Sets the plot flag of every row and refreshes the grid.
        /// </summary>
        private void ApplyCheckedState(bool isChecked)
        {
            foreach (DataRow row in unitTable.Rows)
            {
                row[StringTable.ReadString(19440)] = isChecked;
            }
            // AcceptChanges marks every row as unchanged, including rows that were added since the
            // last call.
            unitTable.AcceptChanges();
            bindingSource?.ResetBindings(false);
        }

        /// <summary>
        /// Re-reads the filtered view into the grid after the row filter changed.
        /// </summary>
        private void RefreshHeaders()
        {
            bindingSource.ResetBindings(false);
        }

        private void ApplyColumnWidths()
        {
            // While this flag is set, OnColumnWidthChanged ignores width events, so setting widths
            // here cannot overwrite the stored values midway through.
            isApplyingColumnWidths = true;
            if (dataGrid.Columns.Contains(StringTable.ReadString(19533)))
            {
                dataGrid.Columns[StringTable.ReadString(19533)].Width = firstColumnWidth;
            }
            if (dataGrid.Columns.Contains(StringTable.ReadString(4282)))
            {
                dataGrid.Columns[StringTable.ReadString(4282)].Width = secondColumnWidth;
            }
            if (dataGrid.Columns.Contains(StringTable.ReadString(19604)))
            {
                dataGrid.Columns[StringTable.ReadString(19604)].Width = rssiColumnWidth;
            }
            isApplyingColumnWidths = false;
        }

        /// <summary>
        /// A missing column keeps its previously stored width. The widths are saved to the
        /// configuration on every call when a configuration exists.
        /// </summary>
        private void CaptureColumnWidths()
        {
            if (dataGrid.Columns.Contains(StringTable.ReadString(19533)))
            {
                firstColumnWidth = dataGrid.Columns[StringTable.ReadString(19533)].Width;
            }
            if (dataGrid.Columns.Contains(StringTable.ReadString(4282)))
            {
                secondColumnWidth = dataGrid.Columns[StringTable.ReadString(4282)].Width;
            }
            if (dataGrid.Columns.Contains(StringTable.ReadString(19604)))
            {
                rssiColumnWidth = dataGrid.Columns[StringTable.ReadString(19604)].Width;
            }
            if (configuration != null)
            {
                configuration.TalkGroupColumnWidth = firstColumnWidth;
                configuration.UnitIdColumnWidth = secondColumnWidth;
                configuration.RssiColumnWidth = rssiColumnWidth;
                AliasEditorForm.SaveIdasConfiguration(configuration);
            }
        }

        /// <summary>
        /// Writes the KML of the ticked units and the snapshot XML; the twin of the P25 monitor's
        /// ExportKml. Active mode draws every positioned report per unit as a track, static mode
        /// the last position of each ticked row.
        /// </summary>
        private void ExportKml()
        {
            Kml kml = new Kml();
            Document document = new Document();
            document.Name = "Radio_Discovery";
            document.Id = "RadioDiscovery";
            KmlBuilder.AddStyles(document);
            Dictionary<string, PageEntry> entries = new Dictionary<string, PageEntry>();

            if (isActiveMode)
            {
                UnitQuery query = new UnitQuery
                {
                    AllowedUnitIds = new HashSet<string>(unitTable.DefaultView.Cast<DataRowView>().Select(DelegateCache.Default.ToDataRow).Where(DelegateCache.Default.ReadFlag).Select(ReadUnitId)),
                    PositionParser = new GpsFixParser(),
                    Owner = this
                };
                // Reports are sorted by event time so that the first and last report kept per unit
                // below are its earliest and latest. OrderBy is stable, so reports with equal
                // times keep their history order.
                List<UnitRecord> reports = history.Select(query.BuildUnitRecord)
                    .Where(c => c != null && !string.IsNullOrEmpty(c.UnitId))
                    .OrderBy(DelegateCache.Default.GetEventTime)
                    .ToList();

                // Colour indexes follow the order in which units first appear in the time-sorted
                // list: units seen as A, B, C get 0, 1, 2. The modulo below wraps them, so with a
                // style array of length 4 the fifth unit (index 4) reuses the first style.
                Dictionary<string, int> unitToColorIndex = new Dictionary<string, int>();
                int colorIndexCounter = 0;
                foreach (var group in reports.GroupBy(DelegateCache.Default.GetEventUnitId))
                {
                    unitToColorIndex[group.Key] = colorIndexCounter++;
                }

                Dictionary<string, UnitRecord> firstReports = new Dictionary<string, UnitRecord>();
                Dictionary<string, UnitRecord> lastReports = new Dictionary<string, UnitRecord>();
                foreach (var report in reports)
                {
                    if (!firstReports.ContainsKey(report.UnitId))
                    {
                        firstReports[report.UnitId] = report;
                    }
                    lastReports[report.UnitId] = report;
                }

                foreach (var report in reports)
                {
                    string alias = GetUnitAlias(report.UnitId);

                    string styleId;
                    // A unit with a single report is both its first and its last, and the first
                    // branch wins, so it gets the group-two style.
                    if (report == firstReports[report.UnitId])
                        styleId = StyleCatalog.StyleIdGroupTwo[unitToColorIndex[report.UnitId] % StyleCatalog.StyleIdGroupTwo.Length];
                    else if (report == lastReports[report.UnitId])
                        styleId = StyleCatalog.StyleIdGroupOne[unitToColorIndex[report.UnitId] % StyleCatalog.StyleIdGroupOne.Length];
                    else
                        styleId = StyleCatalog.StyleIdGroupThree[unitToColorIndex[report.UnitId] % StyleCatalog.StyleIdGroupThree.Length];

                    List<string> details = new List<string>();
                    details.Add(string.IsNullOrEmpty(report.TalkGroupName) ? $"Talk Group: {report.TalkGroup}" : $"Talk Group: {report.TalkGroup} ({report.TalkGroupName})");
                    details.Add($"Emergency: {(report.Emergency ? "Emergency" : "No")}");
                    details.Add($"RSSI: {report.RSSI}");
                    details.Add($"Latitude: {report.LatitudeText}");
                    details.Add($"Longitude: {report.LongitudeText}");
                    if (!string.IsNullOrEmpty(report.Altitude)) details.Add($"Alt: {report.Altitude}");
                    if (!string.IsNullOrEmpty(report.GPSFix)) details.Add($"GPS Fix: {report.GPSFix}");
                    details.Add($"Time: {report.EventTime.ToString("yyyy-MM-dd HH:mm:ss")}");

                    DateTime eventTime = report.EventTime;
                    string deviceName = KmlBuilder.FormatDeviceName(report.UnitId);
                    string deviceEvent = KmlBuilder.FormatDeviceEvent(report.UnitId, eventTime);
                    string deviceAlert = KmlBuilder.FormatDeviceAlert(report.UnitId, eventTime);

                    KmlBuilder.AddDevicePlacemark(document, report.RawUnitId, alias, eventTime, "High", new Vector(report.Latitude, report.Longitude), details, styleId, deviceAlert, deviceName, deviceEvent, "utili.png");
                    // Pages are keyed by deviceName. A later report replaces an earlier entry only
                    // when FormatDeviceEvent gives the same value for both.
                    RecordUnit(entries, deviceName, AppendAlias(report.RawUnitId, alias), deviceEvent, eventTime.ToString(), deviceAlert, report.RawUnitId, BuildDescription(report.RawUnitId, alias, details), styleId, report.Latitude, report.Longitude, eventTime);
                }
            }
            else
            {
                int colorIndex = 0;
                // The rows are copied first. colorIndex advances only for rows that are actually
                // exported, so a skipped row uses up no colour.
                foreach (DataRow row in unitTable.DefaultView.Cast<DataRowView>().Select(DelegateCache.Default.ToDataRow).Where(DelegateCache.Default.ReadFlag).ToList())
                {
                    UnitCallRecord location = GetLatestRecord(row);
                    if (location == null)
                    {
                        // A row with no position in the row itself or anywhere in history is left
                        // out of both the KML and the snapshot.
                        continue;
                    }
                    string radioId = row.Field<string>(StringTable.ReadString(4282));
                    string unitId = ExtractBaseAlias(radioId);
                    string alias = GetUnitAlias(unitId);

                    List<string> details = new List<string>();
                    string talkGroupName = row[StringTable.ReadString(19554)] as string;
                    details.Add(string.IsNullOrEmpty(talkGroupName) ? $"Talk Group: {row[StringTable.ReadString(19533)]}" : $"Talk Group: {row[StringTable.ReadString(19533)]} ({talkGroupName})");
                    details.Add($"Emergency: {(row.Field<bool>(StringTable.ReadString(19514)) ? "Emergency" : "No")}");
                    details.Add($"RSSI: {row[StringTable.ReadString(19604)]}");
                    details.Add($"Latitude: {location.Latitude}");
                    details.Add($"Longitude: {location.Longitude}");
                    if (!string.IsNullOrEmpty(location.Altitude)) details.Add($"Alt: {location.Altitude}");
                    if (!string.IsNullOrEmpty(location.GpsFix)) details.Add($"GPS Fix: {location.GpsFix}");
                    DateTime eventTime = row.Field<DateTime>(StringTable.ReadString(1139));
                    details.Add($"Time: {eventTime.ToString("yyyy-MM-dd HH:mm:ss")}");

                    string styleId = StyleCatalog.StyleIdGroupOne[colorIndex % StyleCatalog.StyleIdGroupOne.Length];
                    string deviceId = KmlBuilder.FormatDeviceId(unitId);
                    string deviceName = KmlBuilder.FormatDeviceName(unitId);
                    string deviceTag = KmlBuilder.FormatDeviceTag(unitId);
                    // The grid shows positions in the current culture (ToUnitRecord writes them so).
                    double latitude = double.Parse(location.Latitude, CultureInfo.CurrentCulture);
                    double longitude = double.Parse(location.Longitude, CultureInfo.CurrentCulture);

                    KmlBuilder.AddDevicePlacemark(document, radioId, alias, eventTime, "High", new Vector(latitude, longitude), details, styleId, deviceId, deviceName, deviceTag, "utili.png");
                    RecordUnit(entries, deviceName, AppendAlias(radioId, alias), deviceTag, eventTime.ToString(), deviceId, radioId, BuildDescription(radioId, alias, details), styleId, latitude, longitude, eventTime);
                    colorIndex++;
                }
            }

            kml.Feature = document;

            string targetPath = Path.Combine(AppConstants.CommonDataPathH, AppConstants.DataPathM);
            string tempPath = Path.Combine(AppConstants.CommonDataPathH, "temp_" + AppConstants.DataPathM + ".tmp");

            // The lock spans the temp write, the swap into place and SaveSnapshot, so two exports
            // cannot interleave and the snapshot always matches the file just written.
            lock (exportLock)
            {
                Serializer serializer = new Serializer();
                using (FileStream stream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    serializer.Serialize(kml, stream);
                }
                // File.Move throws when the destination already exists, so the old file is deleted
                // first. The KML is written to a temp file in the same directory, so a failed
                // write leaves the previous target in place.
                if (File.Exists(targetPath)) File.Delete(targetPath);
                File.Move(tempPath, targetPath);

                SaveSnapshot(entries, isActiveMode);
            }
        }

        /// <summary>
        /// Without an alias the unit id is returned unchanged.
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
            // The alias form is used only when an alias exists and the unit id does not contain
            // the text from StringTable.ReadString(169).
            if (!string.IsNullOrEmpty(alias) && !unitId.Contains(StringTable.ReadString(169)))
                description += string.Format(StringTable.ReadString(21547), unitId, alias);
            else
                description += string.Format(StringTable.ReadString(21594), unitId);

            // A null details list gives just the header line.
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
        /// Pages are keyed by code; a repeated code keeps its page and only refreshes its display
        /// name. Entries are keyed by groupId, so a later call with the same groupId replaces it.
        /// </summary>
        private static void RecordUnit(Dictionary<string, PageEntry> entries, string code, string displayName, string groupId, string label, string placemarkId, string unitId, string description, string styleId, double latitude, double longitude, DateTime time)
        {
            PageEntry page;
            if (!entries.TryGetValue(code, out page))
            {
                page = new PageEntry();
                page.groupName = code;
                entries[code] = page;
            }
            // The display name from the last call for a code wins.
            page.groupKey = displayName;

            page.entries[groupId] = new EntryRecord
            {
                key = groupId,
                valueName = label,
                reading = new ExportRecord
                {
                    name = placemarkId,
                    unitId = unitId,
                    status = description,
                    source = styleId,
                    latitude = latitude,
                    longitude = longitude,
                    time = time
                }
            };
        }
    }
}
