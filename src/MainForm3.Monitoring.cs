/*
 * Keeps the unit grid's column widths, formats unit rows (ids, aliases, talk groups, altitude),
 * writes per-unit log files from device messages, and runs the polling loop that watches the
 * serial link. A timer calls OnPollTimerElapsed, which refreshes, exports KML, logs online-state
 * changes and calls UpdatePolling. UpdatePolling starts ConnectPort on a worker task when a port
 * is configured but the connection is not running. The flags deviceOnline, wasLinkRunning,
 * comPortConfigured and isClosing are shared by these handlers, and status labels are updated on
 * the UI thread. The menu handlers change the filter or the display unit, then re-filter, reformat
 * or re-export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Timers;
using AliasEditor;
using RadioDiscoveryTool;
using System.Collections.Concurrent;

namespace AliasEditor
{
	public partial class MainForm3 : Form
	{
		/// <summary>
		/// Copies the three stored widths onto their columns and skips any column the grid does not
		/// have. isApplyingColumnWidths is set around the writes so that OnColumnWidthChanged
		/// ignores the width-change events they raise and does not record them as user resizes.
		/// </summary>
		private void ApplyColumnWidths()
		{
			this.isApplyingColumnWidths = true;
			if (this.unitGrid.Columns.Contains(StringTable.ReadString(19533)))
			{
				this.unitGrid.Columns[StringTable.ReadString(19533)].Width = this.talkGroupWidth;
			}
			if (this.unitGrid.Columns.Contains(StringTable.ReadString(4282)))
			{
				this.unitGrid.Columns[StringTable.ReadString(4282)].Width = this.unitIdWidth;
			}
			if (this.unitGrid.Columns.Contains(StringTable.ReadString(19604)))
			{
				this.unitGrid.Columns[StringTable.ReadString(19604)].Width = this.rssiWidth;
			}
			this.isApplyingColumnWidths = false;
		}

		/// <summary>
		/// Reads the current widths back into the three fields; a column missing from the grid
		/// keeps its old field value. Only when a configuration exists are the widths copied into
		/// it and saved through AliasEditorForm.SaveP25Configuration.
		/// </summary>
		private void SaveColumnWidths()
		{
			if (this.unitGrid.Columns.Contains(StringTable.ReadString(19533)))
			{
				this.talkGroupWidth = this.unitGrid.Columns[StringTable.ReadString(19533)].Width;
			}
			if (this.unitGrid.Columns.Contains(StringTable.ReadString(4282)))
			{
				this.unitIdWidth = this.unitGrid.Columns[StringTable.ReadString(4282)].Width;
			}
			if (this.unitGrid.Columns.Contains(StringTable.ReadString(19604)))
			{
				this.rssiWidth = this.unitGrid.Columns[StringTable.ReadString(19604)].Width;
			}
			if (this.configuration != null)
			{
				this.configuration.TalkGroupColumnWidth = this.talkGroupWidth;
				this.configuration.UnitIdColumnWidth = this.unitIdWidth;
				this.configuration.RssiColumnWidth = this.rssiWidth;
				AliasEditorForm.SaveP25Configuration(this.configuration);
			}
		}

		/// <summary>
		/// Records user resizes in memory only and saves nothing. Saving happens on left mouse-up
		/// through SaveColumnWidths. Columns other than the three tracked ones are ignored.
		/// </summary>
		private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if (e.Column == null)
			{
				return;
			}
			if (this.isApplyingColumnWidths)
			{
				return;
			}
			if (e.Column.Name == StringTable.ReadString(19533))
			{
				this.talkGroupWidth = e.Column.Width;
				return;
			}
			if (e.Column.Name == StringTable.ReadString(4282))
			{
				this.unitIdWidth = e.Column.Width;
				return;
			}
			if (e.Column.Name == StringTable.ReadString(19604))
			{
				this.rssiWidth = e.Column.Width;
			}
		}

		/// <summary>
		/// Saving once when a left-button action ends costs one configuration write, not one per
		/// width-change event during a drag.
		/// </summary>
		private void OnGridMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.SaveColumnWidths();
			}
		}

		/// <summary>
		/// Header cells (negative row or column index) get no tooltip. So do null values and
		/// columns other than the two whose widths go to talkGroupWidth and unitIdWidth.
		/// </summary>
		private void OnCellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}
			DataGridView dataGridView = sender as DataGridView;
			if (dataGridView == null)
			{
				return;
			}
			string columnName = dataGridView.Columns[e.ColumnIndex].Name;
			if (!(columnName == StringTable.ReadString(19533)) && !(columnName == StringTable.ReadString(4282)))
			{
				return;
			}
			object value = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (value != null)
			{
				e.ToolTipText = value.ToString();
			}
		}

		/// <summary>
		/// Rewrites every row of unitTable in place. The unit id is run through StripComment and
		/// its alias is filled from ResolveUnitAlias. The talk group is parsed and rewritten with
		/// its alias, and altitude is converted to the unit selected by
		/// DisplayAsImperialMeasurements. Returns with no changes when configuration is null.
		/// </summary>
		public void FormatUnitRows()
		{
			if (this.configuration == null)
			{
				return;
			}
			foreach (object obj in this.unitTable.Rows)
			{
				DataRow dataRow = (DataRow)obj;
				string unitId = StripComment(dataRow.Field<string>(StringTable.ReadString(4282)));
				dataRow[StringTable.ReadString(4282)] = PassThrough(unitId);
				dataRow[StringTable.ReadString(19585)] = ResolveUnitAlias(unitId);
				string talkGroupText = dataRow.Field<string>(StringTable.ReadString(19533));
				if (!string.IsNullOrEmpty(talkGroupText))
				{
					int talkGroupId;
					// Only the text before the first separator is parsed. If that text is not an
					// integer, both talk-group cells are left as they were.
					if (int.TryParse(talkGroupText.Split(new string[] { StringTable.ReadString(169) }, StringSplitOptions.None)[0].Trim(), out talkGroupId))
					{
						dataRow[StringTable.ReadString(19533)] = IdToString(talkGroupId);
						dataRow[StringTable.ReadString(19554)] = ResolveAlias(talkGroupId);
					}
				}
				string altitude = dataRow.Field<string>(StringTable.ReadString(19613));
				if (!string.IsNullOrEmpty(altitude))
				{
					// Two specific strings are left as they are. Any other text must end with one
					// of two unit suffixes; otherwise isParsed stays false and the cell is not
					// touched.
					if (!(altitude == StringTable.ReadString(19499)))
					{
						if (!(altitude == StringTable.ReadString(19682)))
						{
							double altitudeMeters = 0.0;
							bool isParsed = false;
							if (altitude.EndsWith(StringTable.ReadString(19670)))
							{
								double altitudeFeet;
								if (double.TryParse(altitude.Replace(StringTable.ReadString(19670), "").Trim(), out altitudeFeet))
								{
									// Feet are converted to meters: 328.08 with the feet suffix
									// becomes 328.08 / 3.2808 = 100 meters.
									altitudeMeters = altitudeFeet / 3.2808;
									isParsed = true;
								}
							}
							else if (altitude.EndsWith(StringTable.ReadString(19677)) && double.TryParse(altitude.Replace(StringTable.ReadString(19677), "").Trim(), out altitudeMeters))
							{
								isParsed = true;
							}
							if (isParsed)
							{
								if (this.configuration.DisplayAsImperialMeasurements)
								{
									// 100 meters becomes Math.Round(328.08, 2) = 328.08 with the
									// feet suffix. The metric branch writes meters without
									// rounding but with the same format string, so toggling the
									// unit converts existing cells back and forth.
									double roundedFeet = Math.Round(altitudeMeters * 3.2808, 2);
									dataRow[StringTable.ReadString(19613)] = roundedFeet.ToString(StringTable.ReadString(19665)) + StringTable.ReadString(19670);
								}
								else
								{
									dataRow[StringTable.ReadString(19613)] = altitudeMeters.ToString(StringTable.ReadString(19665)) + StringTable.ReadString(19677);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds one log line from a device message and puts it at the top of a per-unit file. The
		/// parsers are checked in the order basic, short, extended, and only the first valid one
		/// produces the entry. If none is valid, entry stays empty and nothing is written.
		/// </summary>
		private void AppendLogEntry(DeviceMessageEventArgs args)
		{
			BasicLicenseMessage basicMessage = new BasicLicenseMessage(args);
			ExtendedLicenseMessage extendedMessage = new ExtendedLicenseMessage(args);
			ShortLicenseMessage shortMessage = new ShortLicenseMessage(args);
			string entry = "";
			string timestamp = DateTime.Now.ToString(StringTable.ReadString(19685));
			string unitId = "";
			string talkGroup = "";
			if (basicMessage.IsValid)
			{
				talkGroup = basicMessage.TalkGroup.ToString();
				unitId = StripComment(basicMessage.UnitIdText);
				entry = string.Concat(new string[]
				{
					timestamp,
					StringTable.ReadString(25286),
					talkGroup,
					StringTable.ReadString(19737),
					unitId,
					StringTable.ReadString(19740),
					basicMessage.Version
				});
			}
			else if (shortMessage.IsValid)
			{
				talkGroup = shortMessage.TalkGroup.ToString();
				unitId = StripComment(shortMessage.UnitIdText);
				entry = string.Concat(new string[]
				{
					timestamp,
					StringTable.ReadString(25286),
					talkGroup,
					StringTable.ReadString(19737),
					unitId,
					StringTable.ReadString(19775),
					shortMessage.Version
				});
			}
			else if (extendedMessage.IsValid)
			{
				talkGroup = extendedMessage.TalkGroup.ToString();
				unitId = StripComment(extendedMessage.UnitIdText);
				// For one edition value the quoted channel is parsed as a GPS fix. The position
				// form is used only when both latitude and longitude are valid, and altitude stays
				// empty when its flag is off. Other extended messages log their channel instead.
				if (extendedMessage.Edition == StringTable.ReadString(554))
				{
					GpsFixParser gpsFixParser = new GpsFixParser();
					GpsPosition gpsPosition = gpsFixParser.ParseLine(extendedMessage.QuotedChannel);
					if (gpsPosition != null && gpsPosition.IsLatValid && gpsPosition.IsLongValid)
					{
						string altitude = "";
						if (gpsPosition.IsAltValid)
						{
							// Uses the same factor as FormatUnitRows, so a 100 m altitude is
							// logged as 328.08 when imperial display is on.
							if (this.configuration.DisplayAsImperialMeasurements)
							{
								double altitudeFeet = Math.Round(gpsPosition.Altitude * 3.2808, 2);
								altitude = altitudeFeet.ToString(StringTable.ReadString(19665));
							}
							else
							{
								altitude = gpsPosition.Altitude.ToString(StringTable.ReadString(19665));
							}
						}
						entry = string.Format(StringTable.ReadString(25297), new object[]
						{
							timestamp,
							talkGroup,
							unitId,
							gpsPosition.Latitude,
							gpsPosition.Longitude,
							altitude,
							extendedMessage.Version
						});
					}
					else
					{
						entry = string.Concat(new string[]
						{
							timestamp,
							StringTable.ReadString(25286),
							talkGroup,
							StringTable.ReadString(19737),
							unitId,
							StringTable.ReadString(19905),
							extendedMessage.Version
						});
					}
				}
				else
				{
					entry = string.Concat(new object[]
					{
						timestamp,
						StringTable.ReadString(25286),
						talkGroup,
						StringTable.ReadString(19737),
						unitId,
						StringTable.ReadString(19942),
						extendedMessage.Channel,
						StringTable.ReadString(19737),
						extendedMessage.Version
					});
				}
			}
			if (!string.IsNullOrEmpty(entry))
			{
				// Entries without a unit id are not written, because both the folder and the file
				// name are built from it.
				if (!string.IsNullOrEmpty(unitId))
				{
					try
					{
						// A second format string is used here for the file name, so a new file
						// starts whenever that formatted value changes.
						timestamp = DateTime.Now.ToString(StringTable.ReadString(19965));
						string folder = Path.Combine(AppConstants.CommonDataPathG, StringTable.ReadString(25396) + unitId);
						string filePath = Path.Combine(folder, timestamp + StringTable.ReadString(19993) + unitId + StringTable.ReadString(25405));
						Directory.CreateDirectory(folder);
						List<string> lines = new List<string>();
						if (File.Exists(filePath))
						{
							lines.AddRange(File.ReadAllLines(filePath));
						}
						// The whole file is read, the new entry is inserted at index 0 and the
						// file is rewritten, so the newest line comes first and each write grows
						// with file size. Any exception is caught and the entry is dropped
						// silently.
						lines.Insert(0, entry);
						File.WriteAllLines(filePath, lines);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Called from timer and link-close events, so it re-runs itself on the UI thread with
		/// Invoke, which blocks the caller until it finishes. It then colors the link label by
		/// deviceOnline and shows the configured port.
		/// </summary>
		private void RefreshStatusLabels()
		{
			if (base.InvokeRequired)
			{
				MainForm3.RefreshHandler refreshHandler = new MainForm3.RefreshHandler(this.RefreshStatusLabels);
				base.Invoke(refreshHandler);
				return;
			}
			if (this.deviceOnline)
			{
				this.linkStatusLabel.BackColor = Color.LawnGreen;
				this.linkStatusLabel.Text = StringTable.ReadString(20013);
			}
			else
			{
				this.linkStatusLabel.BackColor = Color.LightCoral;
				this.linkStatusLabel.Text = StringTable.ReadString(20032);
			}
			this.comPortLabel.Text = this.configuration.P25ComPort;
		}

		/// <summary>
		/// Clearing wasLinkRunning means the next time the connection is running,
		/// OnPollTimerElapsed sees a change and requests the device list again.
		/// </summary>
		private void OnLinkClosed(object sender, EventArgs e)
		{
			this.deviceOnline = false;
			this.wasLinkRunning = false;
			this.RefreshStatusLabels();
			this.RefreshPortStatus();
			DailyFileLog.WriteLog(StringTable.ReadString(25420), Mode.Off);
		}

		/// <summary>
		/// Unlike RefreshStatusLabels, it re-posts itself with BeginInvoke and returns without
		/// waiting. With no port configured nothing starts. Otherwise it enables the poll timer and
		/// tries to connect at once instead of waiting for the first tick.
		/// </summary>
		public void StartMonitoring()
		{
			if (base.InvokeRequired)
			{
				base.BeginInvoke(new MethodInvoker(this.StartMonitoring));
				return;
			}
			if (string.IsNullOrEmpty(this.configuration.P25ComPort))
			{
				return;
			}
			this.comPortConfigured = true;
			this.RefreshPortStatus();
			this.RefreshStatusLabels();
			this.pollTimer.Enabled = true;
			this.UpdatePolling();
		}

		private void UpdatePolling()
		{
			if (this.isClosing)
			{
				return;
			}
			if (this.comPortConfigured && !this.connection.IsRunning)
			{
				this.deviceOnline = false;
				// pollingGate allows one connection attempt at a time. The first caller changes it
				// from 0 to 1 and runs ConnectPort on the thread pool. While it stays 1, later
				// calls only write a log line. This method never sets it back to 0.
				if (Interlocked.CompareExchange(ref this.pollingGate, 1, 0) == 0)
				{
					Task.Run(new Action(this.ConnectPort));
					return;
				}
				DailyFileLog.WriteLog(StringTable.ReadString(25545), Mode.Off);
				return;
			}
			else
			{
				// Reached when no port is configured or the connection is already running. Each
				// case writes its own log line on every call, so once per tick.
				if (!this.comPortConfigured)
				{
					DailyFileLog.WriteLog(StringTable.ReadString(25691), Mode.Off);
				}
				if (this.connection.IsRunning)
				{
					DailyFileLog.WriteLog(StringTable.ReadString(25837), Mode.Off);
				}
				return;
			}
		}

		private void OnPollTimerElapsed(object sender, ElapsedEventArgs e)
		{
			if (this.isClosing)
			{
				return;
			}
			this.RefreshIfDue();
			// With 10-second ticks, 30 seconds is not more than 30, so the export runs at 0, 40,
			// 80 seconds and so on: about every fourth tick.
			if (DateTime.Now - this.lastExportTime > TimeSpan.FromSeconds(30.0))
			{
				this.ExportKml();
				this.lastExportTime = DateTime.Now;
			}
			// Writes deviceOnline to the log only when it differs from the last value logged, not
			// on every tick.
			if (this.loggedDeviceOnline != this.deviceOnline)
			{
				this.loggedDeviceOnline = this.deviceOnline;
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(25981), this.deviceOnline), Mode.Off);
			}
			this.UpdatePolling();
			// Requests the device list once, on a worker task, when the connection changes to
			// running. A change to stopped only updates the flag.
			if (this.wasLinkRunning != this.connection.IsRunning)
			{
				this.wasLinkRunning = this.connection.IsRunning;
				if (this.connection.IsRunning)
				{
					Task.Run(new Action(this.RequestDeviceList));
				}
			}
			if (base.Visible)
			{
				this.RefreshStatusLabels();
			}
		}

		/// <summary>
		/// The clicked item's Tag chooses between showing all rows (no RowFilter) and a filtered
		/// subset. A tag matching neither keeps the current mode but still reapplies the filter.
		/// The count label and KML are refreshed only when the mode actually changed.
		/// </summary>
		private void OnFilterMenuClick(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
			if (toolStripMenuItem == null)
			{
				return;
			}
			bool wasShowingAll = this.isShowingAllUnits;
			if (toolStripMenuItem.Tag.ToString() == StringTable.ReadString(20699))
			{
				this.isShowingAllUnits = true;
				this.filterButton.Text = StringTable.ReadString(20714);
			}
			else if (toolStripMenuItem.Tag.ToString() == StringTable.ReadString(20753))
			{
				this.isShowingAllUnits = false;
				this.filterButton.Text = StringTable.ReadString(20768);
			}
			if (!this.isShowingAllUnits)
			{
				this.unitTable.DefaultView.RowFilter = StringTable.ReadString(20819);
			}
			else
			{
				this.unitTable.DefaultView.RowFilter = null;
			}
			this.ApplyGridFilter();
			if (wasShowingAll != this.isShowingAllUnits)
			{
				this.UpdateCountLabel();
				this.ExportKml();
			}
		}

		/// <summary>
		/// Saves the configuration even when the tag matches neither option. FormatUnitRows then
		/// converts the altitudes already in the table to the selected unit.
		/// </summary>
		private void OnMeasurementMenuClick(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
			if (toolStripMenuItem == null)
			{
				return;
			}
			if (toolStripMenuItem.Tag.ToString() == StringTable.ReadString(21083))
			{
				this.configuration.DisplayAsImperialMeasurements = true;
				this.measurementButton.Text = StringTable.ReadString(21100);
			}
			else if (toolStripMenuItem.Tag.ToString() == StringTable.ReadString(21147))
			{
				this.configuration.DisplayAsImperialMeasurements = false;
				this.measurementButton.Text = StringTable.ReadString(21160);
			}
			AliasEditorForm.SaveP25Configuration(this.configuration);
			this.FormatUnitRows();
		}
	}
}
