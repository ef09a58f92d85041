/*
 * A user control made of a title bar, a read-only full-row-select grid and two buttons, which
 * passes the grid's clicks, double-clicks and cell formatting and the buttons' clicks on through
 * its own events. The grid shows a two-column table, an int column and a string column, built in
 * the constructor. Each change to that table rebinds the grid to a fresh copy, so callers add rows
 * to ResultTable and the grid shows a snapshot. SelectLastRow then selects the last real row and
 * scrolls to it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace AliasEditor
{
    public class ResultsGridControl : UserControl
    {
        public event DataGridViewCellFormattingEventHandler CellFormatRequested;

        public event DataGridViewCellMouseEventHandler CellClicked;

        public event DataGridViewCellMouseEventHandler CellDoubleClicked;

        public event EventHandler PrimaryButtonClicked;

        public event EventHandler SecondaryButtonClicked;

        /// <summary>
        /// The constructor hooks only the table it creates, so a table assigned later through
        /// ResultTable is not rebound into the grid when it changes.
        /// </summary>
        private DataTable resultTable;
        public DataTable ResultTable
        {
            get => resultTable;
            set => resultTable = value;
        }

        private int pageIndex;

        private IContainer components;
        private DataGridView resultsGrid;
        private Panel buttonPanel;
        private Button secondaryButton;
        private Button primaryButton;
        private Panel titlePanel;
        private Label titleLabel;
        private Panel mainPanel;

        public DataGridView ResultsGrid
        {
            get => resultsGrid;
            set => resultsGrid = value;
        }

        public int PageIndex
        {
            get => pageIndex;
            set => pageIndex = value;
        }

        public ResultsGridControl()
        {
            InitializeComponent();
            resultsGrid.ReadOnly = true;
            resultsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            resultsGrid.CellFormatting += ResultsGrid_CellFormatting;
            resultsGrid.CellMouseClick += ResultsGrid_CellMouseClick;
            resultsGrid.CellMouseDoubleClick += ResultsGrid_CellMouseDoubleClick;
            // These replace the button texts that InitializeComponent set.
            primaryButton.Text = StringTable.ReadString(54810);
            secondaryButton.Text = StringTable.ReadString(54817);
            primaryButton.Click += PrimaryButton_Click;
            secondaryButton.Click += SecondaryButton_Click;
            ResultTable = CreateResultTable();
            resultsGrid.DataSource = ResultTable;
            // Mono's grid drops rows added to a bound table while it shows the new-row line, so
            // after each change it is bound to a copy of the table as it then stands.
            ResultTable.RowChanged += (s, e) => resultsGrid.DataSource = ResultTable.Copy();
            ResultTable.TableCleared += (s, e) => resultsGrid.DataSource = ResultTable.Copy();
            // Columns are looked up by the same string-table names that CreateResultTable gives
            // them, so both places must use the same ids.
            resultsGrid.Columns[StringTable.ReadString(4323)].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            resultsGrid.Columns[StringTable.ReadString(4323)].SortMode = DataGridViewColumnSortMode.Automatic;
            resultsGrid.Columns[StringTable.ReadString(4291)].SortMode = DataGridViewColumnSortMode.Automatic;
            resultsGrid.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(resultsGrid.Font, System.Drawing.FontStyle.Bold);
            // The first column keeps its own DisplayedCells mode, which overrides this grid-wide
            // Fill mode, so the remaining width goes to the text column.
            resultsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        public void SetTitle(string title)
        {
            titleLabel.Text = title;
        }

        public void SetPrimaryButtonEnabled(bool enabled)
        {
            primaryButton.Enabled = enabled;
        }

        public void SetSecondaryButtonEnabled(bool enabled)
        {
            secondaryButton.Enabled = enabled;
        }

        public void SelectLastRow()
        {
            if (resultsGrid.Rows.Count == 0 || resultsGrid.Columns.Count == 0)
                return;
            DataGridViewRow lastRow = null;
            // Walks up from the bottom to skip the new-row placeholder. If only the placeholder
            // exists, nothing is selected.
            for (var i = resultsGrid.Rows.Count - 1; i >= 0; i--)
            {
                if (!resultsGrid.Rows[i].IsNewRow)
                {
                    lastRow = resultsGrid.Rows[i];
                    break;
                }
            }
            if (lastRow == null)
                return;
            // Clearing first leaves this row as the only selection. Setting CurrentCell to its
            // first cell moves the grid's current row there.
            resultsGrid.ClearSelection();
            resultsGrid.CurrentCell = lastRow.Cells[0];
            lastRow.Selected = true;
            // Scrolls so the selected row is the top visible row.
            resultsGrid.FirstDisplayedScrollingRowIndex = lastRow.Index;
        }

        private DataTable CreateResultTable()
        {
            var table = new DataTable();
            table.Columns.Add(StringTable.ReadString(4323), typeof(int));
            table.Columns.Add(StringTable.ReadString(4291), typeof(string));
            return table;
        }

        private void ResultsGrid_CellMouseClick(object sender, 
            DataGridViewCellMouseEventArgs e)
        {
            // Right-button clicks are not passed on; clicks with any other button are.
            if (e.Button != MouseButtons.Right)
                CellClicked?.Invoke(sender, e);
        }

        private void ResultsGrid_CellMouseDoubleClick(object sender, 
            DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                CellDoubleClicked?.Invoke(sender, e);
        }

        private void ResultsGrid_CellFormatting(object sender, 
            DataGridViewCellFormattingEventArgs e)
        {
            // Handlers may set e.Value and e.FormattingApplied to change what a cell displays.
            CellFormatRequested?.Invoke(sender, e);
        }

        private void SecondaryButton_Click(object sender, EventArgs e)
        {
            SecondaryButtonClicked?.Invoke(sender, e);
        }

        private void PrimaryButton_Click(object sender, EventArgs e)
        {
            PrimaryButtonClicked?.Invoke(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The grid is added to mainPanel before the title and button panels, so
        /// those two dock first at the top and bottom and the grid fills the space between them.
        /// </summary>
        private void InitializeComponent()
        {
            resultsGrid = new DataGridView();
            buttonPanel = new Panel();
            secondaryButton = new Button();
            primaryButton = new Button();
            titlePanel = new Panel();
            titleLabel = new Label();
            mainPanel = new Panel();
            ((ISupportInitialize)resultsGrid).BeginInit();
            buttonPanel.SuspendLayout();
            titlePanel.SuspendLayout();
            mainPanel.SuspendLayout();
            SuspendLayout();
            // 
            // resultsGrid
            // 
            resultsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resultsGrid.Dock = DockStyle.Fill;
            resultsGrid.Location = new Point(0, 24);
            resultsGrid.Name = StringTable.ReadString(54698);
            resultsGrid.Size = new Size(258, 97);
            resultsGrid.TabIndex = 0;
            // 
            // buttonPanel
            // 
            buttonPanel.Controls.Add(secondaryButton);
            buttonPanel.Controls.Add(primaryButton);
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Location = new Point(0, 121);
            buttonPanel.Name = StringTable.ReadString(2927);
            buttonPanel.Size = new Size(258, 33);
            buttonPanel.TabIndex = 1;
            // 
            // secondaryButton
            // 
            secondaryButton.Font = new Font(StringTable.ReadString(8850), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            secondaryButton.Location = new Point(93, 7);
            secondaryButton.Name = StringTable.ReadString(54719);
            secondaryButton.Size = new Size(75, 23);
            secondaryButton.TabIndex = 1;
            secondaryButton.Text = StringTable.ReadString(54738);
            secondaryButton.UseVisualStyleBackColor = true;
            // 
            // primaryButton
            // 
            primaryButton.Font = new Font(StringTable.ReadString(8850), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            primaryButton.Location = new Point(3, 7);
            primaryButton.Name = StringTable.ReadString(54753);
            primaryButton.Size = new Size(75, 23);
            primaryButton.TabIndex = 0;
            primaryButton.Text = StringTable.ReadString(54766);
            primaryButton.UseVisualStyleBackColor = true;
            // 
            // titlePanel
            // 
            titlePanel.Controls.Add(titleLabel);
            titlePanel.Dock = DockStyle.Top;
            titlePanel.Location = new Point(0, 0);
            titlePanel.Name = StringTable.ReadString(8601);
            titlePanel.Size = new Size(258, 24);
            titlePanel.TabIndex = 2;
            // 
            // titleLabel
            // 
            titleLabel.BackColor = SystemColors.ActiveCaption;
            titleLabel.BorderStyle = BorderStyle.FixedSingle;
            titleLabel.Dock = DockStyle.Fill;
            titleLabel.Font = new Font(StringTable.ReadString(8850), 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            titleLabel.Location = new Point(0, 0);
            titleLabel.Name = StringTable.ReadString(52438);
            titleLabel.Size = new Size(258, 24);
            titleLabel.TabIndex = 0;
            titleLabel.Text = StringTable.ReadString(3025);
            titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // mainPanel
            // 
            mainPanel.Controls.Add(resultsGrid);
            mainPanel.Controls.Add(buttonPanel);
            mainPanel.Controls.Add(titlePanel);
            mainPanel.Dock = DockStyle.Fill;
            mainPanel.Location = new Point(0, 0);
            mainPanel.Name = StringTable.ReadString(9614);
            mainPanel.Size = new Size(258, 154);
            mainPanel.TabIndex = 3;
            // 
            // ResultsGridControl
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainPanel);
            Name = StringTable.ReadString(54781);
            Size = new Size(258, 154);
            ((ISupportInitialize)resultsGrid).EndInit();
            buttonPanel.ResumeLayout(false);
            titlePanel.ResumeLayout(false);
            mainPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
