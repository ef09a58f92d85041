/*
 * Holds the state of one editor tab: its name, unit and tenant ids, KML file name, the grid view
 * and DataTable it shows, the selected row indices and a busy flag. Its context-menu handlers keep
 * the menu from opening unless the tab's grid has selected rows, and route clicks by comparing the
 * item's text with StringTable entries.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Data.Odbc;

namespace AliasEditor
{
    internal class TabItem
    {
        private string tabName;
        private int unitId;
        private string tenantId;
        private string kmlFileName;
        private GridView tracker;
        private System.Data.DataTable table;
        public DeviceEntry Unit;
        internal ContextMenuStrip ContextMenu;
        private List<ToolStripMenuItem> menuItems;
        internal List<int> SelectedIndices;
        internal bool IsBusy;

        /// <summary>
        /// KMLFileName starts empty rather than null, and SelectedIndices starts as an empty list,
        /// so callers can use both at once; Tracker, Table and Unit stay null until assigned.
        /// </summary>
        internal TabItem()
        {
            KMLFileName = string.Empty;
            SelectedIndices = new List<int>();
            IsBusy = false;
        }

        /// <summary>
        /// Built once per type from StringTable entry 29778, the same text MenuItem_Click matches
        /// against.
        /// </summary>
        private static string[] MenuItemTexts = new string[] { StringTable.ReadString(29778) };

        public string TabName
        {
            get
            {
                return tabName;
            }
            set
            {
                tabName = value;
            }
        }

        public int UnitId
        {
            get
            {
                return unitId;
            }
            set
            {
                unitId = value;
            }
        }

        public string TenantId
        {
            get
            {
                return tenantId;
            }
            set
            {
                tenantId = value;
            }
        }

        public string KMLFileName
        {
            get
            {
                return kmlFileName;
            }
            set
            {
                kmlFileName = value;
            }
        }

        public GridView Tracker
        {
            get
            {
                return tracker;
            }
            set
            {
                tracker = value;
            }
        }

        public System.Data.DataTable Table
        {
            get
            {
                return table;
            }
            set
            {
                table = value;
            }
        }

        /// <summary>
        /// Cancels opening when no grid is attached or the attached grid has no selected rows, so
        /// menu actions always have a selection to work on.
        /// </summary>
        void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Tracker != null)
            {
                e.Cancel = Tracker.Grid.SelectedRows.Count <= 0;
            }
            else
            {
                e.Cancel = true;
            }
        }

        void MenuItem_Click(object sender, System.EventArgs e)
        {
            // Ignores senders that are not menu items or whose owner is not a ContextMenuStrip, so
            // only clicks from the tab's context menu are handled.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                System.Windows.Forms.ContextMenuStrip menu = item.Owner as ContextMenuStrip;
                if (menu != null)
                {
                    Control source = menu.SourceControl;
                    // Items are told apart by display text, compared with StringTable entries
                    // 29778 and 29803, not by object identity.
                    string text = item.Text;
                    if (text == StringTable.ReadString(29778))
                    {
                    }
                    else
                    {
                        if (text == StringTable.ReadString(29803))
                        {
                        }
                    }
                }
            }
        }
    }
}
