using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;

// ReSharper disable BitwiseOperatorOnEnumWithoutFlags
// ReSharper disable ClassNeverInstantiated.Global
// ReSharper disable ConstantNullCoalescingCondition
// ReSharper disable ConvertIfStatementToSwitchStatement
// ReSharper disable FieldCanBeMadeReadOnly.Local
// ReSharper disable InconsistentlySynchronizedField
// ReSharper disable LocalizableElement
// ReSharper disable MergeConditionalExpression
// ReSharper disable MergeIntoPattern
// ReSharper disable MergeSequentialChecks
// ReSharper disable NotAccessedField.Local
// ReSharper disable PossibleLossOfFraction
// ReSharper disable StaticMemberInGenericType
// ReSharper disable UseIndexedProperty
// ReSharper disable UsePatternMatching
// ReSharper disable UseStringInterpolation
// ReSharper disable once CheckNamespace

namespace AliasEditor
{
	public partial class DiscoveryForm : Form
	{

		#region Fields

		private bool isShowingAllUnits;    // Are we showing all units or only the most recent per each entry?

		private bool wasLinkRunning;    // Was the com link running when last checked? - monitors for status changes

		private System.Timers.Timer pollTimer;    // Timer that periodically performs the communications

		private int activeOperations;    // Guards opening the com port: 0 - idle, 1 - opening

		private volatile bool isStopRequested;    // Are we shutting down?

		private bool hasPortSelected;    // Should the com port be open?

		private bool deviceOnline;    // True if data has been received recently

		private bool loggedDeviceOnline;    // The data flow state that was last written to the log

		private DateTime lastExportTime;    // The last time ExportKml was run by the timer

		private DataTable unitTable;    // Contains the data displayed on the screen

		private int firstColumnWidth;   // Stored width of the first tracked column

		private int secondColumnWidth;   // Stored width of the second tracked column

		private int rssiColumnWidth;   // Stored width of the third tracked column

		private bool isApplyingColumnWidths;    // True while column width changes should not be recorded

		private MessageReceiver comLink;
		private RadioDiscoveryTool.IDASConfigurationItems configuration; // Holds the com port and display settings

		private ToolStripStatusLabel comPortLabel;

		private ToolStripStatusLabel connectionLabel;

		private ToolStripDropDownButton displayUnitsDropDown;

		private ToolStripDropDownButton unitsButton;
		#endregion Fields
		#region Events

		private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e) // Raised when the width of a column in the display datagrid changes
		{
			if (e.Column == null)
			{
				return;
			}

			// Width changes are not recorded while this flag is set.
			if (isApplyingColumnWidths)
			{
				return;
			}

			if (e.Column.Name == StringTable.ReadString(19533))
			{
				firstColumnWidth = e.Column.Width;
				return;
			}

			if (e.Column.Name == StringTable.ReadString(4282))
			{
				secondColumnWidth = e.Column.Width;
				return;
			}

			if (e.Column.Name == StringTable.ReadString(19604))
			{
				rssiColumnWidth = e.Column.Width;
			}
		}

		private void OnGridMouseUp(object sender, MouseEventArgs e) // Raised on any click on the display datagridview
		{
			if (e.Button == MouseButtons.Left)
			{
				// Widths are captured at the left click, before any resize the click may start.
				CaptureColumnWidths();
			}
		}

