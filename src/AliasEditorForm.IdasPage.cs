/*
 * Sets up the IDAS page of the alias editor and handles editing of its unit and talk-group alias
 * lists, plus the matching handlers for the P25 unit grid. InitializeForm builds two results
 * grids, fills the baud-rate and COM-port pickers from the current IDAS settings, then writes the
 * chosen port key and baud rate back into idasConfig. Each grid's add, remove and double-click
 * handlers edit the list in idasConfig through a save method that shows the alias dialog. After
 * every change the grid is rebuilt from that list, so the list is the single source the grids
 * display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RadioDiscoveryTool;
using System.Data;
using System.Linq;

namespace AliasEditor
{
	public partial class AliasEditorForm : Form
	{

        #region Initialization

        private void InitializeForm()
        {
            // The unit grid has an int ID column and a string alias column; those same column
            // names are used later to read cells, so renaming one here also requires changing the
            // handlers and the refresh method.
            idasUnitAliasTable = new ResultsGridControl();
            idasUnitAliasTable.SetTitle(StringTable.ReadString(6566));
            idasUnitAliasTable.ResultTable.Columns.Clear();
            idasUnitAliasTable.ResultTable.Columns.Add(StringTable.ReadString(6529), typeof(int));
            idasUnitAliasTable.ResultTable.Columns.Add(StringTable.ReadString(6544), typeof(string));
            idasUnitAliasTable.PrimaryButtonClicked += OnUnitAddClick;
            idasUnitAliasTable.SecondaryButtonClicked += OnUnitRemoveClick;
            idasUnitAliasTable.CellDoubleClicked += OnUnitGridCellMouseClick;
            groupRho.Controls.Add(idasUnitAliasTable);
            idasUnitAliasTable.Dock = DockStyle.Fill;

            // The talk-group grid is built the same way, with its own column names, and is docked
            // into its own group box.
            idasTalkGroupTable = new ResultsGridControl();
            idasTalkGroupTable.SetTitle(StringTable.ReadString(6597));
            idasTalkGroupTable.ResultTable.Columns.Clear();
            idasTalkGroupTable.ResultTable.Columns.Add(StringTable.ReadString(6555), typeof(int));
            idasTalkGroupTable.ResultTable.Columns.Add(StringTable.ReadString(4291), typeof(string));
            idasTalkGroupTable.PrimaryButtonClicked += OnTalkGroupAddClick;
            idasTalkGroupTable.SecondaryButtonClicked += OnTalkGroupRemoveClick;
            idasTalkGroupTable.CellDoubleClicked += OnTalkGroupGridCellMouseClick;
            groupPi.Controls.Add(idasTalkGroupTable);
            idasTalkGroupTable.Dock = DockStyle.Fill;

            foreach (int baudRate in BaudRates)
            {
                baudRateBox.Items.Add(baudRate.ToString());
            }

            // The saved baud rate is selected only if it is positive and listed in BaudRates;
            // otherwise the first listed rate becomes the default.
            if (IdasConfig != null && IdasConfig.IDASBaudRate > 0 && BaudRates.Contains(IdasConfig.IDASBaudRate))
            {
                baudRateBox.SelectedItem = IdasConfig.IDASBaudRate.ToString();
            }
            else
            {
                baudRateBox.SelectedIndex = 0;
            }

            try
            {
                if (comPortMap.Count != 0)
                {
                    // Sorting is turned on before items are added, so the list shows ports in
                    // alphabetical order rather than map order.
                    comPortBox.Sorted = true;
                    foreach (KeyValuePair<string, string> port in comPortMap)
                    {
                        // Each map entry goes from port key to display text; the display text is
                        // shown when it exists, otherwise the raw key.
                        if (port.Value != string.Empty)
                            comPortBox.Items.Add(port.Value);
                        else
                            comPortBox.Items.Add(port.Key);
                    }

                    // The saved port is selected by the same text it was added under, so
                    // SelectedItem matches the string placed in the list above.
                    if (IdasConfig != null && comPortMap.ContainsKey(IdasConfig.IDASComPort))
                    {
                        if (!string.IsNullOrEmpty(comPortMap[IdasConfig.IDASComPort]))
                            comPortBox.SelectedItem = comPortMap[IdasConfig.IDASComPort];
                        else
                            comPortBox.SelectedItem = IdasConfig.IDASComPort;
                    }
                    else
                    {
                        comPortBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    // With no ports found, a single placeholder entry is shown and selected; the
                    // write-back step below then finds no map entry for it and leaves IDASComPort
                    // unchanged.
                    comPortBox.Items.Add(StringTable.ReadString(3911));
                    comPortBox.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Any failure while filling the port list is only logged, so the form still opens
                // with whatever the list holds.
                DailyFileLog.WriteLog(string.Format(StringTable.ReadString(6751), ex.Message), Mode.Error);
            }

            RefreshUnitGrid();
            RefreshTalkGroupGrid();

            // Converts the selected display text back to its map key, so the config always stores
            // the port key rather than the friendly name shown to the user.
            if (!string.IsNullOrEmpty(comPortBox.SelectedItem?.ToString()))
            {
                string selectedPort = comPortBox.SelectedItem.ToString();
                foreach (KeyValuePair<string, string> port in comPortMap)
                {
                    if (port.Value == selectedPort || port.Key == selectedPort)
                    {
                        idasConfig.IDASComPort = port.Key;
                        break;
                    }
                }
            }

            // Stores the selected baud rate back into the config; the combo items were made from
            // ints, so parsing them back succeeds.
            if (baudRateBox.SelectedItem != null)
            {
                idasConfig.IDASBaudRate = int.Parse(baudRateBox.SelectedItem.ToString());
            }
        }

        #endregion


        #region Custom - Event Handlers

        /// <summary>
        /// A number of zero tells the save method to create a new entry; after the rebuild, the
        /// last row is selected, which is where an appended alias appears.
        /// </summary>
        private void OnUnitAddClick(object sender, EventArgs e)
        {
            SaveUnitAlias2(0, "");
            RefreshUnitGrid();
            idasUnitAliasTable.SelectLastRow();
        }

        private void OnUnitRemoveClick(object sender, EventArgs e)
        {
            // Each selected row gets its own matcher bound to that row, and RemoveAll drops every
            // list entry it matches; rows with an empty ID cell are skipped.
            foreach (DataGridViewRow row in idasUnitAliasTable.ResultsGrid.SelectedRows)
            {
                GridRowMatchFirst match = new GridRowMatchFirst();
                match.Row = row;
                if (match.Row.Cells[StringTable.ReadString(6529)].Value != null)
                {
                    idasConfig.IDASUnitAliasList.RemoveAll(match.MatchesFirstRowId);
                }
            }
            RefreshUnitGrid();
        }

        private void OnUnitGridCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Any row except the last opens the edit dialog with that row's ID and alias. Clicking
            // the last row counts as an add request. With an empty grid, a header double-click
            // (row -1) also reaches the add branch, because -1 + 1 equals a row count of 0.
            if (e.RowIndex >= 0 && e.RowIndex + 1 < idasUnitAliasTable.ResultsGrid.Rows.Count)
            {
                DataGridViewCellCollection cells = idasUnitAliasTable.ResultsGrid.Rows[e.RowIndex].Cells;
                if (cells[StringTable.ReadString(6529)].Value != null && cells[StringTable.ReadString(6544)].Value != null)
                {
                    // Both cells must be filled before the ID is cast to int; a null cell leaves
                    // the entry unedited, though the grid is still rebuilt.
                    SaveUnitAlias2((int)cells[StringTable.ReadString(6529)].Value, cells[StringTable.ReadString(6544)].Value.ToString());
                }
            }
            else if (e.RowIndex + 1 == idasUnitAliasTable.ResultsGrid.Rows.Count)
            {
                SaveUnitAlias2(0, "");
            }
            RefreshUnitGrid();
        }

        /// <summary>
        /// Same add flow as the unit grid, applied to the talk-group list.
        /// </summary>
        private void OnTalkGroupAddClick(object sender, EventArgs e)
        {
            SaveTalkGroupAlias2(0, "");
            RefreshTalkGroupGrid();
            idasTalkGroupTable.SelectLastRow();
        }

        private void OnTalkGroupRemoveClick(object sender, EventArgs e)
        {
            // Removal works as for units, but uses the talk-group matcher and the talk-group ID
            // column.
            foreach (DataGridViewRow row in idasTalkGroupTable.ResultsGrid.SelectedRows)
            {
                GridRowMatchSecond match = new GridRowMatchSecond();
                match.Row = row;
                if (match.Row.Cells[StringTable.ReadString(6555)].Value != null)
                {
                    idasConfig.IDASTalkGroupAliasList.RemoveAll(match.MatchesSecondRowId);
                }
            }
            RefreshTalkGroupGrid();
        }

        private void OnTalkGroupGridCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Uses the same row-range rule as the unit grid: existing rows are edited and the last
            // row counts as an add.
            if (e.RowIndex >= 0 && e.RowIndex + 1 < idasTalkGroupTable.ResultsGrid.Rows.Count)
            {
                DataGridViewCellCollection cells = idasTalkGroupTable.ResultsGrid.Rows[e.RowIndex].Cells;
                if (cells[StringTable.ReadString(6555)].Value != null && cells[StringTable.ReadString(4291)].Value != null)
                {
                    SaveTalkGroupAlias2((int)cells[StringTable.ReadString(6555)].Value, cells[StringTable.ReadString(4291)].Value.ToString());
                }
            }
            else if (e.RowIndex + 1 == idasTalkGroupTable.ResultsGrid.Rows.Count)
            {
                SaveTalkGroupAlias2(0, "");
            }
            RefreshTalkGroupGrid();
        }

        /// <summary>
        /// The P25 grid follows the same add, remove and edit pattern, but uses SaveUnitAlias and
        /// LoadUnitAliases instead of the IDAS methods.
        /// </summary>
        private void OnP25AddClick(object sender, EventArgs e)
        {
            SaveUnitAlias(0, "");
            LoadUnitAliases();
            p25Grid.SelectLastRow();
        }

        private void OnP25RemoveClick(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in p25Grid.ResultsGrid.SelectedRows)
            {
                P25GridRowFilter match = new P25GridRowFilter();
                match.Row = row;
                if (match.Row.Cells[StringTable.ReadString(6529)].Value != null)
                {
                    p25Config.P25UnitAliasList.RemoveAll(match.MatchesP25Row);
                }
            }
            LoadUnitAliases();
        }

        private void OnP25GridCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Uses the same last-row rule as the IDAS grids, and reads the same column names as
            // the unit grid.
            if (e.RowIndex >= 0 && e.RowIndex + 1 < p25Grid.ResultsGrid.Rows.Count)
            {
                DataGridViewCellCollection cells = p25Grid.ResultsGrid.Rows[e.RowIndex].Cells;
                if (cells[StringTable.ReadString(6529)].Value != null && cells[StringTable.ReadString(6544)].Value != null)
                {
                    SaveUnitAlias((int)cells[StringTable.ReadString(6529)].Value, cells[StringTable.ReadString(6544)].Value.ToString());
                }
            }
            else if (e.RowIndex + 1 == p25Grid.ResultsGrid.Rows.Count)
            {
                SaveUnitAlias(0, "");
            }
            LoadUnitAliases();
        }

        #endregion


        #region Grid Helpers

        private void RefreshUnitGrid()
        {
            // Clears the table and refills it from the list, so every edit shows up only after
            // this method runs. Each stored ID is a string that must parse as an int for the ID
            // column.
            idasUnitAliasTable.ResultTable.Clear();
            foreach (IDASAliasInfo aliasInfo in idasConfig.IDASUnitAliasList)
            {
                DataRow row = idasUnitAliasTable.ResultTable.NewRow();
                row[StringTable.ReadString(6529)] = int.Parse(aliasInfo.ID);
                row[StringTable.ReadString(6544)] = aliasInfo.Alias;
                idasUnitAliasTable.ResultTable.Rows.Add(row);
            }
            // The remove button is enabled only while the list has at least one alias.
            idasUnitAliasTable.SetSecondaryButtonEnabled(idasConfig.IDASUnitAliasList.Count > 0);
        }

        private void RefreshTalkGroupGrid()
        {
            idasTalkGroupTable.ResultTable.Clear();
            foreach (IDASAliasInfo aliasInfo in idasConfig.IDASTalkGroupAliasList)
            {
                DataRow row = idasTalkGroupTable.ResultTable.NewRow();
                row[StringTable.ReadString(6555)] = int.Parse(aliasInfo.ID);
                row[StringTable.ReadString(4291)] = aliasInfo.Alias;
                idasTalkGroupTable.ResultTable.Rows.Add(row);
            }
            idasTalkGroupTable.SetSecondaryButtonEnabled(idasConfig.IDASTalkGroupAliasList.Count > 0);
        }

        /// <summary>
        /// Opens the alias dialog and applies the result to the unit list. A number of 0 means a
        /// new entry; anything else edits the entry matching that number. Returns true on every
        /// path, including cancel and the duplicate alert.
        /// </summary>
        private bool SaveUnitAlias2(int number, string alias)
        {
            NumericIdFilter numberFilter = new NumericIdFilter();
            numberFilter.Number = number;
            bool isNew = numberFilter.Number == 0;
            uint newId;
            string newAlias;
            // The dialog is passed the current number and alias and returns the new ID and alias;
            // nothing changes unless it returns true.
            if (ShowAliasDialog(StringTable.ReadString(6866), StringTable.ReadString(6866), 16777213, 14, numberFilter.Number, alias, out newId, out newAlias))
            {
                TextIdFilter textFilter = new TextIdFilter();
                textFilter.Text = newId.ToString();
                string aliasText = newAlias;
                if (isNew)
                {
                    // For a new ID that is already in the list, the user is asked whether to
                    // overwrite the first match's alias; answering no discards the input.
                    List<IDASAliasInfo> existing = idasConfig.IDASUnitAliasList.FindAll(textFilter.MatchesText);
                    if (existing.Count != 0)
                    {
                        if (ShowMessage(StringTable.ReadString(4814), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            existing[0].Alias = aliasText;
                        }
                    }
                    else
                    {
                        IDASAliasInfo aliasInfo = new IDASAliasInfo() { ID = textFilter.Text, Alias = aliasText };
                        idasConfig.IDASUnitAliasList.Add(aliasInfo);
                    }
                }
                else
                {
                    // Edits only the first entry that matches the original number; if none match,
                    // the dialog result is dropped.
                    List<IDASAliasInfo> current = idasConfig.IDASUnitAliasList.FindAll(numberFilter.MatchesNumber);
                    if (current.Count > 0)
                    {
                        // The duplicate check runs only when the ID has changed. For example,
                        // editing 100 to 200 while 200 exists shows the alert and returns with
                        // nothing changed. Keeping 100 skips the check and only updates the alias.
                        if (textFilter.Text != numberFilter.Number.ToString()
                            && idasConfig.IDASUnitAliasList.FindAll(textFilter.MatchesTextAlt).Count > 0)
                        {
                            ShowAlert(StringTable.ReadString(6913) + textFilter.Text + StringTable.ReadString(6954), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return true;
                        }
                        current[0].ID = textFilter.Text;
                        current[0].Alias = aliasText;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Works exactly like the unit save method, but on the talk-group list, with its own
        /// filters and a dialog upper limit of 65535 instead of 16777213.
        /// </summary>
        private bool SaveTalkGroupAlias2(int number, string alias)
        {
            NumericIdFilterAlt numberFilter = new NumericIdFilterAlt();
            numberFilter.Number = number;
            bool isNew = numberFilter.Number == 0;
            uint newId;
            string newAlias;
            if (ShowAliasDialog(StringTable.ReadString(7009), StringTable.ReadString(7009), 65535, 14, numberFilter.Number, alias, out newId, out newAlias))
            {
                TalkGroupAliasKeyMatcher textFilter = new TalkGroupAliasKeyMatcher();
                textFilter.Text = newId.ToString();
                string aliasText = newAlias;
                if (isNew)
                {
                    // A new talk-group ID that already exists can only overwrite the existing
                    // alias, and only after the user confirms.
                    List<IDASAliasInfo> existing = idasConfig.IDASTalkGroupAliasList.FindAll(textFilter.MatchesTextSecond);
                    if (existing.Count != 0)
                    {
                        if (ShowMessage(StringTable.ReadString(4814), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            existing[0].Alias = aliasText;
                        }
                    }
                    else
                    {
                        IDASAliasInfo aliasInfo = new IDASAliasInfo() { ID = textFilter.Text, Alias = aliasText };
                        idasConfig.IDASTalkGroupAliasList.Add(aliasInfo);
                    }
                }
                else
                {
                    List<IDASAliasInfo> current = idasConfig.IDASTalkGroupAliasList.FindAll(numberFilter.MatchesNumberAlt);
                    if (current.Count > 0)
                    {
                        // Renaming to an ID held by another talk group is refused with an alert;
                        // an unchanged ID goes straight to the update.
                        if (textFilter.Text != numberFilter.Number.ToString()
                            && idasConfig.IDASTalkGroupAliasList.FindAll(textFilter.MatchesTextThird).Count > 0)
                        {
                            ShowAlert(StringTable.ReadString(6913) + textFilter.Text + StringTable.ReadString(6954), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return true;
                        }
                        // Updates the ID and alias of the first matching entry in place, so its
                        // position in the list and grid stays the same.
                        current[0].ID = textFilter.Text;
                        current[0].Alias = aliasText;
                    }
                }
            }
            return true;
        }

        #endregion

    }
}
