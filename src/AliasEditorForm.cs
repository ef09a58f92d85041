/*
 * Backs a settings dialog: it fills controls from stored properties, builds the LTE and SAT alias
 * grids, lists COM ports, and checks and saves the entries when the dialog closes with OK.
 * TabModeChanged first removes tab pages according to radioType and then runs the setup steps in a
 * fixed order. RestoreControls calls RefreshSerialPorts, which fills the shared comPortMap;
 * LoadSatConfiguration later reads that map for the SAT port combo. The SAT alias grid is always
 * rebuilt from satConfig.SATAliasList, so every add, edit and delete changes that list first and
 * then redraws the grid.
 */
using RadioDiscoveryTool;

using RDT.View;
using RDT.View.ConfigTool;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;

using System.Management;
using System.Resources;
using System.Windows.Forms;

namespace AliasEditor
{
    public partial class AliasEditorForm : Form
    {
        // #####################################################################################
        // #  Common method part
        // #####################################################################################

        /// <summary>
        /// Close event process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValidateAndSaveOnClose(object sender, FormClosingEventArgs e)
        {
            // Returns before validation when the user closes the window directly (title-bar X,
            // Alt+F4), so the dialog then closes without checks and without saving. Validation and
            // saving below run for an OK close, which Mono also reports as UserClosing.
            if (e.CloseReason == CloseReason.UserClosing && this.DialogResult != DialogResult.OK)
                return;

            // On the OK path each check runs only while check_ok is still true, so at most one
            // alert appears and the first failure decides which one.
            if (this.DialogResult == DialogResult.OK)
            {
                bool check_ok = true;
                string message = "";

                // The trimmed text is both the value checked and the value saved, so leading or
                // trailing spaces in the box are never stored.
                string kmlFolder = kmlFolderBox.Text.Trim();

                string kmzFolder = kmzFolderBox.Text.Trim();

                //Folder Check 
                if (UseKmzPresetLocation == true)
                {
                    // While UseKmzPresetLocation is set, this checks the KMZ folder path. An empty,
                    // whitespace-only (after Trim) or non-existent folder blocks the save.
                    if (string.IsNullOrEmpty(kmzFolder) ||
                        !Directory.Exists(kmzFolder))
                    {
                        check_ok = false;

                        // Error1: Folder not set
                        ShowAlert(ResourceTextTable.GetCommonRDTMessage("MsgFolderNotFound"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // The KML folder is checked only after the KMZ check passes. For example, with
                // both flags set and both folders missing, the user sees one alert, not two.
                if (check_ok == true && UseKmlPresetLocation == true)
                {
                    if (string.IsNullOrEmpty(kmlFolder) ||
                        !Directory.Exists(kmlFolder))
                    {
                        check_ok = false;

                        // Error1: Folder not set
                        ShowAlert(ResourceTextTable.GetCommonRDTMessage("MsgFolderNotFound"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                //Input Form Check
                if (check_ok == true)
                {
                    // The validators run in the order host, IP, P25, IDAS. The else-if chain stops
                    // at the first one that returns false, shows its out message, and skips the
                    // rest.
                    if (ValidateHost(out message) == false)
                    {
                        check_ok = false;

                        ShowAlert(message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    else if (ValidateIpSettings(out message) == false)
                    {
                        check_ok = false;

                        ShowAlert(message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    else if (ValidateP25Settings(out message) == false)
                    {
                        check_ok = false;

                        ShowAlert(message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    else if (ValidateIdasSettings(out message) == false)
                    {
                        check_ok = false;

                        ShowAlert(message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }

                if (check_ok == true)
                {
                    // The KMZ box text goes to KmzFileLocation and the KML box text to
                    // KmlFileLocation. RestoreControls reads them back the same way, kmlFolderBox
                    // from KmlFileLocation and kmzFolderBox from KmzFileLocation, so both sides
                    // must change together.
                    KmzFileLocation = kmzFolder;
                    KmlFileLocation = kmlFolder;
                    // SaveSettings runs after both location properties are assigned, so it sees
                    // the new folder values.
                    SaveSettings();
                    return;
                }
                else
                {
                    // Cancelling the close keeps the dialog open with the user's input so it can
                    // be corrected; nothing is saved on this path.
                    e.Cancel = true;
                    return;
                }
            }
            // A close that is neither OK nor a direct user close reaches this point with no checks
            // and no save.
            return;
        }
        private void OnUseRadioIdInFileNameClicked(object sender, EventArgs e)
        {
            // Each click copies the check state into the property at once, before any OK
            // validation runs.
            UseRadioIdInFileName = useRadioIdInFileNameCheck.Checked;

        }
        private void OnUseLocalTimeClicked(object sender, EventArgs e)
        {
            UseLocalTime = useLocalTimeCheck.Checked;

        }
        private void OnAutoDetectRadioDirectoryClicked(object sender, EventArgs e)
        {
            AutoDetectRadioDirectory = autoDetectRadioDirectoryCheck.Checked;

        }

        private void TabModeChanged(object sender, EventArgs e)
        {
            // Primary drops tabs two and three, and Secondary drops tab one. Any other radioType
            // keeps all tabs.
            if (radioType == DistanceUnit.Primary)
            {
                mainTabs.TabPages.Remove(tabPageTwo);
                mainTabs.TabPages.Remove(tabPageThree);
            }
            else if (radioType == DistanceUnit.Secondary)
            {
                mainTabs.TabPages.Remove(tabPageOne);
            }

            // This order matters. RestoreControls fills comPortMap through RefreshSerialPorts, and
            // LoadSatConfiguration reads that map, so running the SAT step first would give it an
            // empty or earlier port list.
            RestoreControls();
            InitializeLteGrids();
            LoadSatConfiguration();
            PopulateControls();
            InitializeForm();
        }

        /// <summary>
        /// Folder Select
        /// </summary>
        /// <param name="currentPath"></param>
        /// <returns></returns>
        private string BrowseForFolder(string currentPath)
        {
            // Returns the trimmed folder the user picked, or currentPath unchanged when the dialog
            // is cancelled or comes back blank.
            string fname = string.Empty;

            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                string defaultFolder = currentPath;
                // When currentPath is null or whitespace, the dialog keeps its own default start
                // folder.
                if (!String.IsNullOrWhiteSpace(defaultFolder))
                {


                    dlg.SelectedPath = defaultFolder;
                }

                dlg.Description = Resources.InputFolderPathByText;

                if (dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrWhiteSpace(dlg.SelectedPath))
                {
                    fname = dlg.SelectedPath.Trim();
                }
                else
                {
                    // The alert shows only when the dialog's path is blank. For example,
                    // cancelling with no starting folder alerts, but cancelling after a preset
                    // currentPath does not, because SelectedPath still holds that path.
                    if (string.IsNullOrWhiteSpace(dlg.SelectedPath))
                    {
                        ShowAlert(ResourceTextTable.GetCommonRDTMessage("MsgFolderNotFound"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }

                    // The fallback is currentPath as passed in, without trimming.
                    fname = currentPath;
                }
            }


            return fname;
        }

        /// <summary>
        /// Screen Restoration
        /// </summary>
        private void RestoreControls()
        {
            // Copies the stored properties into the controls, the reverse of what the click
            // handlers do.
            useRadioIdInFileNameCheck.Checked = UseRadioIdInFileName;
            useLocalTimeCheck.Checked = UseLocalTime;
            autoDetectRadioDirectoryCheck.Checked = AutoDetectRadioDirectory;
            kmlPresetCheck.Checked = UseKmlPresetLocation;
            kmzPresetCheck.Checked = UseKmzPresetLocation;

            // DisplayRxVolumeAsPercentage drives the altMode radio pair and
            // DisplayAsImperialMeasurements drives the customMode pair; true checks the On button
            // and false checks the Off button.
            if (DisplayRxVolumeAsPercentage == true)
            {
                altModeOnRadio.Checked = true;
            }
            else
            {
                altModeOffRadio.Checked = true;
            }

            if (DisplayAsImperialMeasurements == true)
            {
                customModeOnRadio.Checked = true;
            }
            else
            {
                customModeOffRadio.Checked = true;
            }

            kmlFolderBox.Text = KmlFileLocation;
            kmzFolderBox.Text = KmzFileLocation;

            // Only a ModeSelection of 1 checks modeOneRadio. Every other value, including 0,
            // checks modeTwoRadio.
            if (ModeSelection == 1)
            {
                modeOneRadio.Checked = true;
            }
            else
            {
                modeTwoRadio.Checked = true;
            }
            //
            // LTECommunicationConfiguration print
            //
            foreach (int rate in BaudRates)
            {
                // Items are added as strings, so the selection below must also use
                // LteBaudRate.ToString() to match an item by text.
                int index = lteBaudCombo.Items.Add(rate.ToString());
            }
            lteBaudCombo.SelectedItem = LteBaudRate.ToString();

            //
            // LTECommunicationConfiguration print
            //
            try
            {
                // Fills comPortMap: each key is a port name, and each value is that device's
                // caption or an empty string.
                RefreshSerialPorts();

                if (comPortMap.Count > 0)
                {

                    // Each port is shown by its device caption when one was found, otherwise by
                    // its bare name. For example, COM4 with a caption shows the caption, and COM1
                    // without one shows "COM1".
                    foreach (KeyValuePair<string, string> kvp in comPortMap)
                    {
                        if (kvp.Value != String.Empty)
                        {
                            lteComPortCombo.Items.Add(kvp.Value);
                        }
                        else
                        {
                            lteComPortCombo.Items.Add(kvp.Key);
                        }

                    }
                    // SelectedComPort is looked up as a port-name key, but the item selected is
                    // the caption when there is one. A stored port that is not in the map falls
                    // back to the first item.
                    if (comPortMap.ContainsKey(SelectedComPort))
                    {
                        if (!String.IsNullOrEmpty(comPortMap[SelectedComPort]))
                        {
                            lteComPortCombo.SelectedItem = comPortMap[SelectedComPort];
                        }
                        else
                        {
                            lteComPortCombo.SelectedItem = SelectedComPort;
                        }

                    }
                    else
                    {
                        lteComPortCombo.SelectedIndex = 0;
                    }

                }
                else
                {
                    // With no ports, a single NoItem placeholder is added and selected, so the
                    // combo is not left empty.
                    int index = lteComPortCombo.Items.Add(Resources.NoItem);

                    //Port not exit default index select
                    lteComPortCombo.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception while listing ports, including one from the WMI query, goes to the
                // daily log and is not shown. The combo keeps whatever items were added before the
                // failure.
                string message = string.Format(Resources.ErrorTextFailedToGetCOMPort, ex.Message);
                DailyFileLog.WriteLog(message, Mode.Enabled);
            }
        }

        /// <summary>
        /// Get COM ports
        /// </summary>
        private void RefreshSerialPorts()
        {
            // Once isLoaded is set, the method returns without touching comPortMap, so the map
            // keeps its earlier contents.
            if (isLoaded)
            {
                return;
            }

            // Clearing first drops ports that are no longer present before the current names are
            // added back.
            comPortMap.Clear();

            string[] portNames = SerialPort.GetPortNames();   // get available COM port names
            foreach (string portName in portNames)  // register all port not to depend on all WM_DEVCHANGE
            {
                comPortMap[portName] = string.Empty;
            }

            // With no ports the WMI query is skipped and the map stays empty, which makes callers
            // show the NoItem placeholder.
            if (portNames.Length == 0)
            {
                return;
            }

            // Queries Win32_PnPEntity devices whose ConfigManagerErrorCode is 0, which limits the
            // search to devices Windows reports as working.
            using (ManagementObjectSearcher searcher =
            new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0"))
            {
                foreach (ManagementObject obj in searcher.Get())
                {
                    // Caption can be null, which is why the match below checks name before using
                    // it.
                    string name = (string)obj["Caption"];   //Example "Silicon Labs CP210x USB to UART Bridge(COM4)"

                    foreach (string portName in portNames)
                    {
                        // The port is matched with the brackets the caption puts round it, so
                        // "COM1" does not match a caption ending in "(COM10)". A later device with
                        // a matching caption overwrites an earlier one.
                        if (name != null && name.Contains("(" + portName + ")"))    // if port name in Name of Win32_PnPEntity
                        {
                            comPortMap[portName] = name;  // replace empty-string to Win32_PnPEntity.Name
                            // After a caption matches one port, the remaining port names are not
                            // tested against that device.
                            break;
                        }
                    }
                }
            }

        }

        // #####################################################################################
        // # Radio Discovery Tool Tab
        // #####################################################################################
        /// <summary>
        /// Alias&Status List Initialization(LTE)
        /// </summary>
        private void InitializeLteGrids()
        {
            // Both lists are replaced on each call, so records from an earlier call are discarded.
            statusMessages = new List<SimpleAliasRecord>();
            aliasRecords = new List<ExtendedAliasRecord>();

            // The LTE grids keep the control's default columns. The SAT table clears them and adds
            // IMEI and Alias columns named by resource strings; the refresh and cell handlers use
            // the same strings as column keys.
            lteAliasGrid = new ResultsGridControl();
            lteAliasGrid.SetTitle("LTEAliasList");
            lteAliasGrid.PrimaryButtonClicked += new EventHandler(HandleLteAliasAdd);
            lteAliasGrid.SecondaryButtonClicked += new EventHandler(HandleLteAliasDelete);
            lteAliasGrid.CellDoubleClicked += new DataGridViewCellMouseEventHandler(HandleLteAliasCellClick);

            satAliasTable = new ResultsGridControl();
            satAliasTable.SetTitle("LTEAliasList");
            satAliasTable.ResultTable.Columns.Clear();
            satAliasTable.ResultTable.Columns.Add(Resources.IMEI, typeof(string));
            DataColumn col = satAliasTable.ResultTable.Columns.Add(Resources.Alias, typeof(string));

            satAliasTable.PrimaryButtonClicked += new EventHandler(AddEmptyAliasRow);
            satAliasTable.SecondaryButtonClicked += new EventHandler(RemoveSelectedAliases);
            satAliasTable.CellDoubleClicked += new DataGridViewCellMouseEventHandler(AliasGridCellMouseClick);

            // Docking to Fill after adding makes each grid fill its group box.
            this.groupKappa.Controls.Add(satAliasTable);
            satAliasTable.Dock = DockStyle.Fill;

            lteStatusGrid = new ResultsGridControl();
            lteStatusGrid.SetTitle("LTEStatusListTitle");
            lteStatusGrid.PrimaryButtonClicked += new EventHandler(HandleLteStatusAdd);
            lteStatusGrid.SecondaryButtonClicked += new EventHandler(HandleLteStatusDelete);
            lteStatusGrid.CellDoubleClicked += new DataGridViewCellMouseEventHandler(HandleLteStatusCellClick);

            this.groupEta.Controls.Add(lteStatusGrid);
            lteStatusGrid.Dock = DockStyle.Fill;

            this.groupTheta.Controls.Add(lteAliasGrid);

            lteAliasGrid.Dock = DockStyle.Fill;

            // Only the first entry of LTEProcessConfigList is read. When the list is empty, no
            // rows are added and PopulateLteAliasGrid and RefreshLteStatusGrid are not called.
            if (lteConfig.LTEProcessConfigList.Count > 0)
            {
                RadioDiscoveryTool.LTEProcessConfigurationItems proc = lteConfig.LTEProcessConfigList.First();

                foreach (RadioDiscoveryTool.AliasInformation a in proc.AliasList)
                {
                    ExtendedAliasRecord itm = new ExtendedAliasRecord();
                    // Every alias row gets the process's TenantId.
                    itm.TenantId = proc.TenantId;
                    itm.UnitId = a.UnitId;
                    itm.Label = a.UnitAlias;
                    aliasRecords.Add(itm);
                }

                foreach (RadioDiscoveryTool.StatusMsgInformation s in proc.StatusMsgList)
                {
                    SimpleAliasRecord itm = new SimpleAliasRecord();
                    itm.Number = s.StatusMsgNumber;
                    itm.Text = s.StatusMsgAlias;
                    statusMessages.Add(itm);
                }

                // Draws the grids from the lists just built, not from lteConfig directly.
                PopulateLteAliasGrid();
                RefreshLteStatusGrid();
            }

            // The four LTE GPS boxes get fixed tab positions 5 to 8, in the order host, UDP port,
            // user name, password.
            hostBox.TabIndex = 5;
            hostBox.Text = lteConfig.LTEGPSIPAddress;

            lteGpsUdpPortTextBox.TabIndex = 6;
            lteGpsUdpPortTextBox.Text = lteConfig.LTEGPSUDPPort.ToString();

            lteGpsUserNameTextBox.TabIndex = 7;
            lteGpsUserNameTextBox.Text = lteConfig.LTEGPS_UserName;

            lteGpsPasswordTextBox.TabIndex = 8;
            lteGpsPasswordTextBox.Text = lteConfig.LTEGPS_Password;

            // The SAT alias grid is filled last, from satConfig rather than lteConfig.
            this.RefreshSatAliasGrid();

        }
        /// <summary>
        /// SAT Alias List Initialization　
        /// </summary>
        private void RefreshSatAliasGrid()
        {

            // Clear removes the rows but keeps the columns. The grid is then rebuilt entirely from
            // SATAliasList, so that list holds the real data.
            satAliasTable.ResultTable.Clear();
            foreach (RadioDiscoveryTool.SATAliasInfo alias in satConfig.SATAliasList)
            {
                //new row
                DataRow addRow = satAliasTable.ResultTable.NewRow();
                addRow[Resources.IMEI] = alias.IMEI;
                addRow[Resources.Alias] = alias.UnitAlias;
                satAliasTable.ResultTable.Rows.Add(addRow);
            }
            // The delete button is enabled only when there is at least one SAT alias.
            if (satConfig.SATAliasList.Count > 0)
            {
                satAliasTable.SetSecondaryButtonEnabled(true);

            }
            else
            {
                satAliasTable.SetSecondaryButtonEnabled(false);

            }

        }
        
        /// <summary>
        /// SAT Tab 
        /// </summary>
        private void LoadSatConfiguration()
        {



            // A connectionMode other than SERIAL or TCP leaves both radio buttons as they are.
            if (SatConfiguration.connectionMode == RadioDiscoveryTool.SATConfigurationItems.connectionModeType.SERIAL)
            {
                satSerialRadio.Checked = true;
                ipAddressRadio.Checked = false;
            }
            else if (SatConfiguration.connectionMode == RadioDiscoveryTool.SATConfigurationItems.connectionModeType.TCP)
            {
                satSerialRadio.Checked = false;
                ipAddressRadio.Checked = true;
            }

            // Set Network information
            ipAddressBox.Text = satConfig.SATIPAddress;
            ipPortBox.Text = satConfig.SATTCPPortNumber.ToString();

            // A stored baud rate that is not in BaudRates falls back to the first listed rate; an
            // empty BaudRates leaves nothing selected.
            foreach (int rate in BaudRates)
            {
                satBaudCombo.Items.Add(rate.ToString());
            }
            int SATBaudRate = SatConfiguration.SATBaudRate;
            if (BaudRates.Contains(SATBaudRate))
            {
                satBaudCombo.SelectedItem = SatConfiguration.SATBaudRate.ToString();
            }
            else if (BaudRates.Length > 0)
            {
                satBaudCombo.SelectedItem = BaudRates[0].ToString();
            }

            //
            // SAT Serial Port print
            //
            try
            {
                // Reads comPortMap as RestoreControls left it, because this method does not
                // refresh the ports itself.
                if (comPortMap.Count > 0)
                {
                    foreach (KeyValuePair<string, string> kvp in comPortMap)
                    {
                        if (kvp.Value != String.Empty)
                        {
                            // This combo holds the SAT COM port list. It uses
                            // the same caption-or-port-name rule as the LTE port combo.
                            satComPortCombo.Items.Add(kvp.Value);
                        }
                        else
                        {
                            satComPortCombo.Items.Add(kvp.Key);
                        }

                    }
                    // Uses the same lookup as the LTE combo: SATComPort is the port-name key, and
                    // the caption is selected when there is one.
                    if (comPortMap.ContainsKey(SatConfiguration.SATComPort))
                    {
                        if (!String.IsNullOrEmpty(comPortMap[SatConfiguration.SATComPort]))
                        {
                            satComPortCombo.SelectedItem = comPortMap[SatConfiguration.SATComPort];
                        }
                        else
                        {
                            satComPortCombo.SelectedItem = SatConfiguration.SATComPort;
                        }
                    }
                    else
                    {
                        satComPortCombo.SelectedIndex = 0;
                    }
                }
                else
                {
                    int index = satComPortCombo.Items.Add(Resources.NoItem);

                    //Port not exit default index select
                    satComPortCombo.SelectedIndex = 0;
                }

            }
            catch (Exception ex)
            {
                string message = string.Format(Resources.ErrorTextFailedToGetCOMPort, ex.Message);
                DailyFileLog.WriteLog(message, Mode.Enabled);
            }

        }

        private void AliasGridCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Double-clicking any row except the last opens the editor with that row's IMEI and
            // alias; the last row opens an empty editor. For example, with 3 rows, index 1 edits
            // that row and index 2 opens a blank editor.
            if (e.RowIndex >= 0)
            {
                if (e.RowIndex + 1 < this.satAliasTable.ResultsGrid.Rows.Count)
                {
                    DataGridViewCellCollection cells = this.satAliasTable.ResultsGrid.Rows[e.RowIndex].Cells;
                    EditSatAlias(cells[Resources.IMEI].Value.ToString(), cells[Resources.Alias].Value.ToString());
                }
            }
            // A header click (RowIndex -1) reaches the blank editor only when the grid has no
            // rows, since -1 + 1 equals 0.
            if (e.RowIndex + 1 == this.satAliasTable.ResultsGrid.Rows.Count)
            {
                EditSatAlias("", "");
            }

            RefreshSatAliasGrid();
        }

        private void RemoveSelectedAliases(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in this.satAliasTable.ResultsGrid.SelectedRows)
            {
                // Removes every list entry whose IMEI and alias both match a selected row, so
                // duplicate entries of that pair all go. The grid is then rebuilt from the list.
                int index = satConfig.SATAliasList.RemoveAll(x => x.IMEI == dr.Cells[Resources.IMEI].Value.ToString()
                && x.UnitAlias == dr.Cells[Resources.Alias].Value.ToString());
            }

            RefreshSatAliasGrid();
        }

        private void AddEmptyAliasRow(object sender, EventArgs e)
        {
            // Opens the editor with blank fields, then redraws the grid from the list so any alias
            // it added appears.
            EditSatAlias("", "");
            RefreshSatAliasGrid();
        }

        /// <summary>
        /// Update Display alias list(LTE)
        /// </summary>
        void PopulateLteAliasGrid()
        {
            // Add is always enabled, while delete is enabled only when aliasRecords has entries.
            // For example, 0 records leave delete off and 2 turn it on.
            lteAliasGrid.SetPrimaryButtonEnabled(true);

            lteAliasGrid.SetSecondaryButtonEnabled(false);

            if (aliasRecords.Count() > 0)
            {
                lteAliasGrid.SetSecondaryButtonEnabled(true);

            }

            //create alias list
            lteAliasGrid.ResultTable.Clear();

            foreach (var itm in aliasRecords)
            {
                ExtendedAliasRecord i = itm;

                // Each row holds UnitId and Label in column order; TenantId is kept on the record
                // but not shown.
                lteAliasGrid.ResultTable.Rows.Add(i.UnitId, i.Label);
            }
        }
    }
}
