/*
 * Shows units in a left grid, each with a visibility checkbox, and the signals logged for those
 * units in a right grid, each backed by its own DataTable. A unit must be added with AddDevice
 * before AddLogEntry accepts signals for it. Each new signal copies its unit's checkbox into a
 * hidden bool column. Toggling a unit, by clicking its cell or by the header menu's all/none
 * items, rewrites that column for every signal of the unit. ApplyAliases rewrites the alias column
 * of both tables by matching the IMEI column, and a user close only hides the form, so the data
 * lasts until ClearAll.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace AliasEditor
{
    public class BatteryLogForm : Form
    {
        private DataTable signalsTable;
        private DataTable unitsTable;

        /// <summary>
        /// Parameterless callback type that RefreshGrids and UpdateStatus use to re-run themselves
        /// on the UI thread through Invoke.
        /// </summary>
        private delegate void RefreshAction();

        public BatteryLogForm()
        {
            InitializeComponent();

            // Makes the designed size the lower bound, so the window can grow but not shrink below
            // the layout. This must follow InitializeComponent, which sets Size.
            MinimumSize = Size;

            this.FormClosing += new FormClosingEventHandler(HandleFormClosing);

            // create data source for the left table.
            unitsTable = new DataTable();

            // Column order matters: adding the bool column first puts its checkbox at grid column
            // 0, which HandleGridMouseClick checks before offering the all/none menu.
            DataColumn del1 = new DataColumn
            {
                ColumnName = StringTable.ReadString(37156),       // visible column
                DataType = typeof(bool),
                DefaultValue = true
            };
            unitsTable.Columns.Add(del1);
            // Unique makes a second Rows.Add with the same IMEI throw ConstraintException, which
            // AddDevice catches to update the row already there.
            DataColumn del4 = new DataColumn
            {
                ColumnName = StringTable.ReadString(4282),       // IMEI
                DataType = typeof(string),
                Unique = true,
            };
            unitsTable.Columns.Add(del4);
            DataColumn del5 = new DataColumn
            {
                ColumnName = StringTable.ReadString(19585),       // Unit Alias
                DataType = typeof(string)
            };
            unitsTable.Columns.Add(del5);

            // Setup the left DataGrid columns.
            this.unitsGrid.DataSource = unitsTable;

            this.unitsGrid.AllowUserToAddRows = false;
            // With the grid read-only a checkbox cell does not toggle by itself, so
            // HandleUnitsGridCellClick flips the value in code.
            this.unitsGrid.ReadOnly = true;
            this.unitsGrid.Columns[StringTable.ReadString(37156)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.unitsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.unitsGrid.CellClick += new DataGridViewCellEventHandler(HandleUnitsGridCellClick);
            this.unitsGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.unitsGrid.MouseClick += new MouseEventHandler(HandleGridMouseClick);
            // Double buffering is turned on through a non-public property read by reflection,
            // because the grid does not expose it publicly. It is skipped in terminal server
            // sessions, where buffered painting adds cost for each remote redraw. If the name
            // resolved by StringTable does not match a property, GetProperty returns null and the
            // grid stays single buffered.
            if (!SystemInformation.TerminalServerSession)
            {
                this.unitsGrid.GetType().GetProperty(StringTable.ReadString(34584),
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.SetValue(this.unitsGrid, true, null);
            }


            // Holds one row per signal; the IMEI column is not unique here, since one unit can log
            // many signals, and it is the key that SetSignalsVisibility and ApplyAliases match on.
            signalsTable = new DataTable();
            DataColumn dc1 = new DataColumn
            {
                ColumnName = StringTable.ReadString(1139),   // Time
                DataType = typeof(DateTime)
            };
            signalsTable.Columns.Add(dc1);
            DataColumn dc2 = new DataColumn
            {
                ColumnName = StringTable.ReadString(4282),       // IMEI
                DataType = typeof(string)
            };
            signalsTable.Columns.Add(dc2);
            DataColumn dc3 = new DataColumn
            {
                ColumnName = StringTable.ReadString(19585),       // Unit Alias
                DataType = typeof(string)
            };
            signalsTable.Columns.Add(dc3);
            DataColumn dc4 = new DataColumn
            {
                ColumnName = StringTable.ReadString(19645),       // Signalname
                DataType = typeof(string)
            };
            signalsTable.Columns.Add(dc4);
            // This bool copy of the unit's visibility is hidden from the grid at the Visible =
            // false line below and is written only by AddLogEntry and SetSignalsVisibility.
            DataColumn dc5 = new DataColumn
            {
                ColumnName = StringTable.ReadString(37181),   // Checked
                DataType = typeof(bool),
                DefaultValue = true
            };
            signalsTable.Columns.Add(dc5);


            // Visibility filtering string. A filter text the table cannot evaluate is logged and
            // the signals stay unfiltered.
            try
            {
                // The filter is set on DefaultView, the view the bound grid shows, so it also
                // applies to rows added later.
                signalsTable.DefaultView.RowFilter = StringTable.ReadString(37450);
            }
            catch (EvaluateException ex)
            {
                DailyFileLog.WriteLog(ex.Message, Mode.Error);
            }


            //  Setup the right DataGrid columns.
            this.signalsGrid.DataSource = signalsTable;

            this.signalsGrid.ReadOnly = true;
            this.signalsGrid.Columns[StringTable.ReadString(37181)].Visible = false;
            this.signalsGrid.Columns[StringTable.ReadString(1139)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.signalsGrid.Columns[StringTable.ReadString(4282)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.signalsGrid.Columns[StringTable.ReadString(19585)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.signalsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.signalsGrid.AllowUserToAddRows = false;
            this.signalsGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.signalsGrid.MouseClick += new MouseEventHandler(HandleGridMouseClick);
            if (!SystemInformation.TerminalServerSession)
            {
                this.signalsGrid.GetType().GetProperty(StringTable.ReadString(34584),
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.SetValue(this.signalsGrid, true, null);
            }
        }

        /// <summary>
        /// Set by SetSatConfiguration before the configuration's aliases are applied.
        /// </summary>
        private RadioDiscoveryTool.SATConfigurationItems satConfiguration;

        /// <summary>
        /// Keeps the configuration and puts its aliases on the units and signals shown. An alias
        /// the tables cannot look up (see ApplyAliases) is logged, not thrown.
        /// </summary>
        internal void SetSatConfiguration(RadioDiscoveryTool.SATConfigurationItems configuration)
        {
            satConfiguration = configuration;
            try
            {
                ApplyAliases(configuration.SATAliasList);
            }
            catch (EvaluateException ex)
            {
                DailyFileLog.WriteLog(ex.Message, Mode.Error);
            }
        }

        public void ClearAll()
        {
            // Both tables are emptied, then the status is recomputed from the now empty units
            // table.
            signalsTable.Clear();
            unitsTable.Clear();

            UpdateStatus();
        }

        /// <summary>
        /// A close by the user only hides the window, so the form and both tables outlive it and
        /// keep collecting units and signals; ClearAll is the only way to empty them. Closes for
        /// other reasons, such as application exit or shutdown, go ahead.
        /// </summary>
        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            // Any other close reason leaves e.Cancel false, so the form really closes.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }

        // mouse right click datagrid handler
        private void HandleGridMouseClick(object sender, MouseEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;

            if (e.Button == MouseButtons.Right)
            {
                int currentMouseOverRow = dataGridView.HitTest(e.X, e.Y).RowIndex;
                int currentMouseOverCol = dataGridView.HitTest(e.X, e.Y).ColumnIndex;

                // A row index of -1 is the header row. In the units grid, column 0 is the bool
                // visibility column, so a right click on its header opens Display All/None. In the
                // signals grid, column 0 holds DateTime, so the type check fails and the click
                // ends at the negative-index return below.
                if (currentMouseOverRow == -1 && currentMouseOverCol == 0)
                {
                    if (dataGridView.Columns[currentMouseOverCol].ValueType == typeof(bool))
                    {
                        ContextMenu m = new ContextMenu();
                        MenuItem menuItem1 = new MenuItem(StringTable.ReadString(22071));    // Display All
                        MenuItem menuItem2 = new MenuItem(StringTable.ReadString(22092));    // Display None

                        // The Tag carries the grid, so the one shared handler knows which table to
                        // change.
                        menuItem1.Tag = dataGridView;
                        menuItem1.Click += new EventHandler(HandleMenuItemClick);
                        menuItem2.Tag = dataGridView;
                        menuItem2.Click += new EventHandler(HandleMenuItemClick);

                        m.MenuItems.Add(menuItem1);
                        m.MenuItems.Add(menuItem2);

                        m.Show(dataGridView, new Point(e.X, e.Y));

                        return;
                    }
                }

                // Clicks on other headers or on empty grid area report -1, and indexing the grid
                // with them would throw, so no copy menu is shown.
                if (currentMouseOverRow < 0 || currentMouseOverCol < 0)
                {
                    return;
                }

                // Making an unselected cell current moves the selection to it, so the copy covers
                // the cell under the mouse. A cell that is already part of a larger selection
                // leaves that selection as it is.
                if (!dataGridView[currentMouseOverCol, currentMouseOverRow].Selected)
                {
                    dataGridView.CurrentCell = dataGridView[currentMouseOverCol, currentMouseOverRow];
                }

                // With one or no selected cells, the clicked cell is made current, so the copy
                // holds exactly that cell.
                if (dataGridView.GetCellCount(DataGridViewElementStates.Selected) <= 1)
                {
                    dataGridView.CurrentCell = dataGridView[currentMouseOverCol, currentMouseOverRow];
                }

                ContextMenu m1 = new ContextMenu();
                MenuItem menuItem = new MenuItem(StringTable.ReadString(11475));        // copy with headers
                menuItem.Tag = dataGridView;
                menuItem.Click += new EventHandler(HandleMenuItemClick);
                m1.MenuItems.Add(menuItem);

                m1.Show(dataGridView, new Point(e.X, e.Y));
            }

        }

        private void HandleMenuItemClick(object sender, EventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            DataGridView dataGridView = menu.Tag as DataGridView;

            // Menu items are told apart by their text, compared with the same StringTable entries
            // used to build the menu.
            if (menu.Text == StringTable.ReadString(11475))                               // Copy with headers
            {
                // With nothing selected the clipboard is left untouched. Clipboard.SetDataObject
                // throws ExternalException when the clipboard cannot be opened, and the user then
                // gets a message instead of a crash.
                if (dataGridView.GetCellCount(DataGridViewElementStates.Selected) > 0)
                {
                    try
                    {
                        Clipboard.SetDataObject(dataGridView.GetClipboardContent());
                    }
                    catch (ExternalException)
                    {
                        MessageBox.Show(StringTable.ReadString(22117));
                    }
                }
            }
            else if (menu.Text == StringTable.ReadString(22071))                          // Display all
            {
                // Set all rows display boolean to true
                DataTable dt = dataGridView.DataSource as DataTable;
                // Each unit's flag is set and then pushed to its signals, and each push scans the
                // whole signals table. For example, 2 units with 10 signals each give 2 scans of
                // 20 rows, 40 row checks.
                foreach (DataRow row in dt.Rows)
                {
                    bool trueFalse = true;
                    string IMEI = row[StringTable.ReadString(4282)].ToString();
                    row[StringTable.ReadString(37156)] = trueFalse;
                    SetSignalsVisibility(IMEI, trueFalse);
                }
                // AcceptChanges commits the flag edits, returning every row's RowState to
                // Unchanged.
                dt.AcceptChanges();

                UpdateStatus();
            }
            else if (menu.Text == StringTable.ReadString(22092))                          // Display none
            {
                // Set all rows display boolean to false
                DataTable dt = dataGridView.DataSource as DataTable;
                foreach (DataRow row in dt.Rows)
                {
                    bool trueFalse = false;
                    string IMEI = row[StringTable.ReadString(4282)].ToString();
                    row[StringTable.ReadString(37156)] = trueFalse;
                    SetSignalsVisibility(IMEI, trueFalse);
                }
                dt.AcceptChanges();

                UpdateStatus();
            }
        }

        /// <summary>
        /// Look through the signals data table and set the display boolean of all signals of the given unit to param visible
        /// </summary>
        /// <param name="imei"></param>
        /// <param name="visible"></param>
        private void SetSignalsVisibility(string imei, bool visible)
        {
            // Compares the IMEI column as text on every signal row; rows of other units keep their
            // values.
            foreach (DataRow row in signalsTable.Rows)
            {
                if (row[StringTable.ReadString(4282)].ToString() == imei)
                {
                    row[StringTable.ReadString(37181)] = visible;
                }
            }
        }

        // handler left datagrid clicks
        private void HandleUnitsGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // check whether the current cell is a checkbox
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                // A click on a header reports -1 for its row or column, and indexing the grid with
                // -1 would throw.
                return;
            }

            DataGridView dataGridView = sender as DataGridView;

            Console.WriteLine(string.Format(StringTable.ReadString(37200), e.ColumnIndex, e.RowIndex));

            // current cell might be a checkbox
            if (dataGridView[e.ColumnIndex, e.RowIndex] != null)
            {
                // In the units grid only the visibility column is bool, so clicks on IMEI or alias
                // cells change nothing.
                if (dataGridView[e.ColumnIndex, e.RowIndex].ValueType == typeof(bool))
                {
                    // The bool cast relies on every unit row holding a bool, which the column
                    // default and AddDevice provide.
                    dataGridView[e.ColumnIndex, e.RowIndex].Value = !(bool)dataGridView[e.ColumnIndex, e.RowIndex].Value;

                    // set the data displayed boolean
                    bool visible = (bool)dataGridView[e.ColumnIndex, e.RowIndex].Value;
                    // The IMEI is read from the same row by column name, so this works whichever
                    // bool column was clicked.
                    string IMEI = (string)dataGridView[StringTable.ReadString(4282), e.RowIndex].Value;

                    SetSignalsVisibility(IMEI, visible);

                    UpdateStatus();
                }
            }

        }

        /// <summary>
        /// add a new satellite unit to the left data grid
        /// </summary>
        /// <param name="imei"></param>
        /// <param name="unitAlias"></param>
        /// <returns></returns>
        public bool AddDevice(string imei, string unitAlias)
        {
            DataRow newRow = null;

            try
            {
                // add or renew
                newRow = unitsTable.NewRow();

                newRow[StringTable.ReadString(37156)] = true;
                newRow[StringTable.ReadString(4282)] = imei;
                // An empty alias leaves the alias column as DBNull.
                if (!String.IsNullOrEmpty(unitAlias))
                {
                    newRow[StringTable.ReadString(19585)] = unitAlias;
                }

                unitsTable.Rows.Add(newRow);
            }
            catch (ConstraintException)
            {
                unitsTable.Select(string.Format(StringTable.ReadString(36235), imei))[0][StringTable.ReadString(19585)] = string.Format(StringTable.ReadString(274), unitAlias);
            }

            UpdateStatus();
            RefreshGrids();

            // Both the new-row path and the duplicate path return true.
            return true;
        }

        /// <summary>
        /// Invalidates the unit grid
        /// </summary>
        private void RefreshGrids()
        {
            // Off the UI thread the method re-runs itself through Invoke, which blocks the caller
            // until the UI thread has finished, and then returns.
            if (InvokeRequired)
            {
                RefreshAction method = new RefreshAction(RefreshGrids);
                Invoke(method);
                return;
            }

            // Only the units grid is invalidated. Update paints the pending invalid areas right
            // away instead of waiting for the message loop.
            this.unitsGrid.Invalidate();
            this.Update();
        }

        /// <summary>
        /// Add a signal to the data grid
        /// </summary>
        /// <param name="timestamp"></param>
        /// <param name="imei"></param>
        /// <param name="unitAlias"></param>
        /// <param name="signalName"></param>
        public bool AddLogEntry(DateTime timestamp, string imei, string unitAlias, string signalName)
        {
            DataRow newRow = null;

            DataRow[] results = unitsTable.Select(string.Format(StringTable.ReadString(36275), imei));
            // Signals for a unit that AddDevice never added are dropped with a false result.
            if (results.Length == 0)
            {
                return false;
            }

            newRow = signalsTable.NewRow();
            newRow[StringTable.ReadString(1139)] = timestamp;
            newRow[StringTable.ReadString(4282)] = imei;
            if (!String.IsNullOrEmpty(unitAlias))
            {
                newRow[StringTable.ReadString(19585)] = unitAlias;
            }
            newRow[StringTable.ReadString(19645)] = signalName;
            // This is a snapshot of the unit's flag when the signal arrives; later toggles reach
            // the signal through SetSignalsVisibility.
            newRow[StringTable.ReadString(37181)] = results[0][StringTable.ReadString(37156)];                  // take visibility from left grid

            signalsTable.Rows.Add(newRow);

            return true;
        }

        /// <summary>
        /// A Select filter the table cannot evaluate throws EvaluateException. SetSatConfiguration
        /// catches it, but direct callers get it.
        /// </summary>
        public void ApplyAliases(List<RadioDiscoveryTool.SATAliasInfo> aliases)
        {
            // Reset Unit Alias outliners
            foreach (DataRow row in unitsTable.Rows)
            {
                // Blanking first makes aliases that are no longer in the list disappear; rows get
                // string.Empty rather than DBNull.
                row[StringTable.ReadString(19585)] = string.Empty;
            }

            foreach (DataRow row in signalsTable.Rows)
            {
                row[StringTable.ReadString(19585)] = string.Empty;
            }

            foreach (var t in aliases)
            {
                // Entries missing an IMEI or an alias are skipped, so their rows stay blank.
                // Entries are applied in list order, so for a repeated IMEI the last one wins.
                if (!String.IsNullOrEmpty(t.IMEI))
                {
                    if (!String.IsNullOrEmpty(t.UnitAlias))
                    {
                        var leftRows = unitsTable.Select(string.Format(StringTable.ReadString(36275), t.IMEI));
                        foreach (var row in leftRows)
                        {
                            row[StringTable.ReadString(19585)] = t.UnitAlias;
                        }

                        // One entry can match many signal rows, since each unit logs many signals.
                        var rightRows = signalsTable.Select(string.Format(StringTable.ReadString(36275), t.IMEI));
                        foreach (var row in rightRows)
                        {
                            row[StringTable.ReadString(19585)] = t.UnitAlias;
                        }
                    }
                }
            }

            // Alias changes in the signals grid get no explicit invalidate here; RefreshGrids
            // repaints only the units grid.
            RefreshGrids();
        }

        /// <summary>
        /// Adjust status 
        /// </summary>
        private void UpdateStatus()
        {
            // Marshalled like RefreshGrids, because AddDevice and ClearAll may be called from a
            // worker thread.
            if (InvokeRequired)
            {
                RefreshAction method = new RefreshAction(UpdateStatus);
                Invoke(method);
                return;
            }
            
            // Counts the unit rows whose visibility flag is true. For example, 5 units with 2
            // unticked pass 3 and 5 to the status format.
            var visibles = unitsTable.AsEnumerable().Where(row => row.Field<bool>(StringTable.ReadString(37156))).ToList();

            statusLabel.Text = string.Format(StringTable.ReadString(22032), visibles.Count, unitsTable.Rows.Count);
            statusLabel.Invalidate();
            Update();
        }

        /// <summary>
        /// With disposing true, the components container is released first, then the Form's own
        /// resources through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatteryLogForm));
            this.unitsGrid = new System.Windows.Forms.DataGridView();
            this.signalsGrid = new System.Windows.Forms.DataGridView();
            this.unitsLabel = new System.Windows.Forms.Label();
            this.signalsLabel = new System.Windows.Forms.Label();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.unitsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.signalsGrid)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // unitsGrid
            // 
            this.unitsGrid.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.unitsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.unitsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unitsGrid.Location = new System.Drawing.Point(3, 35);
            this.unitsGrid.Name = StringTable.ReadString(37237);
            this.unitsGrid.Size = new System.Drawing.Size(362, 317);
            this.unitsGrid.TabIndex = 0;
            // 
            // signalsGrid
            // 
            this.signalsGrid.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.signalsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.signalsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signalsGrid.Location = new System.Drawing.Point(386, 35);
            this.signalsGrid.Name = StringTable.ReadString(37280);
            this.signalsGrid.Size = new System.Drawing.Size(520, 317);
            this.signalsGrid.TabIndex = 1;
            // 
            // unitsLabel
            // 
            this.unitsLabel.AutoSize = true;
            this.unitsLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.unitsLabel.Font = new System.Drawing.Font(StringTable.ReadString(8850), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitsLabel.Location = new System.Drawing.Point(3, 12);
            this.unitsLabel.Name = StringTable.ReadString(3025);
            this.unitsLabel.Size = new System.Drawing.Size(362, 20);
            this.unitsLabel.TabIndex = 2;
            this.unitsLabel.Text = StringTable.ReadString(37319);
            // 
            // signalsLabel
            // 
            this.signalsLabel.AutoSize = true;
            this.signalsLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.signalsLabel.Font = new System.Drawing.Font(StringTable.ReadString(8850), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.signalsLabel.Location = new System.Drawing.Point(386, 12);
            this.signalsLabel.Name = StringTable.ReadString(3068);
            this.signalsLabel.Size = new System.Drawing.Size(520, 20);
            this.signalsLabel.TabIndex = 3;
            this.signalsLabel.Text = StringTable.ReadString(37332);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 355);
            this.statusStrip.Name = StringTable.ReadString(22323);
            this.statusStrip.Size = new System.Drawing.Size(909, 22);
            this.statusStrip.TabIndex = 4;
            this.statusStrip.Text = StringTable.ReadString(22323);
            // 
            // statusLabel
            // 
            this.statusLabel.Name = StringTable.ReadString(37349);
            this.statusLabel.Size = new System.Drawing.Size(83, 17);
            this.statusLabel.Text = StringTable.ReadString(25234);
            // 
            // layoutPanel
            // 
            this.layoutPanel.ColumnCount = 3;
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.23711F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 58.76289F));
            this.layoutPanel.Controls.Add(this.unitsGrid, 0, 1);
            this.layoutPanel.Controls.Add(this.unitsLabel, 0, 0);
            this.layoutPanel.Controls.Add(this.signalsLabel, 2, 0);
            this.layoutPanel.Controls.Add(this.signalsGrid, 2, 1);
            this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanel.Location = new System.Drawing.Point(0, 0);
            this.layoutPanel.Name = StringTable.ReadString(11081);
            this.layoutPanel.RowCount = 2;
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.117647F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90.88235F));
            this.layoutPanel.Size = new System.Drawing.Size(909, 355);
            this.layoutPanel.TabIndex = 5;
            // 
            // BatteryLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(909, 377);
            this.Controls.Add(this.layoutPanel);
            this.Controls.Add(this.statusStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.ReadString(1316))));
            this.Name = StringTable.ReadString(37390);
            this.Text = StringTable.ReadString(37425);
            ((System.ComponentModel.ISupportInitialize)(this.unitsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.signalsGrid)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// These controls are created and laid out in InitializeComponent, and the constructor then
        /// binds the grids to the tables.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView unitsGrid;
        private System.Windows.Forms.DataGridView signalsGrid;
        private System.Windows.Forms.Label unitsLabel;
        private System.Windows.Forms.Label signalsLabel;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.TableLayoutPanel layoutPanel;
    }
}
