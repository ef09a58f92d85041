/*
 * Opens the serial port named in the configuration, hands it to the communication link and probes
 * whether a device answers on it. It also defines the small record types, cached predicates and
 * selectors, and matcher objects used to filter and group alias, unit and data-row collections.
 * ConnectPort sets serialPort and isLogging, and RequestDeviceList expects serialPort to be set
 * already. Both methods repeatedly check isStopRequested and hasPortSelected so that a stop or a
 * deselected port cuts the sequence short at each stage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Linq;
using RadioDiscoveryTool;

namespace AliasEditor
{
    public partial class DiscoveryForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Every return inside the try still runs the finally block, so even the first early exit
        /// resets activeOperations to zero and writes the closing log line. isLogging becomes true
        /// only when comLink.Start succeeds. Every failure path that gets past the first two checks
        /// closes the port again, with one exception: an empty port name returns and leaves
        /// isLogging as it was.
        /// </summary>
        private void ConnectPort()
        {
            try {
                if (this.isStopRequested||!this.hasPortSelected)
                    return;

                DailyFileLog.WriteLog(StringTable.ReadString(23719), Mode.Off);
                // Any previous port is closed before a new one is built. The flags are then
                // checked again so that a stop raised during the close is honoured before any new
                // work starts.
                this.ClosePort();
                if (this.isStopRequested||!this.hasPortSelected) return;

                if (string.IsNullOrEmpty(this.configuration.IDASComPort)) {
                    DailyFileLog.WriteLog(StringTable.ReadString(23822), Mode.Off);
                    return;
                }

                DailyFileLog.WriteLog(string.Format(StringTable.ReadString(23937), this.configuration.IDASComPort, this.configuration.IDASBaudRate), Mode.Off);

                string[] availablePorts = System.IO.Ports.SerialPort.GetPortNames();
                DailyFileLog.WriteLog(StringTable.ReadString(24044) + string.Join(StringTable.ReadString(24109), availablePorts), Mode.Off);

                // Enumerable.Contains on the name array uses default string equality, which is
                // ordinal and case-sensitive, so a configured "com3" does not match a listed
                // "COM3" and ends here with isLogging false.
                if (!availablePorts.Contains(this.configuration.IDASComPort))
                {
                    DailyFileLog.WriteLog(StringTable.ReadString(24114) + this.configuration.IDASComPort + StringTable.ReadString(24195), Mode.Off);
                    this.isLogging = false;
                    return;
                }
                DailyFileLog.WriteLog(StringTable.ReadString(24256) + this.configuration.IDASComPort, Mode.Off);

                // The SerialPort constructor only stores the name and baud rate and does not open
                // the port. The flag check that follows can therefore discard it through ClosePort
                // without side effects on the device.
                this.serialPort = new System.IO.Ports.SerialPort(this.configuration.IDASComPort, this.configuration.IDASBaudRate);
                if (this.isStopRequested||!this.hasPortSelected) {this.ClosePort(); return;}

                DailyFileLog.WriteLog(StringTable.ReadString(24335), Mode.Off);
                if (this.comLink.Start(this.serialPort)) {
                    DailyFileLog.WriteLog(StringTable.ReadString(24446), Mode.Off);
                    this.isLogging = true;
                } else {
                    this.ClosePort();
                    DailyFileLog.WriteLog(StringTable.ReadString(24600), Mode.Off);
                    this.isLogging = false;
                }
            }
            catch (System.ArgumentException ex) {
                this.ClosePort();
                DailyFileLog.WriteLog(StringTable.ReadString(24746) + ex.Message, Mode.Off);
                this.isLogging = false;
            }
            catch (System.UnauthorizedAccessException ex) {
                this.ClosePort();
                DailyFileLog.WriteLog(StringTable.ReadString(24853) + ex.Message, Mode.Off);
                this.isLogging = false;
            }
            catch (System.Exception ex) {
                this.ClosePort();
                DailyFileLog.WriteLog(StringTable.ReadString(24974) + ex.GetType().Name + StringTable.ReadString(25051) + ex.Message, Mode.Enabled);
                this.isLogging = false;
            }
            finally {
                this.activeOperations = 0;
                DailyFileLog.WriteLog(StringTable.ReadString(25056), Mode.Off);
            }
        }

        /// <summary>
        /// Holds the position, status and time of one named unit. EntryRecord links to it through
        /// its reading field.
        /// </summary>
        private class ExportRecord
        {
            internal string name;
            internal string unitId;
            internal string status;
            internal string source;
            internal double latitude;
            internal double longitude;
            internal System.DateTime time;
        }

        private class EntryRecord
        {
            internal string key;
            internal string valueName;
            internal DiscoveryForm.ExportRecord reading;
        }

        private class PageEntry
        {
            internal string groupName;
            internal string groupKey;
            /// <summary>
            /// The dictionary is created with the object, so code that adds entries never has to
            /// check it for null.
            /// </summary>
            internal Dictionary<string, DiscoveryForm.EntryRecord> entries = new Dictionary<string, DiscoveryForm.EntryRecord>();
        }

        private class ChangeRecord
        {
            internal string unitKey;
            internal string unitId;
        }

        [Serializable]
        private sealed class DelegateCache
        {
            public static readonly DiscoveryForm.DelegateCache Default = new DiscoveryForm.DelegateCache();
            public static Func<System.Data.DataRow, System.DateTime> RowTimeSelector;
            public static Func<System.Data.DataRow, bool> RowActiveSelector;
            public static Func<UnitCallRecord, bool> RecordPresentFilter;
            public static Func<UnitCallRecord, string> RecordUnitIdSelector;
            public static Func<IGrouping<string, UnitCallRecord>, UnitCallRecord> LastRecordOfGroupSelector;
            public static Func<UnitCallRecord, bool> RecordHasCoordinatesFilter;
            public static Func<UnitCallRecord, bool> RecordHasLocationFilter;
            public static Func<UnitCallRecord, System.DateTime> RecordTimeSelector;
            public static Func<System.Data.DataRow, bool> RowActiveFilter;
            public static Func<System.Data.DataRow, System.DateTime> RowDateSelector;
            public static Func<System.Data.DataRowView, System.Data.DataRow> ViewRowSelector;
            public static Func<System.Data.DataRow, bool> RowStatusFilter;
            public static Func<UnitRecord, bool> EventPresentFilter;
            public static Func<UnitRecord, System.DateTime> EventTimeSelector;
            public static Func<UnitRecord, string> EventUnitIdSelector;
            public static Func<System.Data.DataRowView, System.Data.DataRow> ViewRowConverter;
            public static Func<System.Data.DataRow, bool> RowEnabledFilter;
            public static Func<PageEntry, string> GroupKeySelector;
            public static Func<Tuple<string, EntryRecord>, string> TupleNameSelector;
            public static Func<Tuple<string, EntryRecord>, string> TupleValueSelector;
            public static Func<ChangeRecord, string> UnitKeySelector;
            public static Func<IGrouping<string, ChangeRecord>, ChangeRecord> LastUnitKeyOfGroupSelector;
            public static Func<ExportRecord, string> ReadingNameSelector;
            public static Func<IGrouping<string, ExportRecord>, ExportRecord> LastReadingOfGroupSelector;
            public static Func<EntryRecord, System.DateTime> EntryTimeSelector;
            public static Func<System.Data.DataRowView, bool> ViewActiveFilter;

            internal System.DateTime GetTimeFromRow(System.Data.DataRow row)
            {
                // Field<DateTime> throws InvalidCastException when the cell holds DBNull, because
                // DateTime cannot be null.
                return System.Data.DataRowExtensions.Field<System.DateTime>(row, StringTable.ReadString(1139));
            }

            internal bool IsActiveRow(System.Data.DataRow row)
            {
                return System.Data.DataRowExtensions.Field<bool>(row, StringTable.ReadString(19440));
            }

            internal bool HasRecord(UnitCallRecord record)
            {
                return record != null;
            }

            internal string GetRecordUnitId(UnitCallRecord record)
            {
                return record.UnitId;
            }

            /// <summary>
            /// Groups produced by GroupBy are never empty and keep the source order, so Last never
            /// throws here and returns the group's final element in input order. If the input is
            /// sorted by time, that element is the newest one.
            /// </summary>
            internal UnitCallRecord LastRecordOfGroup(IGrouping<string, UnitCallRecord> group)
            {
                return System.Linq.Enumerable.Last<UnitCallRecord>(group);
            }

            internal bool HasLocation(UnitCallRecord record)
            {
                // True only when both latitude and longitude differ from the same table string.
                // The strings are compared ordinally, so a latitude equal to that string gives
                // false whatever the longitude holds.
                if (record.Latitude != StringTable.ReadString(19499)) {
                    return record.Longitude != StringTable.ReadString(19499);
                }
                return false;
            }

            internal bool HasValidCoordinates(UnitCallRecord record)
            {
                if (record.Latitude != StringTable.ReadString(19499)) {
                    return record.Longitude != StringTable.ReadString(19499);
                }
                return false;
            }

            internal System.DateTime GetRecordTime(UnitCallRecord record)
            {
                return record.Time;
            }

            internal bool IsStatusOk(System.Data.DataRow row)
            {
                // Field<string> turns DBNull into null. The method returns true when the column
                // equals either of the two table strings, compared ordinally and case-sensitively.
                string message = System.Data.DataRowExtensions.Field<string>(row, StringTable.ReadString(19645));
                if (!(message == StringTable.ReadString(517))) {
                    return message == StringTable.ReadString(483);
                }
                return true;
            }

            internal System.DateTime GetRowDate(System.Data.DataRow row)
            {
                return System.Data.DataRowExtensions.Field<System.DateTime>(row, StringTable.ReadString(1139));
            }

            internal System.Data.DataRow ToDataRow(System.Data.DataRowView view)
            {
                return view.Row;
            }

            internal bool ReadActiveFlag(System.Data.DataRow row)
            {
                return System.Data.DataRowExtensions.Field<bool>(row, StringTable.ReadString(19440));
            }

            internal bool HasEvent(UnitRecord unitEvent)
            {
                return unitEvent != null;
            }

            internal System.DateTime GetEventTime(UnitRecord unitEvent)
            {
                return unitEvent.EventTime;
            }

            internal string GetEventUnitId(UnitRecord unitEvent)
            {
                return unitEvent.UnitId;
            }

            internal System.Data.DataRow ConvertViewToRow(System.Data.DataRowView view)
            {
                return view.Row;
            }

            internal bool ReadFlag(System.Data.DataRow row)
            {
                return System.Data.DataRowExtensions.Field<bool>(row, StringTable.ReadString(19440));
            }

            internal string GetGroupKey(PageEntry entry)
            {
                return entry.groupKey;
            }

            internal string GetTupleKey(Tuple<string, EntryRecord> pair)
            {
                return pair.Item1;
            }

            internal string GetTupleValueName(Tuple<string, EntryRecord> pair)
            {
                // Reads through Item2, so a pair with a null EntryRecord throws
                // NullReferenceException.
                return pair.Item2.valueName;
            }

            internal string GetUnitKey(ChangeRecord change)
            {
                return change.unitKey;
            }

            internal ChangeRecord LastUnitKey(IGrouping<string, ChangeRecord> group)
            {
                return System.Linq.Enumerable.Last<ChangeRecord>(group);
            }

            internal string GetRecordName(ExportRecord reading)
            {
                return reading.name;
            }

            internal ExportRecord LastReadingRecord(IGrouping<string, ExportRecord> group)
            {
                return System.Linq.Enumerable.Last<ExportRecord>(group);
            }

            internal System.DateTime GetEntryTime(EntryRecord entry)
            {
                // Reads through the linked reading, so an entry whose reading was never set throws
                // NullReferenceException instead of returning a time.
                return entry.reading.time;
            }

            internal bool IsViewActive(System.Data.DataRowView view)
            {
                return System.Data.DataRowExtensions.Field<bool>(view.Row, StringTable.ReadString(19440));
            }
        }

        /// <summary>
        /// This does nothing unless a port name is configured and ConnectPort has already created
        /// serialPort. A matching reply sets deviceOnline but never clears it, so an earlier true
        /// value survives a later failed probe.
        /// </summary>
        private void RequestDeviceList()
        {
            if (this.isStopRequested||!this.hasPortSelected) {
                return;
            }
            // Talk group names from an earlier request are cleared before asking again, so the list only
            // holds results of this attempt.
            this.talkGroupNames.Clear();
            if (!string.IsNullOrEmpty(this.configuration.IDASComPort)) {
                if (this.serialPort != null) {
                    DeviceClient client = new DeviceClient(this.serialPort);
                    // A single request is sent with an empty argument list, and the call blocks
                    // for up to DefaultTimeout waiting for the reply.
                    DeviceMessageEventArgs response = client.SendAndWait(new DeviceMessageEventArgs(StringTable.ReadString(294), StringTable.ReadString(561), StringTable.ReadString(411), new List<string>()), this.comLink, DiscoveryForm.DefaultTimeout, null, null);
                    if (response != null) {
                        // The port is kept open only when the reply's message type equals the
                        // expected table string. A null reply or any other type falls through to
                        // the teardown below.
                        if (response.MessageType == StringTable.ReadString(301)) {
                            if (!(this.isStopRequested||!this.hasPortSelected)) {
                                this.deviceOnline = true;
                            }
                            return;
                        }
                    }
                    // Teardown is skipped once a stop is requested, leaving the link and port for
                    // the stop path to release.
                    if (!this.isStopRequested) {
                        this.comLink.Stop();
                        this.ClosePort();
                    }
                }
            }
        }

        private string ReadUnitId(System.Data.DataRow row)
        {
            // The raw column value is passed to ExtractBaseAlias before it is returned, so callers
            // compare unit IDs in the same form that ScopedMatcher uses.
            return this.ExtractBaseAlias(System.Data.DataRowExtensions.Field<string>(row, StringTable.ReadString(4282)));
        }

        private sealed class IdMatcher
        {
            public int targetId;

            internal bool MatchesId(RadioDiscoveryTool.IDASAliasInfo alias)
            {
                // The int is turned into text before comparing, so a targetId of 42 matches an ID
                // of "42" but not "042" or " 42".
                return alias.ID == this.targetId.ToString();
            }
        }

        private sealed class ValueMatcher
        {
            public string valueToMatch;

            internal bool MatchesValue(RadioDiscoveryTool.IDASAliasInfo alias)
            {
                return alias.ID == this.valueToMatch;
            }
        }

        private sealed class ScopedMatcher
        {
            public string scopedAlias;
            /// <summary>
            /// Must be set before either method is called, because both methods call
            /// ExtractBaseAlias on it.
            /// </summary>
            public DiscoveryForm owner;

            internal bool MatchesScopedRow(System.Data.DataRow row)
            {
                // A row matches only when its base alias equals scopedAlias and its boolean column
                // is true. MatchesScopedName below drops that second condition.
                if (this.owner.ExtractBaseAlias(System.Data.DataRowExtensions.Field<string>(row, StringTable.ReadString(4282))) == this.scopedAlias) {
                    return System.Data.DataRowExtensions.Field<bool>(row, StringTable.ReadString(19440));
                }
                return false;
            }

            internal bool MatchesScopedName(System.Data.DataRow row)
            {
                return this.owner.ExtractBaseAlias(System.Data.DataRowExtensions.Field<string>(row, StringTable.ReadString(4282))) == this.scopedAlias;
            }
        }

        private sealed class UnitIdMatcher
        {
            public string unitId;

            internal bool MatchesUnitId(UnitCallRecord record)
            {
                // A null record yields false instead of throwing, so this filter can run on lists
                // that contain null entries.
                if (record != null)
                {
                    return record.UnitId == this.unitId;
                }
                return false;
            }
        }
    }
}
