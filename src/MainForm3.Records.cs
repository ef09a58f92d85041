/*
 * Keeps the unit table in step with the message log. ParseTupleToRecord turns each log entry into
 * a UnitCallRecord or null, and UpsertUnitRows writes the last record per unit into a single row,
 * either creating that row or overwriting it when the record is newer. RemoveDuplicateRows first
 * collapses rows that share a unit id down to the newest one, and OnModeToggled runs it when
 * active mode is switched off. Position checks compare against the no-fix text (id 19499) that the
 * parser writes when a message has no usable fix. The lookup helpers below reparse the whole log
 * on every call to find a fixed position for a row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AliasEditor
{

    public partial class MainForm3 : Form
    {
        private void OnPollingToggled(object sender, EventArgs args)
        {
            // The flag is flipped first, and the branch below acts on its new value. Turning the
            // port off stops the connection and clears both link flags, while turning it on
            // enables the poll timer and starts polling right away. The status labels are
            // refreshed in both cases.
            comPortConfigured = !comPortConfigured;
            if (!comPortConfigured)
            {
                connection.Stop();
                deviceOnline = false;
                wasLinkRunning = false;
            }
            else
            {
                pollTimer.Enabled = true;
                UpdatePolling();
            }
            RefreshPortStatus();
            RefreshStatusLabels();
        }

        private void OnModeToggled(object sender, EventArgs args)
        {
            bool wasGrouped = isActiveMode;
            isActiveMode = !isActiveMode;
            // Deduplication runs only on a switch from active to inactive. Switching on just
            // relabels. The count label and KML export below run after every toggle.
            if (!isActiveMode & wasGrouped)
            {
                RemoveDuplicateRows();

                modeLabel.Text = "P25: Disconnected";
                modeLabel.ForeColor = Color.Black;
            }
            else if (isActiveMode)
            {
                modeLabel.Text = "P25: Connected";
                modeLabel.ForeColor = Color.Green;
            }
            UpdateCountLabel();
            ExportKml();
        }

        private void RemoveDuplicateRows()
        {
            // ToList finishes the grouping before any row is removed, so the table is not modified
            // while it is still being enumerated.
            foreach (IGrouping<string, DataRow> unitGroup in
                unitTable
                    .AsEnumerable()
                    .GroupBy(row => row.Field<string>(StringTable.ReadString(4282)))
                    .ToList())
            {
                // OrderByDescending is stable, so if two rows have the same time, the one that
                // comes first in the table is kept.
                DataRow latestRow =
                    unitGroup
                        .OrderByDescending(
                            row =>
                                row.Field<DateTime>(StringTable.ReadString(1139)))
                        .First();

                // The kept row is marked true if any row in its group has a valid position. For
                // example, if a unit's rows at 10:00 (fixed), 10:02 and 10:05 (no fix) are merged,
                // the 10:05 row survives and still counts as having had a fix.
                latestRow[StringTable.ReadString(25265)] =
                    unitGroup.Any(row =>
                        HasValidPosition(row));

                // A group with only one row has nothing to remove. Rows are compared by reference,
                // so Except leaves out just the kept row.
                if (unitGroup
                        .Count() >
                    1)
                {
                    foreach (DataRow olderRow in
                        unitGroup.Except(new[] { latestRow }).ToList()
                    )
                            unitTable.Rows.Remove(olderRow);
                }
            }

            // Runs after deduplication, so the FirstOrDefault lookup in UpsertUnitRows finds
            // the single remaining row for each unit.
            UpsertUnitRows();

            // Passing false tells bound controls that only the items changed and the column layout
            // did not, so they reread the rows.
            if (aliasBindingSource != null)
                aliasBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// A position counts only when both coordinates are non-empty and neither is the
        /// no-fix text (id 19499). Parsed records use that text to mean no fix, and formatted fixes
        /// are written with six decimals, so a genuine zero reads "0.000000" and still passes.
        /// </summary>
        private static
        bool HasValidPosition(DataRow row) {
            string latitude = row.Field<string>(StringTable.ReadString(19463)),
                   longitude = row.Field<string>(StringTable.ReadString(19480));

            return !string.IsNullOrEmpty(latitude) &&
                   !string.IsNullOrEmpty(longitude) &&
                   latitude != StringTable.ReadString(19499) &&
                   longitude != StringTable.ReadString(19499);
        }

        private void UpsertUnitRows() {
            // The parse is lazy, so every entry is parsed again here on each call. Entries that
            // yield null are dropped below.
            IEnumerable<UnitCallRecord> records =
                logEntries.Select(ParseTupleToRecord);

            // Last takes the final record for each unit in log order, not the one with the largest
            // Time, because GroupBy keeps the original order inside each group.
            foreach (UnitCallRecord record in
                records
                    .Where(candidate =>
                        candidate != null)
                    .GroupBy(
                        candidate => candidate.UnitId)
                    .Select(
                        unitGroup =>
                            unitGroup.Last())
                    .ToList())
            {
                string unitId = record.UnitId;
                string talkGroup = record.TalkGroupDisplay;

                // Unlike HasValidPosition, this check treats null or empty coordinates as a
                // position, since it only compares against the no-fix text (id 19499). A row whose
                // Received flag is already set keeps it, so a flag RemoveDuplicateRows took from
                // the discarded rows survives the update.
                bool received = unitTable.AsEnumerable()
                        .Any(
                            row =>
                                (row.Field<string>(StringTable.ReadString(4282)) ==
                                    unitId) &&
                                ((row.Field<string>(StringTable.ReadString(25265)) == bool.TrueString) ||
                                ((row.Field<string>(StringTable.ReadString(19463)) != StringTable.ReadString(19499)) &&
                                (row.Field<string>(StringTable.ReadString(19480)) != StringTable.ReadString(19499)))));

                // After RemoveDuplicateRows this is the only row for the unit. Otherwise it is
                // simply the first matching row.
                DataRow existingRow =
                   unitTable.AsEnumerable()
                       .FirstOrDefault(
                           row =>
                               row.Field<string>(StringTable.ReadString(4282)) ==
                                   unitId);

                // A row that is as new as the record or newer keeps its data and only has its flag
                // refreshed. For example, a row at 10:05 and a record at 10:03 or 10:05 change
                // just the flag, while a record at 10:06 overwrites every column.
                if ((existingRow != null) &&
                    (
                        existingRow.Field<DateTime>(StringTable.ReadString(1139))
                        >=
                        record.Time))
                {
                    existingRow[StringTable.ReadString(25265)] = received;
                }
                else
                {
                    // A new row is filled in completely before it is added, so the table never
                    // holds a row that is only partly set.
                    DataRow targetRow = existingRow ?? unitTable.NewRow();
                    targetRow[StringTable.ReadString(25265)] = received;
                    targetRow[StringTable.ReadString(19514)] = record.Emergency;
                    targetRow[StringTable.ReadString(1139)] = record.Time;
                    targetRow[StringTable.ReadString(19533)] = talkGroup;
                    targetRow[StringTable.ReadString(19554)] = record.TalkGroupName;
                    targetRow[StringTable.ReadString(4282)] = PassThrough(unitId);
                    targetRow[StringTable.ReadString(19585)] = ResolveUnitAlias(unitId);
                    targetRow[StringTable.ReadString(19604)] = record.Rssi;
                    targetRow[StringTable.ReadString(19463)] = record.Latitude;
                    targetRow[StringTable.ReadString(19480)] = record.Longitude;
                    targetRow[StringTable.ReadString(19613)] = record.Altitude;
                    targetRow[StringTable.ReadString(19630)] = record.GpsFix;
                    targetRow[StringTable.ReadString(19645)] = record.Message;

                    if (existingRow == null)
                        unitTable.Rows.Add(targetRow);
                }
            }
        }

        /// <summary>
        /// Turns a log entry into a UnitCallRecord. Item1 is used as the emergency flag. Extended
        /// messages whose Edition is the GPS marker (id 554) carry a GPS line, while basic messages
        /// always get no-fix coordinates (id 19499) and a no-fix message. Anything else yields null.
        /// </summary>
        private UnitCallRecord ParseTupleToRecord(HistoryEntry entry) {
            if (entry.Item2 is ExtendedLicenseMessage extendedMessage)
            {
                if (extendedMessage
                        .Edition ==
                    StringTable.ReadString(554)) {
                    // A new parser is created for each GPS message, so no parse state carries over
                    // from one entry to the next.
                    GpsFixParser parser = new GpsFixParser();

                    // Quote characters at both ends of the channel text are removed before the
                    // line is parsed.
                    GpsPosition position =
                       parser.ParseLine(extendedMessage
                            .QuotedChannel
                            .Trim('"'));

                    // When the GPS line cannot be parsed, null is returned straight away, and the
                    // basic-message branch below is not tried.
                    if (position == null)
                        return null;

                    UnitCallRecord location = new UnitCallRecord();
                    
                    location.UnitId = StripComment(extendedMessage.UnitIdText);
                    location.TalkGroupDisplay =
                        IdToString(extendedMessage.TalkGroup);
                    location.TalkGroupName =
                        ResolveAlias(extendedMessage.TalkGroup);
                    location.Time = extendedMessage.Timestamp;
                    location.Emergency = entry.Item1;
                    location.Rssi = extendedMessage.Version;
                    location.Message = "Transmitting...";
                    // A null or empty fix description becomes an empty string, so the fix column
                    // never receives null from this path.
                    location.GpsFix = 
                        (!string.IsNullOrEmpty(position.GpsFixDescription) ? position.GpsFixDescription : string.Empty);

                    if (
                        position
                            .IsLatValid &&
                        position
                            .IsLongValid)
                    {
                        // F6 gives six decimals in the current culture, so 41.5 becomes
                        // "41.500000". In a culture that uses a comma, the decimal separator is a
                        // comma.
                        location.Latitude =
                            position
                                .Latitude.ToString("F6");
                        location.Longitude =
                           position
                               .Longitude.ToString("F6");
                    } else {
                        // The no-fix text (id 19499) marks an invalid fix, and every no-fix comparison in this class
                        // depends on this exact string.
                        location.Latitude = StringTable.ReadString(19499);
                        location.Longitude = StringTable.ReadString(19499);
                    }

                    if (
                            position
                                .IsAltValid)
                        {
                        if (configuration
                               .DisplayAsImperialMeasurements) {
                            // Metres are converted with the factor 3.2808 and rounded to two
                            // places. For example, 100 m gives 328.08, which becomes "328.08"
                            // followed by the suffix text with id 19670.
                            double altitudeFeet =
                                Math.Round(
                                    position
                                        .Altitude * 3.2808, 2);

                            location.Altitude =
                                altitudeFeet.ToString(
                                    "F2") +
                                StringTable.ReadString(19670);
                        } else {
                                // Metric altitude keeps the parsed value, formatted with two
                                // decimals and followed by the suffix text with id 19677.
                                location.Altitude =
                                    position
                                        .Altitude.ToString(
                                            "F2") +
                                    StringTable.ReadString(19677);
                            }
                        } else {
                            // An invalid altitude leaves the column empty, with no unit suffix.
                            location.Altitude =
                                string
                                    .Empty;
                        }

                   return  location;
                }
            }

            // Checked after the extended branch, so an extended message whose Edition is not
            // the GPS marker (id 554) can still match here if it is also a BasicLicenseMessage.
            if (entry.Item2 is BasicLicenseMessage basicMessage) {
                // Basic messages never carry coordinates. The message text changes only with the
                // emergency flag in Item1.
                return new UnitCallRecord
                {
                    UnitId =
                        StripComment(
                            basicMessage
                                .UnitIdText),
                    TalkGroupDisplay =
                        IdToString(
                            basicMessage
                                .TalkGroup),
                    TalkGroupName =
                        ResolveAlias(
                            basicMessage
                                .TalkGroup),
                    Time = basicMessage.Timestamp,
                    Emergency = entry.Item1,
                    Rssi = basicMessage.Version,
                    Latitude = StringTable.ReadString(19499),
                    Longitude = StringTable.ReadString(19499),
                    Altitude = string.Empty,
                    GpsFix = String.Empty,
                    Message = (entry.Item1 ? "EMRG Call - No GPS Fix" : "No GPS Fix")
                };
            }


            // Callers filter out nulls, so entries that match neither message type contribute
            // nothing.
            return null;
        }

        private UnitCallRecord GetLatestRecordForRow(DataRow row) {
            // A row that already has a position is answered from its own columns. Only the four
            // location fields are set, and every other field of the record keeps its default.
            if (HasValidPosition(row))
                return new UnitCallRecord
                {
                    Latitude = row.Field<string>(StringTable.ReadString(19463)),
                    Longitude = row.Field<string>(StringTable.ReadString(19480)),
                    Altitude = row.Field<string>(StringTable.ReadString(19613)),
                    GpsFix = row.Field<string>(StringTable.ReadString(19630))
                };

            // The row's stored id is stripped again so it matches UnitId, which the parser also
            // built with StripComment.
            string unitId =
                StripComment(row.Field<string>(StringTable.ReadString(4282)));

            
            // This returns the last fixed record for the unit in log order, or null if the unit
            // never reported a fix.
            return logEntries.Select(ParseTupleToRecord).Where(record => record != null && record.UnitId == unitId).Where(record => record.Latitude != StringTable.ReadString(19499) && record.Longitude != StringTable.ReadString(19499)).LastOrDefault();
        }

        private UnitCallRecord FindNearestRecord(string unitId, string talkGroup, DateTime time)
        {
            // Records with no fix are excluded below, so a basic message never counts as a
            // location.
            IEnumerable<UnitCallRecord> records =
                logEntries.Select(ParseTupleToRecord).Where(
                                record =>
                                    record != null && record.UnitId == unitId);

            // This picks the newest fixed record at or before the given time. For example, records
            // at 9:58, 10:01 and 10:07 with a time of 10:03 yield the 10:01 record. If every
            // record is later than the time, the result is null.
            return
                records
                    .Where(
                        record => record.Latitude != StringTable.ReadString(19499) && record.Longitude != StringTable.ReadString(19499))
                .Where(
                    record => record.Time <= time)
                .OrderByDescending(
                    record => record.Time)
                .FirstOrDefault();
        }

        private void ApplyLocation(DataRow row, string unitId, string talkGroup, DateTime time)
        {
            UnitCallRecord location = FindNearestRecord(unitId, talkGroup, time);

            // When no earlier fix exists, the row's location columns stay as they were instead of
            // being cleared.
            if (location == null)
                return;

            // Only the four location columns are copied. The time, talk group and message columns
            // keep the row's own values.
            row[StringTable.ReadString(19463)] = location.Latitude;
            row[StringTable.ReadString(19480)] = location.Longitude;
            row[StringTable.ReadString(19613)] = location.Altitude;
            row[StringTable.ReadString(19630)] = location.GpsFix;
        }
    }
}