		private void OnCellToolTipNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e) // Raised to request tooltip text for a cell in the displayed datagridview
		{
			// Negative indexes refer to header cells, which get no tooltip.
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}

			var grid = sender as DataGridView;
			if (grid == null)
			{
				return;
			}

			var columnName = grid.Columns[e.ColumnIndex].Name;
			// Tooltips are given only for the id and alias columns, whose text may be cut off by
			// the column width.
			if (columnName != StringTable.ReadString(19533) && columnName != StringTable.ReadString(4282))
			{
				return;
			}

			var cellValue = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (cellValue != null)
			{
				e.ToolTipText = cellValue.ToString();
			}
		}

		public void ConvertRowUnits() // Refreshes the display when a setting changes with respect to displaying feet vs meters
		{
			if (configuration == null)
			{
				return;
			}

			foreach (DataRow row in unitTable.Rows)
			{
				var baseAlias = ExtractBaseAlias(row.Field<string>(StringTable.ReadString(4282)));
				row[StringTable.ReadString(4282)] = PassThrough(baseAlias);
				row[StringTable.ReadString(19585)] = GetUnitAlias(baseAlias);

				// Handle the id column
				string idText = row.Field<string>(StringTable.ReadString(19533));
				if (!string.IsNullOrEmpty(idText))
				{
					int id;
					// The id text may carry a suffix after a separator; only the leading part is
					// parsed, and rows whose id does not parse keep their old id and talk group
					// text.
					if (int.TryParse(idText.Split(new[] { StringTable.ReadString(169) }, StringSplitOptions.None)[0].Trim(), out id))
					{
						row[StringTable.ReadString(19533)] = FormatId(id);
						row[StringTable.ReadString(19554)] = GetTalkGroupAlias(id);
					}
				}

				// Handle altitude (all units can have this field)
				string altitudeText = row.Field<string>(StringTable.ReadString(19613));
				if (!string.IsNullOrEmpty(altitudeText))
				{
					// These two values are placeholders, not measurements, and are left
					// unconverted.
					if (altitudeText != StringTable.ReadString(19499))
					{
						if (altitudeText != StringTable.ReadString(19682))
						{
							var meters = 0.0;
							var isParsed = false;
							// The value is held with a unit suffix, so converting first normalises
							// to metres and then formats in the chosen unit; this makes repeated
							// toggles land back on the same value.
							if (altitudeText.EndsWith(StringTable.ReadString(19670)))
							{
								if (double.TryParse(altitudeText.Replace(StringTable.ReadString(19670), "").Trim(), out var feet))
								{
									// Source is in feet, so convert to meters
									meters = feet / AppConstants.MetersToFeet;
									isParsed = true;
								}
							}
							else if (altitudeText.EndsWith(StringTable.ReadString(19677)))
							{
								// A value with neither suffix leaves the parse flag false and the
								// cell unchanged.
								isParsed = double.TryParse(altitudeText.Replace(StringTable.ReadString(19677), "").Trim(), out meters);
							}

							if (isParsed)
							{
								if (configuration.DisplayAsImperialMeasurements)
								{
									var feetValue = Math.Round(meters * AppConstants.MetersToFeet, 2);
									row[StringTable.ReadString(19613)] = feetValue.ToString(StringTable.ReadString(19665)) + StringTable.ReadString(19670);
								}
								else
								{
									// Must be in Meters
									row[StringTable.ReadString(19613)] = meters.ToString(StringTable.ReadString(19665)) + StringTable.ReadString(19677);
								}
							}
						}
					}
				}
			}
		}

		private void WriteTrackLog(DeviceMessageEventArgs message) // Writes the current response to the daily log file of its unit
		{
			var portRange = new PortRangeResponse(message);
			var extended = new ExtendedResponse(message);
			var status = new StatusResponse(message);
			var value = "";
			string timestamp = DateTime.Now.ToString(StringTable.ReadString(19685));
			var alias = "";
			var channel = "";

			if (portRange.IsValid)
			{
				channel = portRange.Channel.ToString();
				alias = ExtractBaseAlias(portRange.ValueText);
				value = timestamp + StringTable.ReadString(19724) + channel + StringTable.ReadString(19737) + alias + StringTable.ReadString(19740) + portRange.ArgumentTwo;
			}
			else if (status.IsValid)
			{
				channel = status.Channel.ToString();
				alias = ExtractBaseAlias(status.ValueText);
				value = timestamp + StringTable.ReadString(19724) + channel + StringTable.ReadString(19737) + alias + StringTable.ReadString(19775) + status.ArgumentTwo;
			}
			else if (extended.IsValid)
			{
				channel = extended.Channel.ToString();
				alias = ExtractBaseAlias(extended.ValueText);

				// Is it appropriate to add the lat/long of the current GPS coordinates to this output?
				if (extended.ArgumentThree == StringTable.ReadString(554))
				{

					// Only include coordinates when a location fix has been obtained
					var parser = new GpsFixParser();
					var position = parser.ParseLine(extended.QuotedValue);
					// Latitude and longitude must both be valid before coordinates are written;
					// altitude stays empty when it alone is invalid.
					if (position != null && position.IsLatValid && position.IsLongValid)
					{
						var altitude = "";
						if (position.IsAltValid)
						{
							if (configuration.DisplayAsImperialMeasurements)
							{
								// Altitude arrives in metres; 3.2808 feet per metre, e.g. 100 m
								// becomes 328.08 ft.
								var altitudeFeet = Math.Round(position.Altitude * AppConstants.MetersToFeet, 2);
								altitude = altitudeFeet.ToString(StringTable.ReadString(19665));
							}
							else
							{
								altitude = position.Altitude.ToString(StringTable.ReadString(19665));
							}
						}

						value = string.Format(StringTable.ReadString(19804), timestamp, channel, alias, position.Latitude, position.Longitude, altitude, extended.ArgumentTwo);
					}
					else
					{
						value = timestamp + StringTable.ReadString(19724) + channel + StringTable.ReadString(19737) + alias + StringTable.ReadString(19905) + extended.ArgumentTwo;
					}
				}
				else
				{
					value = timestamp + StringTable.ReadString(19724) + channel + StringTable.ReadString(19737) + alias + StringTable.ReadString(19942) + extended.ArgumentFour + StringTable.ReadString(19737) + extended.ArgumentTwo;
				}
			}

			// Nothing is written when no response type matched or when the alias is empty, since
			// the alias names the folder and the file.
			if (!string.IsNullOrEmpty(value))
			{
				if (!string.IsNullOrEmpty(alias))
				{

					// Generate path and file name - One file per day per unit
					try
					{

						// Get the path and file name we'll use
						timestamp = DateTime.Now.ToString(StringTable.ReadString(19965));
						var folder = Path.Combine(AppConstants.CommonDataPathH, StringTable.ReadString(19982) + alias);
						var fileName = Path.Combine(folder, timestamp + StringTable.ReadString(19993) + alias + StringTable.ReadString(19996));
						// Both checks must pass: the unit folder must sit below the common data
						// path and the file below that folder, because the alias comes from device
						// text.
						if (!IsInsideFolder(AppConstants.CommonDataPathH, folder) || !IsInsideFolder(folder, fileName))
						{
							return;
						}

						Directory.CreateDirectory(folder);

						// Get current values in the existing file if it exists - We need to pop our new value onto the top of the list.
						var lines = new List<string>();
						if (File.Exists(fileName))
						{
							lines.AddRange(File.ReadAllLines(fileName));
						}

						// The newest entry goes first, so the whole file is read and rewritten on
						// every response; the cost grows with the day's entry count.
						lines.Insert(0, value);

						File.WriteAllLines(fileName, lines);
					}
					catch (Exception)
					{
						// Could not write entry to log
						// Nothing we can do
					}
				}
			}
		}

		private static bool IsInsideFolder(string baseFolder, string path) // True if path resolves to a location below baseFolder
		{
			// An empty base falls back to the process's current directory, so an unset data path
			// still gets a concrete root to compare against.
			var root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
			// Appending the separator stops a sibling folder sharing the prefix from passing, e.g.
			// root "C:\Data" would otherwise accept "C:\Data2\x".
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}

			// The full path resolves ".." segments, so an alias containing them cannot steer the
			// log outside the base folder; the comparison ignores case, as Windows paths do.
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		private void UpdateStatusDisplay() // Updates the status bar on the main form
		{
			// The timer and tasks call this from worker threads; the labels may only be touched on
			// the UI thread, so the call is marshalled and waits for it to finish.
			if (InvokeRequired)
			{
				RefreshCallback callback = UpdateStatusDisplay;
				Invoke(callback);
				return;
			}

			if (deviceOnline)
			{
				connectionLabel.BackColor = Color.LawnGreen;
				connectionLabel.Text = StringTable.ReadString(20013);
			}
			else
			{
				connectionLabel.BackColor = Color.LightCoral;
				connectionLabel.Text = StringTable.ReadString(20032);
			}

			comPortLabel.Text = configuration.IDASComPort;
		}

		private void OnLinkClosed(object sender, EventArgs e) // Raised when the com link closes
		{
			deviceOnline = false;  // Assume no data is flowing yet
			wasLinkRunning = false; // Assume the com link is not running
			UpdateStatusDisplay();   // Get the current state displayed on the form
			RefreshButtonState();    // Enable or disable buttons

			DailyFileLog.WriteLog(StringTable.ReadString(20057), Mode.Off);
		}

		public void StartMonitoring() // Starts monitoring the configured com port
		{
			// Unlike the status update, this does not wait; the call is queued to the UI thread
			// and returns at once.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(StartMonitoring));
				return;
			}

			// With no com port configured nothing starts, and the timer stays as it was.
			if (string.IsNullOrEmpty(configuration.IDASComPort))
			{
				return;
			}

			hasPortSelected = true;
			RefreshButtonState();    // Enable or disable buttons
			UpdateStatusDisplay();    // Update the form
			// The timer is enabled before the first open attempt, so later ticks retry if this
			// attempt fails.
			pollTimer.Enabled = true;   // Start/resume the timer
			CheckMonitoringState();    // Open the com port
		}

		private void CheckMonitoringState() // Open the com port when appropriate
		{
			if (isStopRequested)
			{
				return;
			}

			if (hasPortSelected && !comLink.IsRunning)
			{
				// Data flow is marked as stopped whenever the link is down and should be running,
				// so the status bar does not show stale green.
				deviceOnline = false; // No data has been received yet
				// Only the thread that moves the counter from 0 to 1 starts the open; any other
				// caller logs and returns until the counter returns to 0.
				if (Interlocked.CompareExchange(ref activeOperations, 1, 0) == 0) // Ensures only one thread will try to open the port at a time
				{
					// Open the com port
					Task.Run(ConnectPort);
					return;
				}

				DailyFileLog.WriteLog(StringTable.ReadString(20184), Mode.Off);
				return;
			}

			if (!hasPortSelected)
			{
				DailyFileLog.WriteLog(StringTable.ReadString(20332), Mode.Off);
			}

			if (!comLink.IsRunning)
			{
				return;
			}

			DailyFileLog.WriteLog(StringTable.ReadString(20480), Mode.Off);
		}

		private void OnPollTimerElapsed(object sender, System.Timers.ElapsedEventArgs e) // Fired periodically to perform timed communications
		{
			if (isStopRequested)
			{
				return;
			}

			RefreshIfDue();

			// Is it time to export again?
			if (DateTime.Now - lastExportTime > TimeSpan.FromSeconds(UpdatePeriodSeconds))
			{
				ExportKml();
				lastExportTime = DateTime.Now;
			}

			#region Update Communication Status

			// Is the status that data is flowing different than what we might've previously known about
			if (loggedDeviceOnline != deviceOnline)
			{
				loggedDeviceOnline = deviceOnline;
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(20626), deviceOnline), Mode.Off);
			}

			CheckMonitoringState();    // Open the com port as necessary

			// Did the running state of the com link change?
			if (wasLinkRunning != comLink.IsRunning)
			{
				wasLinkRunning = comLink.IsRunning;
				if (comLink.IsRunning)
				{

					// We've connected, so request the device list
					Task.Run(RequestDeviceList);
				}
			}

			// The status bar is left alone while the form is hidden.
			if (Visible)
			{
				UpdateStatusDisplay();    // Update the state of the form
			}
			#endregion
		}

		private void OnRowFilterClick(object sender, EventArgs e) // Fired when the row filter is changed (i.e. Show All vs Most Recent)
		{
			var menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
			{
				return;
			}

			var wasShowingAll = isShowingAllUnits;

			if (menuItem.Tag.ToString() == StringTable.ReadString(20699))
			{
				isShowingAllUnits = true;
				displayUnitsDropDown.Text = StringTable.ReadString(20714);
			}
			else if (menuItem.Tag.ToString() == StringTable.ReadString(20753))
			{
				isShowingAllUnits = false;
				displayUnitsDropDown.Text = StringTable.ReadString(20768);
			}

			if (!isShowingAllUnits)   // Show the most recent unit per each entry
			{
				unitTable.DefaultView.RowFilter = StringTable.ReadString(20819);
			}
			else // Show all units
			{
				unitTable.DefaultView.RowFilter = null;
			}

			RefreshHeaders();    // Update the grid

			// The row count and export are refreshed only when the filter actually changed.
			if (wasShowingAll != isShowingAllUnits)
			{
				UpdateRowCount();
				ExportKml();
			}
		}

		private void OnUnitsMenuClick(object sender, EventArgs e) // Fired when our **Display As Imperial Measurements** toolstrip item is changed
		{
			var menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
			{
				return;
			}

			if (menuItem.Tag.ToString() == StringTable.ReadString(21083))
			{
				configuration.DisplayAsImperialMeasurements = true;
				unitsButton.Text = StringTable.ReadString(21100);
			}
			else if (menuItem.Tag.ToString() == StringTable.ReadString(21147))
			{
				configuration.DisplayAsImperialMeasurements = false;
				unitsButton.Text = StringTable.ReadString(21160);
			}

			// The setting is saved before the grid is converted, so the new choice holds even if
			// conversion stops early.
			AliasEditorForm.SaveIdasConfiguration(configuration);
			ConvertRowUnits();    // Refresh data display
		}
		#endregion Events
	}
}
