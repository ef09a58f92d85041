using System.Collections.Generic;
using System.Windows.Forms;

namespace AliasEditor
{
    /// <summary>
    /// A tab's grid. Being a container, it gives the grid the binding context it needs to make its
    /// columns as soon as DataSource is set, before the tab is shown. The grid's events are passed
    /// on with the grid as sender.
    /// </summary>
    public class GridView : UserControl
    {
        private DataGridView grid;

        public event DataGridViewCellFormattingEventHandler CellFormatting;

        public event DataGridViewCellMouseEventHandler CellMouseClick;

        public event System.EventHandler SelectionChanged;

        public GridView()
        {
            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.CellFormatting += (sender, e) => CellFormatting?.Invoke(sender, e);
            grid.CellMouseClick += (sender, e) => CellMouseClick?.Invoke(sender, e);
            grid.SelectionChanged += (sender, e) => SelectionChanged?.Invoke(sender, e);
            Controls.Add(grid);
        }

        public DataGridView Grid
        {
            get
            {
                return grid;
            }
        }

        /// <summary>
        /// The grid shows no folder list, so the folder names and the chosen one are not used.
        /// </summary>
        public void LoadFolders(List<string> names, string selected)
        {
        }

        public void RefreshGrid()
        {
            grid.Refresh();
        }
    }
}
