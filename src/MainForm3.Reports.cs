using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using RadioDiscoveryTool;

namespace AliasEditor
{
	public partial class MainForm3 : Form
	{
		private delegate void RefreshHandler();

		/// <summary>
		/// Raised on the receiver's reader task for every valid frame. The work is queued to the UI
		/// thread; nothing thrown here may reach the reader task, since an exception there ends it.
		/// </summary>
		private void OnFrameReceived(object sender, EventArgs e)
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
					BeginInvoke(new MethodInvoker(() => OnFrameReceived(sender, e)));
					return;
				}
				AppendLogEntry(message);

				// The kinds are tried in the order AppendLogEntry uses; only a valid one is kept.
				NumericResponse report = new BasicLicenseMessage(message);
				if (!report.IsValid)
				{
					report = new ShortLicenseMessage(message);
				}
				if (!report.IsValid)
				{
					report = new ExtendedLicenseMessage(message);
				}
				if (!report.IsValid)
				{
					return;
				}
				deviceOnline = true;

				// The second accepted tag marks an emergency call.
				HistoryEntry entry = new HistoryEntry(report.ExtraFields[0] == StringTable.ReadString(544), report);
				logEntries.Add(entry);

				UnitCallRecord record = ParseTupleToRecord(entry);
				if (record != null)
				{
					if (isActiveMode)
					{
						// Grouped mode keeps every report as its own row, newest first.
						DataRow row = unitTable.NewRow();
						row[StringTable.ReadString(19514)] = record.Emergency;
						row[StringTable.ReadString(1139)] = record.Time;
						row[StringTable.ReadString(19533)] = record.TalkGroupDisplay;
						row[StringTable.ReadString(19554)] = record.TalkGroupName;
						row[StringTable.ReadString(4282)] = PassThrough(record.UnitId);
						row[StringTable.ReadString(19585)] = ResolveUnitAlias(record.UnitId);
						row[StringTable.ReadString(19604)] = record.Rssi;
						row[StringTable.ReadString(19463)] = record.Latitude;
						row[StringTable.ReadString(19480)] = record.Longitude;
						row[StringTable.ReadString(19613)] = record.Altitude;
						row[StringTable.ReadString(19630)] = record.GpsFix;
						row[StringTable.ReadString(19645)] = record.Message;
						row[StringTable.ReadString(25265)] = HasValidPosition(row);
						unitTable.Rows.InsertAt(row, 0);
					}
					else
					{
						UpsertUnitRows();
					}
					// A report without a fix takes the unit's last position at or before it.
					DataRow unitRow = unitTable.AsEnumerable().FirstOrDefault(r => StripComment(r.Field<string>(StringTable.ReadString(4282))) == record.UnitId);
					if (unitRow != null && !HasValidPosition(unitRow))
					{
						ApplyLocation(unitRow, record.UnitId, record.TalkGroupDisplay, record.Time);
					}
					ResetGridScroll();
				}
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
				WindowHelpers.OpenAndFocus(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase) + StringTable.ReadString(30774));
			}
			catch (Exception ex)
			{
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(30829), ex.Message), Mode.Enabled);
			}
		}

		/// <summary>
		/// Re-reads the filtered view into the grid after the row filter changed.
		/// </summary>
		private void ApplyGridFilter()
		{
			aliasBindingSource.ResetBindings(false);
		}

		/// <summary>
		/// The unit alias from the configured unit alias list, or an empty string.
		/// </summary>
		private string ResolveUnitAlias(string unitId)
		{
			P25AliasInfo item = configuration.P25UnitAliasList.Find(alias => alias.ID == unitId);
			if (item != null && !string.IsNullOrEmpty(item.Alias))
			{
				return item.Alias;
			}
			return string.Empty;
		}

		/// <summary>
		/// Key and order selectors for the snapshot XML written by SaveSections.
		/// </summary>
		private sealed class AliasFilterCache
		{
			public static readonly AliasFilterCache Instance = new AliasFilterCache();

			internal string GetGroupDescription(ChannelEntry section)
			{
				return section.Description;
			}

			internal string GetTupleKey(Tuple<string, GroupEntry> pair)
			{
				return pair.Item1;
			}

			internal string GetTupleLabel(Tuple<string, GroupEntry> pair)
			{
				return pair.Item2.Label;
			}

			internal string GetKeyValue(AliasEntry entry)
			{
				return entry.Key;
			}

			internal AliasEntry LastKeyEntry(IGrouping<string, AliasEntry> group)
			{
				return group.Last();
			}

			internal string GetRecordUnitId(ExportRecord record)
			{
				return record.UnitId;
			}

			internal ExportRecord LastRecord(IGrouping<string, ExportRecord> group)
			{
				return group.Last();
			}

			internal DateTime GetRecordTime(GroupEntry alias)
			{
				return alias.Record.Time;
			}
		}
	}
}
