/*
 * Copies what the user entered in the form's controls back into the LTE, satellite, P25 and IDAS
 * configuration objects, checks the IDAS serial settings, shows message boxes, switches the
 * satellite connection controls, and builds the P25 grids and selectors. SaveSettings reads text
 * boxes, combos and grid tables, clearing each target alias list and rebuilding it from the rows
 * that carry an ID or an alias. PopulateControls creates the two P25 grids, fills the baud-rate
 * and COM-port combos, selects the saved values, loads aliases, and then writes the displayed
 * selections into p25Config. Both methods depend on comPortMap, which pairs a port key with a
 * display name that may be empty.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AliasEditor;
using System.Collections.Generic;
using System.Linq;
using RadioDiscoveryTool;

namespace AliasEditor
{
	public partial class AliasEditorForm : Form
	{
		/// <summary>
		/// Checks the port first and the baud rate second, so when both fail, errorMessage holds
		/// the baud-rate text. The result is false if either check fails.
		/// </summary>
		private bool ValidateIdasSettings(out string errorMessage)
		{
			bool isValid = true;
			errorMessage = "";
			if (string.IsNullOrEmpty(this.idasConfig.IDASComPort))
			{
				isValid = false;
				errorMessage = StringTable.ReadString(6405);
			}
			if (this.idasConfig.IDASBaudRate <= 0)
			{
				isValid = false;
				errorMessage = StringTable.ReadString(6466);
			}
			return isValid;
		}
		private void SaveSettings()
		{
			this.lteConfig.LTEGPS_Password = this.lteGpsPasswordTextBox.Text.Trim();
			this.lteConfig.LTEGPS_UserName = this.lteGpsUserNameTextBox.Text.Trim();
			this.lteConfig.LTEGPSIPAddress = this.hostBox.Text.Trim();
			ushort port;
			// The port changes only when the text parses as a ushort (0–65535); text such as
			// "70000" or an empty box leaves the previous port in place.
			if (ushort.TryParse(this.lteGpsUdpPortTextBox.Text, out port))
			{
				this.lteConfig.LTEGPSUDPPort = port;
			}
			LTEProcessConfigurationItems processConfig;
			// The first process entry is removed here and added again at the end, so the list is
			// reordered: [A, B] becomes [B, A'], where A' is the updated A. With an empty list, a
			// new entry is created and becomes the only one.
			if (this.lteConfig.LTEProcessConfigList.Count() > 0)
			{
				processConfig = this.lteConfig.LTEProcessConfigList.First();
				this.lteConfig.LTEProcessConfigList.RemoveAt(0);
			}
			else
			{
				processConfig = new LTEProcessConfigurationItems();
			}
			// Both lists are cleared before they are rebuilt, so saving more than once does not
			// add duplicate entries.
			processConfig.AliasList.Clear();
			foreach (ExtendedAliasRecord record in this.aliasRecords)
			{
				// Rows whose UnitId is zero or negative are dropped.
				if (record.UnitId > 0)
				{
					AliasInformation aliasInfo = new AliasInformation();
					aliasInfo.UnitId = record.UnitId;
					aliasInfo.UnitAlias = record.Label;
					// TenantId is overwritten on every kept row, so the process entry ends up with
					// the TenantId of the last qualifying record.
					processConfig.TenantId = record.TenantId;
					processConfig.AliasList.Add(aliasInfo);
				}
			}
			processConfig.StatusMsgList.Clear();
			// Entries with empty text are left out, whatever their number.
			foreach (SimpleAliasRecord entry in this.statusMessages)
			{
				if (!string.IsNullOrEmpty(entry.Text))
				{
					StatusMsgInformation statusInfo = new StatusMsgInformation();
					statusInfo.StatusMsgNumber = entry.Number;
					statusInfo.StatusMsgAlias = entry.Text;
					processConfig.StatusMsgList.Add(statusInfo);
				}
			}
			this.lteConfig.LTEProcessConfigList.Add(processConfig);
			this.satConfig.SATIPAddress = this.ipAddressBox.Text.Trim();
			if (ushort.TryParse(this.ipPortBox.Text, out port))
			{
				this.satConfig.SATTCPPortNumber = port;
			}
			this.satConfig.SATAliasList.Clear();
			// A row is skipped only when both its IMEI and alias cells are empty, so a row with
			// just one of them filled is still saved.
			foreach (DataRow row in this.satAliasTable.ResultTable.Select())
			{
				if (string.IsNullOrEmpty(row[StringTable.ReadString(4282)].ToString()))
				{
					if (string.IsNullOrEmpty(row[StringTable.ReadString(4291)].ToString()))
					{
						continue;
					}
				}
				this.satConfig.SATAliasList.Add(new SATAliasInfo
				{
					IMEI = row[StringTable.ReadString(4282)].ToString(),
					UnitAlias = row[StringTable.ReadString(4291)].ToString()
				});
			}
			// The combo shows a port's display name, or its key when the name is empty, so a match
			// on either one is turned back into the map key. If nothing matches, P25ComPort keeps
			// its previous value.
			if (!string.IsNullOrEmpty(this.p25ComPortCombo.SelectedItem?.ToString()))
			{
				string selectedPort = this.p25ComPortCombo.SelectedItem.ToString();
				foreach (KeyValuePair<string, string> kvp in this.comPortMap)
				{
					if (kvp.Value == selectedPort || kvp.Key == selectedPort)
					{
						this.p25Config.P25ComPort = kvp.Key;
						break;
					}
				}
			}
			if (this.p25BaudCombo.SelectedItem != null)
			{
				// The items are strings built from the ints in BaudRates, so they parse back into
				// the same numbers.
				this.p25Config.P25BaudRate = int.Parse(this.p25BaudCombo.SelectedItem.ToString());
			}
			// Both P25 lists are cleared before the grids are read, and each is then rebuilt from
			// its own table.
			this.p25Config.P25UnitAliasList.Clear();
			this.p25Config.P25TalkGroupAliasList.Clear();
			foreach (DataRow dataRow in this.p25Grid.ResultTable.Select())
			{
				if (string.IsNullOrEmpty(dataRow[StringTable.ReadString(6529)].ToString()))
				{
					if (string.IsNullOrEmpty(dataRow[StringTable.ReadString(6544)].ToString()))
					{
						continue;
					}
				}
				this.p25Config.P25UnitAliasList.Add(new P25AliasInfo
				{
					ID = dataRow[StringTable.ReadString(6529)].ToString(),
					Alias = dataRow[StringTable.ReadString(6544)].ToString()
				});
			}
			// Talk-group rows use the same rule as unit rows: a row is dropped only when both its
			// ID and alias cells are empty.
			foreach (DataRow dataRow2 in this.p25TalkGroupTable.ResultTable.Select())
			{
				if (string.IsNullOrEmpty(dataRow2[StringTable.ReadString(6555)].ToString()))
				{
					if (string.IsNullOrEmpty(dataRow2[StringTable.ReadString(4291)].ToString()))
					{
						continue;
					}
				}
				this.p25Config.P25TalkGroupAliasList.Add(new P25AliasInfo
				{
					ID = dataRow2[StringTable.ReadString(6555)].ToString(),
					Alias = dataRow2[StringTable.ReadString(4291)].ToString()
				});
			}
			// This maps the IDAS port from display name back to key, in the same way as the P25
			// port above.
			if (!string.IsNullOrEmpty(this.comPortBox.SelectedItem?.ToString()))
			{
				string selectedPort = this.comPortBox.SelectedItem.ToString();
				foreach (KeyValuePair<string, string> kvp in this.comPortMap)
				{
					if (kvp.Value == selectedPort || kvp.Key == selectedPort)
					{
						this.idasConfig.IDASComPort = kvp.Key;
						break;
					}
				}
			}
			if (this.baudRateBox.SelectedItem != null)
			{
				this.idasConfig.IDASBaudRate = int.Parse(this.baudRateBox.SelectedItem.ToString());
			}
			this.idasConfig.IDASUnitAliasList.Clear();
			this.idasConfig.IDASTalkGroupAliasList.Clear();
			// IDAS unit and talk-group tables use the same column names and the same skip rule as
			// the P25 tables.
			foreach (DataRow dataRow3 in this.idasUnitAliasTable.ResultTable.Select())
			{
				if (string.IsNullOrEmpty(dataRow3[StringTable.ReadString(6529)].ToString()))
				{
					if (string.IsNullOrEmpty(dataRow3[StringTable.ReadString(6544)].ToString()))
					{
						continue;
					}
				}
				this.idasConfig.IDASUnitAliasList.Add(new IDASAliasInfo
				{
					ID = dataRow3[StringTable.ReadString(6529)].ToString(),
					Alias = dataRow3[StringTable.ReadString(6544)].ToString()
				});
			}
			foreach (DataRow dataRow4 in this.idasTalkGroupTable.ResultTable.Select())
			{
				if (string.IsNullOrEmpty(dataRow4[StringTable.ReadString(6555)].ToString()))
				{
					if (string.IsNullOrEmpty(dataRow4[StringTable.ReadString(4291)].ToString()))
					{
						continue;
					}
				}
				this.idasConfig.IDASTalkGroupAliasList.Add(new IDASAliasInfo
				{
					ID = dataRow4[StringTable.ReadString(6555)].ToString(),
					Alias = dataRow4[StringTable.ReadString(4291)].ToString()
				});
			}
		}
		/// <summary>
		/// Returns the user's button choice. ShowAlert below shows the same box but discards the
		/// result.
		/// </summary>
		private DialogResult ShowMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(this, message, Application.ProductName, buttons, icon);
		}
		private void ShowAlert(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			DialogResult result = MessageBox.Show(this, message, Application.ProductName, buttons, icon);
		}
		/// <summary>
		/// With neither radio button checked, the controls and connectionMode stay as they are.
		/// </summary>
		private void OnConnectionModeChanged(object sender, EventArgs e)
		{
			if (this.ipAddressRadio.Checked)
			{
				this.ipPortBox.Enabled = true;
				this.ipAddressBox.Enabled = true;
				this.satBaudCombo.Enabled = false;
				this.satComPortCombo.Enabled = false;
				this.SatConfiguration.connectionMode = SATConfigurationItems.connectionModeType.TCP;
				return;
			}
			if (this.satSerialRadio.Checked)
			{
				this.ipPortBox.Enabled = false;
				this.ipAddressBox.Enabled = false;
				this.satBaudCombo.Enabled = true;
				this.satComPortCombo.Enabled = true;
				this.SatConfiguration.connectionMode = SATConfigurationItems.connectionModeType.SERIAL;
			}
		}
		private void PopulateControls()
		{
			// The ID column is typed int and the alias column string. SaveSettings reads both
			// through ToString, so the saved IDs are decimal text.
			this.p25Grid = new ResultsGridControl();
			this.p25Grid.SetTitle(StringTable.ReadString(6566));
			this.p25Grid.ResultTable.Columns.Clear();
			DataColumn column = this.p25Grid.ResultTable.Columns.Add(StringTable.ReadString(6529), typeof(int));
			DataColumn dataColumn = this.p25Grid.ResultTable.Columns.Add(StringTable.ReadString(6544), typeof(string));
			this.p25Grid.PrimaryButtonClicked += this.OnP25AddClick;
			this.p25Grid.SecondaryButtonClicked += this.OnP25RemoveClick;
			this.p25Grid.CellDoubleClicked += this.OnP25GridCellMouseClick;
			this.groupXi.Controls.Add(this.p25Grid);
			this.p25Grid.Dock = DockStyle.Fill;
			this.p25TalkGroupTable = new ResultsGridControl();
			this.p25TalkGroupTable.SetTitle(StringTable.ReadString(6597));
			this.p25TalkGroupTable.ResultTable.Columns.Clear();
			DataColumn column2 = this.p25TalkGroupTable.ResultTable.Columns.Add(StringTable.ReadString(6555), typeof(int));
			this.p25TalkGroupTable.ResultTable.Columns.Add(StringTable.ReadString(4291), typeof(string));
			this.p25TalkGroupTable.PrimaryButtonClicked += this.OnP25TalkGroupAddClick;
			this.p25TalkGroupTable.SecondaryButtonClicked += this.OnP25TalkGroupRemoveClick;
			this.p25TalkGroupTable.CellDoubleClicked += this.OnP25TalkGroupGridCellMouseClick;
			this.groupNu.Controls.Add(this.p25TalkGroupTable);
			this.p25TalkGroupTable.Dock = DockStyle.Fill;
			// Items are added as strings, so the selection below has to be matched with
			// P25BaudRate.ToString().
			foreach (int num in this.BaudRates)
			{
				int value = this.p25BaudCombo.Items.Add(num.ToString());
			}
			// The saved rate is used only if it is positive and is one of BaudRates. For example,
			// a saved rate of 0, or one not in the list, selects the first item.
			if (this.P25Configuration != null && this.P25Configuration.P25BaudRate > 0 && this.BaudRates.Contains(this.P25Configuration.P25BaudRate))
			{
				this.p25BaudCombo.SelectedItem = this.P25Configuration.P25BaudRate.ToString();
			}
			else
			{
				this.p25BaudCombo.SelectedIndex = 0;
			}
			try
			{
				// With no known ports, a single placeholder item is shown. It matches no map
				// entry, so the write-back at the end of this method leaves P25ComPort unchanged.
				if (this.comPortMap.Count == 0)
				{
					int value = this.p25ComPortCombo.Items.Add(StringTable.ReadString(3911));
					this.p25ComPortCombo.SelectedIndex = 0;
				}
				else
				{
					// Because the combo is sorted, index 0 is the first item alphabetically, not
					// the first entry in comPortMap.
					this.p25ComPortCombo.Sorted = true;
					foreach (KeyValuePair<string, string> keyValuePair in this.comPortMap)
					{
						if (keyValuePair.Value != string.Empty)
						{
							int value = this.p25ComPortCombo.Items.Add(keyValuePair.Value);
						}
						else
						{
							int value = this.p25ComPortCombo.Items.Add(keyValuePair.Key);
						}
					}
					// The saved port is shown by its display name when it has one, otherwise by
					// its key, matching how the items were added above.
					if (this.P25Configuration != null && this.comPortMap.ContainsKey(this.P25Configuration.P25ComPort))
					{
						if (!string.IsNullOrEmpty(this.comPortMap[this.P25Configuration.P25ComPort]))
						{
							this.p25ComPortCombo.SelectedItem = this.comPortMap[this.P25Configuration.P25ComPort];
						}
						else
						{
							this.p25ComPortCombo.SelectedItem = this.P25Configuration.P25ComPort;
						}
					}
					else
					{
						this.p25ComPortCombo.SelectedIndex = 0;
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception while filling the port combo is logged, and the method goes on
				// with whatever items were already added.
				DailyFileLog.WriteLog(string.Format(StringTable.ReadString(6638), ex.Message), Mode.Enabled);
			}
			// Aliases are loaded only after both grids and their columns exist.
			this.LoadUnitAliases();
			this.LoadTalkGroupAliases();
			// The port and baud rate shown on screen, including defaults picked above, are copied
			// into p25Config straight away, so they are stored even if the user never changes
			// them.
			if (!string.IsNullOrEmpty(this.p25ComPortCombo.SelectedItem?.ToString()))
			{
				string selectedPort = this.p25ComPortCombo.SelectedItem.ToString();
				foreach (KeyValuePair<string, string> kvp in this.comPortMap)
				{
					if (kvp.Value == selectedPort || kvp.Key == selectedPort)
					{
						this.p25Config.P25ComPort = kvp.Key;
						break;
					}
				}
			}
			if (this.p25BaudCombo.SelectedItem != null)
			{
				this.p25Config.P25BaudRate = int.Parse(this.p25BaudCombo.SelectedItem.ToString());
			}
		}
	}
}
