/*
 * Keeps a table of units in step with the message history, with one row per unit. Switching from
 * active to static mode drops all but the newest row for each name. MergeRecords then adds or
 * updates rows from history entries that ToUnitRecord has turned into records; entries it cannot
 * use are skipped. The position helpers read the same history and unitTable. They fill in missing
 * coordinates from GPS reports whose time is within two seconds of a row or message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace AliasEditor
{
	public partial class DiscoveryForm : Form
	{
		#region EventHandler functions

		/// <summary>
		/// The mode is flipped first, and the old value is kept so the active-to-static change can
		/// be told apart. Only that change prunes duplicates; static-to-active just relabels. Both
		/// cases refresh the row count and the export afterwards.
		/// </summary>
		private void ToggleButtonClick(object sender, EventArgs e)
		{
			bool previousActiveModeState = isActiveMode;
			isActiveMode = !isActiveMode;
			if (isActiveMode == false && previousActiveModeState == true)
			{
				RemoveDuplicateRows();
				modeLabel.Text = "Static Mode";
				modeLabel.ForeColor = System.Drawing.Color.Black;
			}
			else if (isActiveMode == true)
			{
				modeLabel.Text = "Active Mode";
				modeLabel.ForeColor = System.Drawing.Color.Green;
			}

			UpdateRowCount();
			ExportKml();
		}

		#endregion

		#region Helper functions

		// Remove all but the most recent entry for each name found in the unit table
		private void RemoveDuplicateRows()
		{
			// Group the rows by name:
			var groups = unitTable.AsEnumerable().GroupBy(GetRowName).ToList();

			// Removing rows inside this loop does not disturb it, because the rows were grouped
			// and listed before any removal.
			foreach(var group in groups.ToList())
			{
				// Find the newest message
				DataRow newestMessage = group.OrderByDescending(r => r.Field<DateTime>(StringTable.ReadString(1139))).First();

				// Mark isRepeater true if any message in the group has been repeated
				newestMessage[StringTable.ReadString(25265)] = group.Any(r => r.Field<bool>(StringTable.ReadString(25265)));

				// Remove other rows if there is more than one:
				if (group.Count() > 1)
				{
					// ToList copies the rows to drop before unitTable is changed, so the group is
					// not read while rows are being removed from the table.
					foreach (var row in group.Except(new[] { newestMessage }).ToList())
						unitTable.Rows.Remove(row);
				}
			}

			// Merging runs after pruning, so updates land on the single row left for each unit.
			// bindingSource can be null, so the reset is guarded.
			MergeRecords();
			if (bindingSource != null)
				bindingSource.ResetBindings(false);
		}

		/// <summary>
		/// Returns true only when both coordinates are present and neither is the placeholder; one
		/// missing coordinate is enough to count as no position.
		/// </summary>
		private static bool HasValidPosition(DataRow drRecord)
		{
			string drLat = drRecord.Field<string>(StringTable.ReadString(19463));
			string drLong = drRecord.Field<string>(StringTable.ReadString(19480));

			// StringTable.ReadString(19499) is the placeholder written by ToUnitRecord, so it counts as missing in the
			// same way as null or empty.
			if (!string.IsNullOrEmpty(drLat) && !string.IsNullOrEmpty(drLong) && drLat != StringTable.ReadString(19499) && drLong != StringTable.ReadString(19499))
				return true;
			else
				return false;
		}

		// Add or update one row per unit from the most recent record in the history
		private void MergeRecords()
		{
			// Records are built lazily from history; null results (entries of another type, or GPS
			// lines that don't parse) are dropped.
			var records = history.Select(ToUnitRecord).Where(x => x != null);

			// GroupBy keeps history order within each group, so Last() is the last entry in
			// history order, not the one with the latest Time. With history A@10:00, B, A@10:05,
			// unit A merges the 10:05 record.
			foreach (var latest in records.GroupBy(x => x.UnitId).Select(g => g.Last()).ToList())
			{
				string unitId = latest.UnitId;
				string talkGroup = latest.TalkGroupDisplay;
				// The repeater flag is true if any row whose base alias matches the unit has it
				// set, because several rows can share a base alias.
				bool isRepeater = unitTable.AsEnumerable().Any(r => ExtractBaseAlias(r.Field<string>(StringTable.ReadString(4282))) == unitId && r.Field<bool>(StringTable.ReadString(25265)));
				DataRow existing = unitTable.AsEnumerable().FirstOrDefault(r => ExtractBaseAlias(r.Field<string>(StringTable.ReadString(4282))) == unitId);

				// A row that is as new as the record or newer keeps its data and only has its
				// repeater flag refreshed. A row at 10:06 against a record at 10:05 is left alone.
				if (existing != null && existing.Field<DateTime>(StringTable.ReadString(1139)) >= latest.Time)
				{
					existing[StringTable.ReadString(25265)] = isRepeater;
					continue;
				}

				// An existing row is overwritten in place; a new row is added to the table only
				// after all its columns are filled.
				DataRow row = existing ?? unitTable.NewRow();
				row[StringTable.ReadString(25265)] = isRepeater;
				row[StringTable.ReadString(19514)] = latest.Emergency;
				row[StringTable.ReadString(1139)] = latest.Time;
				row[StringTable.ReadString(19533)] = talkGroup;
				row[StringTable.ReadString(19554)] = latest.TalkGroupName;
				row[StringTable.ReadString(4282)] = PassThrough(unitId);
				row[StringTable.ReadString(19585)] = GetUnitAlias(unitId);
				row[StringTable.ReadString(19604)] = latest.Rssi;
				row[StringTable.ReadString(19463)] = latest.Latitude;
				row[StringTable.ReadString(19480)] = latest.Longitude;
				row[StringTable.ReadString(19613)] = latest.Altitude;
				row[StringTable.ReadString(19630)] = latest.GpsFix;
				row[StringTable.ReadString(19645)] = latest.Message;

				if (existing == null)
					unitTable.Rows.Add(row);
			}
		}

		private UnitCallRecord ToUnitRecord(HistoryEntry entry)
		{
			ExtendedResponse gpsReport = entry.Item2 as ExtendedResponse;
			// Only extended responses with this third argument are treated as position reports;
			// any other entry goes on to the port-range check.
			if (gpsReport != null && gpsReport.ArgumentThree == StringTable.ReadString(554))
			{
				GpsFixParser packetParser = new GpsFixParser();
				// Quotes are trimmed from both ends before parsing, and a line that fails to parse
				// drops the whole entry.
				var position = packetParser.ParseLine(gpsReport.QuotedValue.Trim(new char[] {'"'}));
				if (position == null)
					return null;
				UnitCallRecord record = new UnitCallRecord();
				record.UnitId = ExtractBaseAlias(gpsReport.ValueText);
				record.TalkGroupDisplay = FormatId(gpsReport.Channel);
				record.TalkGroupName = GetTalkGroupAlias(gpsReport.Channel);
				record.Time = gpsReport.Timestamp;
				record.Emergency = entry.Item1;
				record.Rssi = gpsReport.ArgumentTwo;
				record.Message = @"None";
				record.GpsFix = !string.IsNullOrEmpty(position.GpsFixDescription) ? position.GpsFixDescription : string.Empty;
				if (position.IsLatValid && position.IsLongValid)
				{
					// Coordinates are formatted with five decimals in the current culture. Both
					// get the placeholder unless latitude and longitude are valid.
					record.Latitude = position.Latitude.ToString("N5");
					record.Longitude = position.Longitude.ToString("N5");
				}
				else
				{
					record.Latitude = StringTable.ReadString(19499);
					record.Longitude = StringTable.ReadString(19499);
				}
				if (position.IsAltValid)
				{
					if (configuration.DisplayAsImperialMeasurements)
					{
						// Altitude is converted to feet and rounded to two places before
						// formatting; otherwise metres are formatted directly.
						var converted = Math.Round(position.Altitude * AppConstants.MetersToFeet, 2);
						record.Altitude = converted.ToString("N2") + StringTable.ReadString(19670);
					}
					else
					{
						record.Altitude = position.Altitude.ToString("N2") + StringTable.ReadString(19677);
					}
				}
				else
				{
					record.Altitude = string.Empty;
				}

				return record;
			}

			// Port-range messages carry no position, so they get the placeholder, and their
			// message text follows the emergency flag.
			PortRangeResponse message = entry.Item2 as PortRangeResponse;
			if (message != null)
			{
				UnitCallRecord record = new UnitCallRecord();
				record.UnitId = ExtractBaseAlias(message.ValueText);
				record.TalkGroupDisplay = FormatId(message.Channel);
				record.TalkGroupName = GetTalkGroupAlias(message.Channel);
				record.Time = message.Timestamp;
				record.Emergency = entry.Item1;
				record.Rssi = message.ArgumentTwo;
				record.Latitude = StringTable.ReadString(19499);
				record.Longitude = StringTable.ReadString(19499);
				record.Altitude = string.Empty;
				record.GpsFix = string.Empty;
				record.Message = entry.Item1 ? @"EMERGENCY" : @"NORMAL";
				return record;
			}

			return null;
		}

		/// <summary>
		/// The row's own position is used when it has one. Otherwise this returns the last history
		/// record for the same base alias that has real coordinates, or null if there is none.
		/// </summary>
		private UnitCallRecord GetLatestRecord(DataRow drRecord)
		{
			if (HasValidPosition(drRecord))
			{
				return new UnitCallRecord { Latitude = drRecord.Field<string>(StringTable.ReadString(19463)), Longitude = drRecord.Field<string>(StringTable.ReadString(19480)), Altitude = drRecord.Field<string>(StringTable.ReadString(19613)), GpsFix = drRecord.Field<string>(StringTable.ReadString(19630)) };
			}

			var recordUnitId = ExtractBaseAlias(drRecord.Field<string>(StringTable.ReadString(4282)));

			var matchingMessages = history.Select(ToUnitRecord).Where(x => x != null && x.UnitId == recordUnitId);

			return matchingMessages.Where(x => x.Latitude != StringTable.ReadString(19499) && x.Longitude != StringTable.ReadString(19499)).LastOrDefault();
		}

		/// <summary>
		/// Only records of the same unit that have coordinates and lie within two seconds either
		/// way are kept, and the newest wins. For 10:00:00, records at 09:59:59 and 10:00:02
		/// qualify and 10:00:02 is returned; 10:00:03 does not qualify.
		/// </summary>
		private UnitCallRecord FindNearestRecord(string unitId, string tg, DateTime recordTime)
		{
			var matchingMessages = history.Select(ToUnitRecord).Where(x => x != null && x.UnitId == unitId);

			var result = matchingMessages.Where(x => x.Latitude != StringTable.ReadString(19499) && x.Longitude != StringTable.ReadString(19499));

			// Find the most recent record close to the given time
			return result.Where(x => Math.Abs((x.Time - recordTime).TotalSeconds) <= 2).OrderByDescending(x => x.Time).FirstOrDefault();
		}

		/// <summary>
		/// The message row is left untouched when no GPS record falls within two seconds.
		/// </summary>
		private void ApplyGpsFix(DataRow drMessage, string unitId, string tg, DateTime messageTime)
		{
			var gpsData = FindNearestRecord(unitId, tg, messageTime);
			if (gpsData == null)
				return;
			drMessage[StringTable.ReadString(19463)] = gpsData.Latitude;
			drMessage[StringTable.ReadString(19480)] = gpsData.Longitude;
			drMessage[StringTable.ReadString(19613)] = gpsData.Altitude;
			drMessage[StringTable.ReadString(19630)] = gpsData.GpsFix;
		}

		/// <summary>
		/// Copies the four position columns from gpsRecord into the newest row of the unit that
		/// lacks a position and lies within two seconds of the given time. Returns false without
		/// changes when no row qualifies.
		/// </summary>
		private bool TryCopyGpsFix(string recordUnitId, string recordTg, DateTime recordDateTime, DataRow gpsRecord)
		{
			DataRow target = unitTable.AsEnumerable()
				.Where(r => ExtractBaseAlias(r.Field<string>(StringTable.ReadString(4282))) == recordUnitId)
				.Where(r => !HasValidPosition(r))
				.Where(r => Math.Abs((r.Field<DateTime>(StringTable.ReadString(1139)) - recordDateTime).TotalSeconds) <= 2)
				.OrderByDescending(r => r.Field<DateTime>(StringTable.ReadString(1139)))
				.FirstOrDefault();
			if (target == null)
				return false;
			target[StringTable.ReadString(19463)] = gpsRecord[StringTable.ReadString(19463)];
			target[StringTable.ReadString(19480)] = gpsRecord[StringTable.ReadString(19480)];
			target[StringTable.ReadString(19613)] = gpsRecord[StringTable.ReadString(19613)];
			target[StringTable.ReadString(19630)] = gpsRecord[StringTable.ReadString(19630)];
			return true;
		}

		#endregion
	}
}
