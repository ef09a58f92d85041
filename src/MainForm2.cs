/*
 * Builds a tabbed window in which each tab holds a grid bound to its own eight-column DataTable.
 * Any tab except the first can be closed with a left click on a small square in the tab's
 * top-right corner. The constructor lays out the controls through InitializeComponent, then builds
 * the first tab. CreateGrid fills a TabItem with its grid view and table, and the item is recorded
 * in tabItems. CloseTab keeps tabItems and the tab pages in step by matching on tab text. A user
 * close hides the form instead of destroying it, so the same instance can be shown again.
 */
using System.Linq;

namespace AliasEditor
{
    public class MainForm2 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Timer clockTimer;
        private System.Windows.Forms.Timer pollTimer;
        /// <summary>
        /// One entry per grid tab. Each entry is matched to its page only by TabName, which is
        /// copied from the page's Text when the tab is made.
        /// </summary>
        private System.Collections.Generic.List<TabItem> tabItems;
        /// <summary>
        /// Cleared on load. While set, a user close shows a Yes/No warning before the form hides.
        /// </summary>
        private bool isDirty;
        private bool canSend;
        private int counter;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.StatusStrip statusStrip;
        private OwnerDrawTabControl tabControl;
        private System.Windows.Forms.ToolStripButton sendButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton closeButton;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripStatusLabel infoLabel;
        public MainForm2()
        {
            // Must run first, because tabControl, sendButton and the other controls used below are
            // created there.
            InitializeComponent();
            base.Text = StringTable.ReadString(35281);
            Load += MainForm2_Load;
            FormClosing += MainForm2_FormClosing;
            isDirty = false;
            canSend = false;
            counter = 0;
            tabItems = new System.Collections.Generic.List<TabItem>();
            tabControl.SelectedIndex = 0;
            tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            var item = new TabItem();
            var page = new System.Windows.Forms.TabPage
            {
                Text = StringTable.ReadString(1301),
                Name = StringTable.ReadString(1301)
            };
            tabControl.TabPages.Add(page);
            // The new page is the only tab at this point, so it is the selected one, and TabName
            // matches the page text that CloseTab later searches by.
            item.TabName = tabControl.SelectedTab.Text;
            // Passing by ref lets CreateGrid's assignments to Tracker and Table reach this local.
            // Tracker has to exist before the next line adds it to the page.
            CreateGrid(ref item);
            page.Controls.Add(item.Tracker);
            tabItems.Add(item);
            tabControl.SelectedIndexChanged += TabControl_SelectedIndexChanged;
            tabControl.MouseDown += TabControl_MouseDown;
            sendButton.Click += SendButton_Click;
            sendButton.Text = StringTable.ReadString(19418);
            sendButton.Enabled = false;
            // Intervals are in milliseconds: 1000 is one second, and 30000 is thirty seconds.
            clockTimer = new System.Windows.Forms.Timer
            {
                Interval = 1000
            };
            pollTimer = new System.Windows.Forms.Timer
            {
                Interval = 30000
            };
        }
        private void MainForm2_Load(object sender, System.EventArgs e)
        {
            isDirty = false;
        }
        /// <summary>
        /// Only closes started by the user are intercepted. Other close reasons return early, so
        /// the form closes normally.
        /// </summary>
        private void MainForm2_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason != System.Windows.Forms.CloseReason.UserClosing)
            {
                return;
            }
            if (isDirty)
            {
                ShowMessage(StringTable.ReadString(34906), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            Hide();
            // Cancelling keeps the form and its tabs alive. It is only hidden.
            e.Cancel = true;
        }
        /// <summary>
        /// For each tab, the rectangle is shrunk by 2 px on every side, and a 15x15 square is
        /// placed at its top-right corner. Example: a tab at (0,0) sized 100x20 shrinks to (2,2)
        /// sized 96x16, so the square spans x 83–97 and y 2–16. A left click inside that square
        /// closes the tab, and the loop stops at the first hit.
        /// </summary>
        private void TabControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            for (var index = 0; index < tabControl.TabCount; index++)
            {
                var tabRect = tabControl.GetTabRect(index);
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    tabRect.Inflate(-2, -2);
                    var closeRect = new System.Drawing.Rectangle(tabRect.Right - 15, tabRect.Top, 15, 15);
                    if (closeRect.Contains(e.Location))
                    {
                        CloseTab(index);
                        return;
                    }
                }
            }
        }
        private void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        private void Grid_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
        }
        private void Grid_CellMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
        }
        private void Grid_SelectionChanged(object sender, System.EventArgs e)
        {
        }
        private void SendButton_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Builds the table's columns first and then binds the grid to the table. The column
        /// settings that follow work on the grid's columns, and the two name lookups use the same
        /// StringTable keys, 1139 and 35068, as AddColumns.
        /// </summary>
        private void CreateGrid(ref TabItem item)
        {
            var table = new System.Data.DataTable();
            AddColumns(ref table);
            item.Tracker = new GridView();
            item.Tracker.Grid.DataSource = table;
            item.Tracker.Grid.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            item.Tracker.Grid.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.Black;
            item.Tracker.Grid.RowHeadersDefaultCellStyle.BackColor = System.Drawing.Color.Black;
            item.Tracker.Grid.ColumnHeadersDefaultCellStyle.Font
                = new System.Drawing.Font(item.Tracker.Grid.Font, System.Drawing.FontStyle.Bold);
            foreach (System.Windows.Forms.DataGridViewColumn column in item.Tracker.Grid.Columns)
            {
                column.MinimumWidth = 10;
                // Automatic sort mode lets a header click sort that column. The column looked up
                // just below is then set apart from this.
                column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            }
            item.Tracker.Grid.Columns[StringTable.ReadString(1139)].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            item.Tracker.Grid.Columns[StringTable.ReadString(35068)].SortMode
                = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // Long cell text wraps onto more lines instead of being cut off.
            item.Tracker.Grid.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            item.Tracker.LoadFolders(AppConstants.FolderNames.ToList(), string.Empty);
            item.Tracker.RefreshGrid();
            item.Tracker.CellFormatting += Grid_CellFormatting;
            item.Tracker.CellMouseClick += Grid_CellMouseClick;
            item.Tracker.SelectionChanged += Grid_SelectionChanged;
            item.Tracker.Dock = System.Windows.Forms.DockStyle.Fill;
            item.Tracker.Grid.PerformLayout();
            // Keeps the bound table on the item so it can be reached later through tabItems.
            item.Table = table;
        }
        /// <summary>
        /// Adds eight columns, and their order sets the grid's column order. The second column is
        /// typed int, so it sorts numerically. The others are strings.
        /// </summary>
        private void AddColumns(ref System.Data.DataTable table)
        {
            table.Columns.Add(StringTable.ReadString(1139), typeof(string));
            table.Columns.Add(StringTable.ReadString(4323), typeof(int));
            table.Columns.Add(StringTable.ReadString(35091), typeof(string));
            table.Columns.Add(StringTable.ReadString(25213), typeof(string));
            table.Columns.Add(StringTable.ReadString(35120), typeof(string));
            table.Columns.Add(StringTable.ReadString(35139), typeof(string));
            table.Columns.Add(StringTable.ReadString(35154), typeof(string));
            table.Columns.Add(StringTable.ReadString(35068), typeof(string));
        }
        private void CloseTab(int index)
        {
            // Index 0 is never closed, so the first tab always stays.
            if (index != 0)
            {
                var tabName = tabControl.TabPages[index].Text;
                // A page with no matching entry is still removed below. If names are duplicated,
                // Find returns the earliest matching entry.
                if (tabItems.Exists(tab => tab.TabName == tabName))
                {
                    var item = tabItems.Find(tab => tab.TabName == tabName);
                    tabItems.Remove(item);
                }
                tabControl.TabPages.Remove(tabControl.TabPages[index]);
            }
        }
        /// <summary>
        /// Shows a modal box owned by this form, with Application.ProductName as its caption, and
        /// returns the button the user clicked.
        /// </summary>
        private System.Windows.Forms.DialogResult ShowMessage(string text, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(this, text, System.Windows.Forms.Application.ProductName, buttons, icon);
        }
        /// <summary>
        /// The container is disposed only on an explicit Dispose, not during finalization. The base
        /// form then disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Layout is suspended while the controls are set up. The 25 px tool strip, 132 px tab area
        /// and 22 px status strip add up to the 179 px client height. The strips are added after
        /// the tab control, so they take their docked edges before the tab control fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
            toolStrip = new System.Windows.Forms.ToolStrip();
            statusStrip = new System.Windows.Forms.StatusStrip();
            tabControl = new OwnerDrawTabControl();
            sendButton = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            closeButton = new System.Windows.Forms.ToolStripButton();
            statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            infoLabel = new System.Windows.Forms.ToolStripStatusLabel();
            toolStrip.SuspendLayout();
            statusStrip.SuspendLayout();
            SuspendLayout();
            toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                sendButton,
                toolStripSeparator,
                closeButton
            });
            toolStrip.Location = new System.Drawing.Point(0, 0);
            toolStrip.Name = StringTable.ReadString(35173);
            toolStrip.Size = new System.Drawing.Size(587, 25);
            toolStrip.TabIndex = 0;
            toolStrip.Text = StringTable.ReadString(11911);
            statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                statusLabel,
                infoLabel
            });
            statusStrip.Location = new System.Drawing.Point(0, 157);
            statusStrip.Name = StringTable.ReadString(22323);
            statusStrip.Size = new System.Drawing.Size(587, 22);
            statusStrip.TabIndex = 1;
            statusStrip.Text = StringTable.ReadString(22323);
            tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            tabControl.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            tabControl.Location = new System.Drawing.Point(0, 25);
            tabControl.Name = StringTable.ReadString(35188);
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(587, 132);
            tabControl.TabIndex = 2;
            sendButton.BackColor = System.Drawing.SystemColors.ControlLight;
            sendButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            sendButton.Image = (System.Drawing.Image)resources.GetObject(StringTable.ReadString(22581));
            sendButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            sendButton.Name = StringTable.ReadString(22618);
            sendButton.Size = new System.Drawing.Size(56, 22);
            sendButton.Text = StringTable.ReadString(19418);
            toolStripSeparator.Name = StringTable.ReadString(12017);
            toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            closeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            closeButton.Image = (System.Drawing.Image)resources.GetObject(StringTable.ReadString(35203));
            closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            closeButton.Name = StringTable.ReadString(35248);
            closeButton.Size = new System.Drawing.Size(23, 22);
            closeButton.Text = StringTable.ReadString(35248);
            statusLabel.Name = StringTable.ReadString(22348);
            statusLabel.Size = new System.Drawing.Size(79, 17);
            statusLabel.Text = StringTable.ReadString(22348);
            infoLabel.Name = StringTable.ReadString(22380);
            infoLabel.Size = new System.Drawing.Size(69, 17);
            infoLabel.Text = StringTable.ReadString(22380);
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(587, 179);
            Controls.Add(tabControl);
            Controls.Add(statusStrip);
            Controls.Add(toolStrip);
            Name = StringTable.ReadString(30544);
            Text = StringTable.ReadString(30544);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
