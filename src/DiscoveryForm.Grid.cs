/*
 * Drives the discovery form's unit grid: it colours rows, keeps a count label current, handles
 * right-click menus and checkbox toggles, applies configuration changes and writes single export
 * records as XML. Shared state includes unitTable, the refresh pair
 * isRefreshPending/lastRefreshTime and the configuration object. Edits that change the flag column
 * end in UpdateRowCount or MarkRefreshPending, and then ExportKml. MarkRefreshPending only raises
 * a flag; the label changes once RefreshIfDue runs after the throttle interval and calls
 * UpdateRowCount. Column names and menu texts all come from StringTable keys, so producers and
 * consumers must use the same keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using RadioDiscoveryTool;

namespace AliasEditor
{
    // 结果显示窗体类：连接 IDAS，显示终端，并支持导出 KML
    public partial class DiscoveryForm : Form
    {
        // 写单条导出记录
        private static void WriteRecordXml(System.Xml.XmlWriter writer, DiscoveryForm.ExportRecord record, bool isFinal)
        {
            // Opens the record element; the three WriteStartElement calls here are matched by
            // three WriteEndElement calls, so the writer is back at the same depth on return.
            writer.WriteStartElement(StringTable.ReadString(21892));
            // isFinal chooses only which attribute name carries record.name; the rest of the
            // element is the same in both cases.
            writer.WriteAttributeString(isFinal ? StringTable.ReadString(21831) : StringTable.ReadString(21887), record.name);
            writer.WriteElementString(StringTable.ReadString(21878), record.unitId);
            writer.WriteElementString(StringTable.ReadString(21911), record.status);
            writer.WriteStartElement(StringTable.ReadString(21934));
            // The time goes through XmlConvert in Local mode, so it is written with the machine's
            // local offset rather than as UTC.
            writer.WriteElementString(StringTable.ReadString(21953), System.Xml.XmlConvert.ToString(record.time, System.Xml.XmlDateTimeSerializationMode.Local));
            writer.WriteEndElement();
            writer.WriteElementString(StringTable.ReadString(21962), record.source);
            writer.WriteStartElement(StringTable.ReadString(21979));
            // Invariant culture keeps the decimal separator a period on any locale; longitude is
            // passed before latitude, so the format string sees them in that order.
            writer.WriteElementString(StringTable.ReadString(21990), string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable.ReadString(22013), record.longitude, record.latitude));
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private void RefreshIfDue()
        {
            // 仅在标记了待刷新且距上次刷新超过 50 ms 时才刷新
            if (!isRefreshPending) return;
            // The pending flag is isRefreshPending, set by MarkRefreshPending. A pending refresh that
            // arrives within 50 ms of the last one is skipped, not queued, and waits for the next
            // call once the interval has passed.
            if ((System.DateTime.Now - lastRefreshTime).TotalMilliseconds < RefreshThrottleMs) return;
            // UpdateRowCount clears the pending flag and restamps the time, so the next refresh
            // again needs both a new MarkRefreshPending and the full interval.
            UpdateRowCount();
        }

        // 行背景色：红/灰/白
        private static Color GetRowColor(DataGridViewRow row)
        {
            // A missing row or an unset value in column 19514 counts as the plain case and gives
            // white.
            if (row == null || row.Cells[StringTable.ReadString(19514)].Value == null) return Color.White;
            // Red takes priority, so a row with a true 19514 value stays red even if its
            // coordinates are missing.
            if ((bool)row.Cells[StringTable.ReadString(19514)].Value)
                return Color.Red;
            var latitude = row.Cells[StringTable.ReadString(19463)].Value?.ToString().Trim() ?? string.Empty;
            var longitude = row.Cells[StringTable.ReadString(19480)].Value?.ToString().Trim() ?? string.Empty;
            // Coordinates are trimmed first, so a latitude of "  " counts as empty; e.g. 19514
            // false with latitude "" gives gray.
            if (latitude == string.Empty || latitude == StringTable.ReadString(19499) || longitude == string.Empty || longitude == StringTable.ReadString(19499))
                return Color.Gray;
            return Color.White;
        }

        private void OnCellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            // Header cells report a negative row index and have no row to style.
            if (e.RowIndex < 0) return;
            var row = (sender as System.Windows.Forms.DataGridView).Rows[e.RowIndex];
            var color = GetRowColor(row);
            // Formatting fires for every painted cell, so the colour is only assigned when it
            // differs, avoiding repeated style writes on the same row.
            if (row.DefaultCellStyle.BackColor != color)
                row.DefaultCellStyle.BackColor = color;
        }

        private void OnDataBindingComplete(object sender, System.Windows.Forms.DataGridViewBindingCompleteEventArgs e)
        {
            var grid = sender as System.Windows.Forms.DataGridView;
            foreach (DataGridViewRow row in grid.Rows)
            {
                // After a rebind, every row is recoloured at once instead of waiting for each to
                // be formatted.
                row.DefaultCellStyle.BackColor = GetRowColor(row);
            }
        }

        private void MarkRefreshPending()
        {
            isRefreshPending = true;
        }

        private void UpdateRowCount()
        {
            // 跨线程调用时切换到 UI 线程执行
            if (InvokeRequired)
            {
                // Re-posts this method to the UI thread and returns at once; the caller does not
                // wait for the label to change.
                var _ = BeginInvoke((MethodInvoker)UpdateRowCount);
                return;
            }

            // The flag and timestamp are reset before counting, so even if counting throws below,
            // the throttle still restarts from now.
            isRefreshPending = false;
            lastRefreshTime = System.DateTime.Now;

            // 更新数量标签
            try
            {
                // Counts only rows in DefaultView, so filtered-out rows are excluded from both
                // numbers.
                var rows = unitTable.DefaultView.Cast<DataRowView>().ToList();
                // The flag column is compared by its ToString text against string 36533.
                int numFlagged = rows.Count(r => r.Row[StringTable.ReadString(19440)].ToString() == StringTable.ReadString(36533));
                // The label's format receives the flagged count first and the visible total
                // second.
                statusLabel.Text = string.Format(StringTable.ReadString(22032), numFlagged, rows.Count);
            }
            catch (Exception)
            {
                // 忽略短暂的失效
            }
        }

        // 将数据行的字段复制到目标行（保留目标行的标记值）
        private void CopyRowValues(System.Data.DataRow source, System.Data.DataRow dest)
        {
            // The destination's flag value is first written into the source row, so after the copy
            // loop dest keeps its own flag and source ends up with that same flag.
            source[StringTable.ReadString(19440)] = System.Data.DataRowExtensions.Field<bool>(dest, StringTable.ReadString(19440));
            // Only columns of unitTable are copied, so both rows must have every one of those
            // columns.
            foreach (System.Data.DataColumn c in unitTable.Columns)
                dest[c.ColumnName] = source[c.ColumnName];
        }

        // 将源行映射到显示行
        private void CopyRowDetails(System.Data.DataRow source, System.Data.DataRow dest)
        {
            // Column 19514 is reset to false rather than copied, so a mapped row never starts red
            // in GetRowColor.
            dest[StringTable.ReadString(19514)] = false;
            dest[StringTable.ReadString(19533)] = source[StringTable.ReadString(19533)];
            dest[StringTable.ReadString(19554)] = source[StringTable.ReadString(19554)];
            dest[StringTable.ReadString(1139)] = source[StringTable.ReadString(1139)];
            dest[StringTable.ReadString(19604)] = source[StringTable.ReadString(19604)];
            dest[StringTable.ReadString(19463)] = source[StringTable.ReadString(19463)];
            dest[StringTable.ReadString(19480)] = source[StringTable.ReadString(19480)];
            dest[StringTable.ReadString(19613)] = source[StringTable.ReadString(19613)];
            dest[StringTable.ReadString(19630)] = source[StringTable.ReadString(19630)];
        }

        // 滚动到第一行并选中第一个可见单元格
        private void ScrollToFirstVisibleCell()
        {
            // The grid may be touched from a worker thread; the call is re-posted to the grid's
            // thread and this call returns.
            if (dataGrid.InvokeRequired)
            {
                var _ = dataGrid.BeginInvoke((MethodInvoker)ScrollToFirstVisibleCell);
                return;
            }

            try
            {
                if (dataGrid.Rows.Count <= 0) return;
                // Stops when there are rows but none of them is visible.
                if (dataGrid.Rows.GetFirstRow(DataGridViewElementStates.Visible) < 0) return;
                // Scrolls to row 0 even when row 0 itself is not the first visible row.
                dataGrid.FirstDisplayedScrollingRowIndex = 0;

                // The current cell is put in the first visible column, since setting it to a
                // hidden cell is not allowed.
                var firstCol = dataGrid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
                if (firstCol != null)
                    dataGrid.CurrentCell = dataGrid.Rows[0].Cells[firstCol.Index];
            }
            catch (Exception)
            {
                // 忽略错误
            }
        }

        // 鼠标右键：
        //  - 在布尔列表头上弹出全选/清除菜单
        //  - 在单元格上弹出复制菜单
        private void OnGridRightClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var dgv = sender as System.Windows.Forms.DataGridView;
            if (e.Button != System.Windows.Forms.MouseButtons.Right) return;

            int rowIndex = dgv.HitTest(e.X, e.Y).RowIndex;
            int colIndex = dgv.HitTest(e.X, e.Y).ColumnIndex;

            // The select/clear menu appears only on the column header row (-1) of column 0, and
            // only if that column holds bools.
            if (rowIndex == -1 && colIndex == 0 && dgv.Columns[colIndex].ValueType == typeof(bool))
            {
                var headerMenu = new System.Windows.Forms.ContextMenu();
                var selectAllItem = new System.Windows.Forms.MenuItem(StringTable.ReadString(22071));
                var clearAllItem = new System.Windows.Forms.MenuItem(StringTable.ReadString(22092));
                // Each item carries the grid in Tag, so the shared click handler can find which
                // grid it came from.
                selectAllItem.Tag = dgv;
                selectAllItem.Click += OnContextMenuClick;
                clearAllItem.Tag = dgv;
                clearAllItem.Click += OnContextMenuClick;
                // With no rows the items are still shown but disabled.
                if (dgv.Rows.Count == 0)
                {
                    selectAllItem.Enabled = false;
                    clearAllItem.Enabled = false;
                }
                headerMenu.MenuItems.Add(selectAllItem);
                headerMenu.MenuItems.Add(clearAllItem);
                headerMenu.Show(dgv, new Point(e.X, e.Y));
                return;
            }

            if (rowIndex < 0 || colIndex < 0) return;

            // Right-clicking an unselected cell moves the current cell there, which replaces the
            // selection; right-clicking a cell already inside a multi-cell selection keeps that
            // selection for copying.
            if (!dgv[colIndex, rowIndex].Selected)
                dgv.CurrentCell = dgv[colIndex, rowIndex];
            // With at most one selected cell the clicked cell is made current again, so a
            // single-cell copy always uses the cell under the mouse.
            if (dgv.GetCellCount(System.Windows.Forms.DataGridViewElementStates.Selected) <= 1)
                dgv.CurrentCell = dgv[colIndex, rowIndex];

            var cellMenu = new System.Windows.Forms.ContextMenu();
            var copyItem = new System.Windows.Forms.MenuItem(StringTable.ReadString(11475));
            copyItem.Tag = dgv;
            copyItem.Click += OnContextMenuClick;
            cellMenu.MenuItems.Add(copyItem);
            cellMenu.Show(dgv, new Point(e.X, e.Y));
        }

        // 处理上下文菜单选项的点击：
        //  - 复制网格内容到剪贴板
        //  - 清除/全选标记列
        private void OnContextMenuClick(object sender, System.EventArgs e)
        {
            // The handler tells items apart only by their Text, so the keys 11475, 22071 and 22092
            // must match those used when the menus were built.
            var item = sender as System.Windows.Forms.MenuItem;
            var dgv = item.Tag as System.Windows.Forms.DataGridView;

            if (item.Text == StringTable.ReadString(11475))
            {
                // 复制单元格数据到剪贴板
                if (dgv.GetCellCount(System.Windows.Forms.DataGridViewElementStates.Selected) <= 0) return;
                try
                {
                    // GetClipboardContent copies the grid's selected cells; the clipboard can be
                    // held by another process, which surfaces as ExternalException.
                    System.Windows.Forms.Clipboard.SetDataObject(dgv.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException)
                {
                    var _ = System.Windows.Forms.MessageBox.Show(StringTable.ReadString(22117));
                }
                return;
            }

            if (item.Text == StringTable.ReadString(22071) || item.Text == StringTable.ReadString(22092))
            {
                // Select-all sets true, clear-all sets false.
                bool newVal = item.Text == StringTable.ReadString(22071);
                // The table is taken either directly from DataSource or through a BindingSource;
                // any other source makes the command do nothing.
                var dt = dgv.DataSource as System.Data.DataTable ?? (dgv.DataSource as System.Windows.Forms.BindingSource)?.DataSource as System.Data.DataTable;
                if (dt == null) return;
                // Iterates dt.Rows, not the view, so rows hidden by a filter are changed too.
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    row[StringTable.ReadString(19440)] = newVal;
                }
                dt.AcceptChanges();
                // ResetBindings(false) tells bound controls the values changed but the column
                // layout did not.
                bindingSource?.ResetBindings(false);
                // Called directly rather than through MarkRefreshPending, so the label updates at
                // once without the throttle.
                UpdateRowCount();
                ExportKml();
            }
        }

        // 处理单元格点击：
        //  - 如果点击的是“布尔列”，切换该单元格的值
        //  - 提交底层表的更改（AcceptChanges）
        private void OnCellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // 表头点击没有有效的列/行索引
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;

            var dgv = sender as System.Windows.Forms.DataGridView;
            if (dgv[e.ColumnIndex, e.RowIndex] != null)
            {
                // 布尔列：切换值并刷新统计标签
                if (dgv[e.ColumnIndex, e.RowIndex].ValueType == typeof(bool))
                {
                    // Any bool-typed cell is toggled, not only the flag column, and the table is
                    // committed right after.
                    dgv[e.ColumnIndex, e.RowIndex].Value = !(bool)dgv[e.ColumnIndex, e.RowIndex].Value;
                    unitTable.AcceptChanges();
                    // Unlike the bulk menu, a single toggle updates the count label through the
                    // throttled path.
                    MarkRefreshPending();
                    ExportKml();
                }
            }
        }

        public void ApplyConfiguration(RadioDiscoveryTool.IDASConfigurationItems config)
        {
            if (config == null) return;

            // 如果端口或比特率发生变化，则发生更改；以重新连接。
            bool portChange = configuration.IDASComPort != config.IDASComPort || configuration.IDASBaudRate != config.IDASBaudRate;
            if (portChange)
            {
                // 使用新配置生成配置对象
                configuration = new RadioDiscoveryTool.IDASConfigurationItems(config);

                // 清理当前相关的网格信息：
                //   1. 停止当前串口连接
                //   2. 清除已发现终端的缓存
                //   3. 清除绑定的表，准备接收新连接中的新数据
                comLink.Stop();
                // The device is marked offline; hasPortSelected is only raised here when a port
                // name is present and is never lowered.
                deviceOnline = false;
                if (!string.IsNullOrEmpty(configuration.IDASComPort))
                    hasPortSelected = true;
                // The history and the grid table are emptied so rows from the old connection do
                // not mix with new ones.
                history.Clear();
                unitTable.Clear();

                string newMsg = string.Format(StringTable.ReadString(22226), configuration.IDASComPort, configuration.IDASBaudRate);
                // The change is logged only while the form is visible.
                if (this.Visible) DailyFileLog.WriteLog(newMsg, Mode.Off);
            }
            else
            {
                // 将别名列表设定为源配置中的列表
                configuration.IDASUnitAliasList = new System.Collections.Generic.List<RadioDiscoveryTool.IDASAliasInfo>(config.IDASUnitAliasList);
                // Without a port change only the alias lists, the imperial flag and the three
                // column widths are taken from config; other settings keep their current values.
                configuration.IDASTalkGroupAliasList = new System.Collections.Generic.List<RadioDiscoveryTool.IDASAliasInfo>(config.IDASTalkGroupAliasList);
                configuration.DisplayAsImperialMeasurements = config.DisplayAsImperialMeasurements;

                configuration.TalkGroupColumnWidth = config.TalkGroupColumnWidth;
                configuration.UnitIdColumnWidth = config.UnitIdColumnWidth;
                configuration.RssiColumnWidth = config.RssiColumnWidth;
            }

            // A width of zero or less falls back to the default; e.g. a TalkGroupColumnWidth of 0
            // gives DefaultTalkGroupWidth.
            firstColumnWidth = configuration.TalkGroupColumnWidth > 0 ? configuration.TalkGroupColumnWidth : DefaultTalkGroupWidth;
            secondColumnWidth = configuration.UnitIdColumnWidth > 0 ? configuration.UnitIdColumnWidth : DefaultUnitIdWidth;
            rssiColumnWidth = configuration.RssiColumnWidth > 0 ? configuration.RssiColumnWidth : DefaultRssiWidth;
            ApplyColumnWidths();
            if (configuration.DisplayAsImperialMeasurements)
                unitsButton.Text = StringTable.ReadString(21100);
            else
                unitsButton.Text = StringTable.ReadString(21160);

            // Runs in both branches, after the unit setting is known, so the displayed rows match
            // the chosen measurement system.
            ConvertRowUnits();
            RefreshButtonState();
            UpdateStatusDisplay();
            MarkRefreshPending();
        }

        // 设置主窗体引用
        public void SetStatusReporter(MainForm parent)
        {
            mainForm = parent;
        }

        // 返回串口连接状态的辅助信息
        public (bool, bool, string) GetConnectionState()
        {
            // The tuple holds, in order, whether a port was selected, whether the device is
            // online, and the port name, or an empty string when there is no configuration.
            return (
                hasPortSelected,
                deviceOnline,
                configuration?.IDASComPort ?? string.Empty
            );
        }

        // 从字符串中解析别名：
        //  - 截取第一个分隔符之前的部分
        //  - 返回去掉首尾空白的别名
        private string ExtractBaseAlias(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            int separatorIndex = text.IndexOf(StringTable.ReadString(169));
            // Only a separator after position 0 splits the text; e.g. when the first separator is
            // at index 3 the first three characters, trimmed, are returned, while one at index 0
            // returns the whole trimmed text.
            if (separatorIndex > 0) return text.Substring(0, separatorIndex).Trim();
            return text.Trim();
        }

        // 将整数 talk group 编号格式化为字符串
        private string FormatId(int talkGroup)
        {
            // Gives the plain decimal form of the number with no alias lookup.
            return talkGroup.ToString();
        }

        // 查找 talk group 的别名：先查配置中的别名列表，再查字典
        private string GetTalkGroupAlias(int talkGroup)
        {
            string aliasName = null;
            // Configured aliases are matched by comparing their ID string with the decimal text of
            // the number.
            var talkGroupInfo = configuration.IDASTalkGroupAliasList.Find(x => x.ID == talkGroup.ToString());
            // An entry with an empty alias does not count as a match, so lookup falls through to
            // the talkGroupNames dictionary.
            if (talkGroupInfo != null && !string.IsNullOrEmpty(talkGroupInfo.Alias)) aliasName = talkGroupInfo.Alias;
            else talkGroupNames.TryGetValue(talkGroup, out aliasName);
            // When neither source has a name TryGetValue leaves null, and the caller gets an empty
            // string instead.
            return aliasName ?? string.Empty;
        }

        // 原样返回字符串
        private string PassThrough(string suid)
        {
            // Returns the argument unchanged, null included.
            return suid;
        }
    }
}
