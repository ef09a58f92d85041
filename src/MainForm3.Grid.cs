/*
 * Applies P25 settings to the form, keeps the unit grid's row colours and count label current, and
 * handles the grid's right-click menus, checkbox toggles and small unit-ID and talk-group alias
 * helpers. SetConfiguration either resets the connection and tables or merges only display
 * settings, then marks a refresh as pending. RefreshIfDue later calls UpdateCountLabel once 50 ms
 * have passed since the last refresh. Shared state is configuration, unitTable, isRefreshPending
 * and lastRefreshTime. Checkbox toggles and the select-all menu both commit the table and call
 * ExportKml.
 */
using RadioDiscoveryTool;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Resources;
using System.Globalization;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Management;
using System.Reflection;

namespace AliasEditor
{
	public partial class MainForm3 : Form
	{
		#region Class Methods & Functions

		#region Configuration

		/// <summary>
		/// A null input is ignored. A changed port or baud rate replaces the whole configuration
		/// and resets connection state, logs and table. Otherwise only the alias lists, the
		/// measurement flag and the column widths are taken from the input, so the connection keeps
		/// running.
		/// </summary>
		public void SetConfiguration( P25ConfigurationItems InP25Configuration )
		{
			if( InP25Configuration == null )
				{ return; }

			if( configuration.P25ComPort != InP25Configuration.P25ComPort || configuration.P25BaudRate != InP25Configuration.P25BaudRate )
			{
				// The held object is rebuilt from the input through its constructor, replacing the
				// old configuration entirely.
				configuration = new P25ConfigurationItems( InP25Configuration );

				connection.Stop();

				deviceOnline = false;
				// An empty port leaves comPortConfigured at whatever value it already had; only a
				// non-empty port sets it.
				if( !String.IsNullOrEmpty( configuration.P25ComPort ) )
				{
					comPortConfigured = true;
				}

				// Clear things out if the user changed the port/baud rate
				logEntries.Clear();
				unitTable.Clear();

				String TextToShow = String.Empty;

				TextToShow = String.Format( StringTable.ReadString( 22226 ), configuration.P25ComPort, configuration.P25BaudRate );

				// The log line is written only while the form is visible.
				if( Visible == true )
				{
					DailyFileLog.WriteLog( TextToShow, Mode.Off );
				}
			}
			else
			{
				// New List instances are built, so the held configuration no longer shares these
				// list objects with the caller's configuration.
				configuration.P25UnitAliasList = new List<P25AliasInfo>( InP25Configuration.P25UnitAliasList );
				configuration.P25TalkGroupAliasList = new List<P25AliasInfo>( InP25Configuration.P25TalkGroupAliasList );

				configuration.DisplayAsImperialMeasurements = InP25Configuration.DisplayAsImperialMeasurements;
				configuration.TalkGroupColumnWidth = InP25Configuration.TalkGroupColumnWidth;
				configuration.UnitIdColumnWidth = InP25Configuration.UnitIdColumnWidth;
				configuration.RssiColumnWidth = InP25Configuration.RssiColumnWidth;
			}

			// A width of zero or less means unset, so the default is used; these widths land in
			// talkGroupWidth, unitIdWidth and rssiWidth, which ApplyColumnWidths then reads.
			talkGroupWidth = ( configuration.TalkGroupColumnWidth > 0 ? configuration.TalkGroupColumnWidth : DefaultTalkGroupWidth );
			unitIdWidth = ( configuration.UnitIdColumnWidth > 0 ? configuration.UnitIdColumnWidth : DefaultUnitIdWidth );
			rssiWidth = ( configuration.RssiColumnWidth > 0 ? configuration.RssiColumnWidth : DefaultRssiWidth );

			ApplyColumnWidths();

			// The button shows one of two strings chosen by the imperial flag.
			if( configuration.DisplayAsImperialMeasurements )
			{
				measurementButton.Text = StringTable.ReadString( 21100 );
			}
			else
			{
				measurementButton.Text = StringTable.ReadString( 21160 );
			}

			// Rows are reformatted and the status labels refreshed first. The count label itself
			// is left to the next RefreshIfDue through the pending flag.
			FormatUnitRows();

			RefreshPortStatus();
			RefreshStatusLabels();

			MarkRefreshPending();
		}

		#endregion // Configuration


		#region Background Communications and Updates

		public void SetDataSink( MainForm InDataSink )
		{
			dataSink = InDataSink;
		}

		#endregion // Background Communications and Updates


		#region DataGridView Modifiers

		/// <summary>
		/// Writes one record element with an ID attribute whose name depends on IsPlotNoGPSReport,
		/// then name, group, a nested time element, talkgroup and a nested coordinate element. The
		/// two closing calls at the end close the coordinate wrapper and then the record. The
		/// writer must already be positioned inside a parent element.
		/// </summary>
		private static void WriteAliasElement( XmlWriter InReportWriter, ExportRecord InExportRecord, Boolean IsPlotNoGPSReport )
		{
			InReportWriter.WriteStartElement( StringTable.ReadString( 21892 ) );
			InReportWriter.WriteAttributeString( ( IsPlotNoGPSReport ? StringTable.ReadString( 21831 ) : StringTable.ReadString( 21887 ) ), InExportRecord.UnitId );
			InReportWriter.WriteElementString( StringTable.ReadString( 21878 ), InExportRecord.Name );
			InReportWriter.WriteElementString( StringTable.ReadString( 21911 ), InExportRecord.Group );
			InReportWriter.WriteStartElement( StringTable.ReadString( 21934 ) );
			// Local serialization mode writes the time with the machine's UTC offset.
			InReportWriter.WriteElementString( StringTable.ReadString( 21953 ), XmlConvert.ToString( InExportRecord.Time, XmlDateTimeSerializationMode.Local ) );
			InReportWriter.WriteEndElement();
			InReportWriter.WriteElementString( StringTable.ReadString( 21962 ), InExportRecord.Talkgroup );
			InReportWriter.WriteStartElement( StringTable.ReadString( 21979 ) );
			// Invariant culture keeps a dot as the decimal separator in any locale. Longitude is
			// passed before latitude.
			InReportWriter.WriteElementString( StringTable.ReadString( 21990 ), string.Format( CultureInfo.InvariantCulture, StringTable.ReadString( 22013 ), InExportRecord.Longitude, InExportRecord.Latitude ) );
		   InReportWriter.WriteEndElement();
		   InReportWriter.WriteEndElement();
		}

		/// <summary>
		/// Throttles the count label: nothing happens unless a refresh is pending and at least 50
		/// ms have passed. For example, with the last refresh at t=0, a call at 30 ms returns, and
		/// the flag stays set so a call at 60 ms updates the label.
		/// </summary>
		private void RefreshIfDue()
		{
			if( isRefreshPending == false )
			{ return; }

			// Check to see if the grid has been updated
			if( DateTime.Now - lastRefreshTime < TimeSpan.FromMilliseconds( 50.0 ) )
			{ return; }

			UpdateCountLabel();
		}

		/// <summary>
		/// Row colour rule: red when the flag column is true, gray when latitude or longitude is
		/// blank or equals the placeholder text, white otherwise, including when the row or flag
		/// value is null.
		/// </summary>
		private static Color GetRowColor( DataGridViewRow InRow )
		{
			// Check for null  or empty values
			if( InRow == null || InRow.Cells[StringTable.ReadString( 19514 )].Value == null )
				{ return Color.White; }

			if( (Boolean)InRow.Cells[StringTable.ReadString( 19514 )].Value == true )
				{ return Color.Red; }

			// A null cell value becomes an empty string, which counts as a missing coordinate.
			String Latitude = InRow.Cells[StringTable.ReadString( 19463 )].Value?.ToString().Trim() ?? string.Empty;
			String Longitude = InRow.Cells[StringTable.ReadString( 19480 )].Value?.ToString().Trim() ?? string.Empty;
			if( ( Latitude == String.Empty || Latitude == StringTable.ReadString( 19499 ) ) ||
				( Longitude == String.Empty || Longitude == StringTable.ReadString( 19499 ) ) )
				{ return Color.Gray; }

			return Color.White;
		}

		/// <summary>
		/// Header cells (row -1) are skipped. The style is written only when the colour differs, so
		/// repeated per-cell formatting of an unchanged row assigns nothing.
		/// </summary>
		private void OnCellFormatting( Object eventSender, DataGridViewCellFormattingEventArgs eventArgs )
		{
			if( eventArgs.RowIndex < 0 )
				{ return; }

			var dataGridView = eventSender as DataGridView;
			DataGridViewRow rowObject = dataGridView.Rows[eventArgs.RowIndex];
			Color rowColor = GetRowColor( rowObject );

			if( rowObject.DefaultCellStyle.BackColor != rowColor )
			{
				rowObject.DefaultCellStyle.BackColor = rowColor;
			}
		}

		/// <summary>
		/// Colours every row after binding, because CellFormatting only fires for cells as they are
		/// displayed.
		/// </summary>
		private void OnDataBindingComplete( Object eventSender, DataGridViewBindingCompleteEventArgs eventArgs )
		{
			var dataGridView = eventSender as DataGridView;

			foreach( DataGridViewRow rowObject in dataGridView.Rows )
			{
				rowObject.DefaultCellStyle.BackColor = GetRowColor( rowObject );
			}
		}

		private void MarkRefreshPending()
		{
			isRefreshPending = true;
		}

		/// <summary>
		/// Calls from other threads are re-posted to the UI thread. The pending flag is cleared and
		/// the time stamped before counting, so RefreshIfDue waits another 50 ms.
		/// </summary>
		public void UpdateCountLabel()
		{
			if( InvokeRequired )
			{
				BeginInvoke( new MethodInvoker( UpdateCountLabel ) );
				return;
			}

			isRefreshPending = false;
			lastRefreshTime = DateTime.Now; // Push out the timer

				try
				{
					// DefaultView applies any row filter, so both counts cover only rows that pass
					// it, e.g. 3 checked of 10 shown. Any exception, such as a value that won't
					// cast to Boolean, leaves the previous label text.
					List<DataRowView> dataSource = unitTable.DefaultView.Cast<DataRowView>().ToList();
					var visibleCount = dataSource.Count( dataRow => (Boolean)dataRow.Row[StringTable.ReadString( 19440 )] == true );

					statusLabel.Text = string.Format( StringTable.ReadString( 22032 ), visibleCount, dataSource.Count );
				}
				catch( Exception )
				{}
		}

		/// <summary>
		/// First copies newRow's Boolean value into oldRow, then copies every unitTable column from
		/// oldRow to newRow. newRow therefore ends with oldRow's data but keeps its own selection
		/// value, and oldRow is modified too. Both rows need every unitTable column.
		/// </summary>
		private void CopyRowWithSelection( DataRow oldRow, DataRow newRow )
		{
			// Copy over what's needed
			oldRow[StringTable.ReadString( 19440 )] = newRow.Field<Boolean>( StringTable.ReadString( 19440 ) );
			foreach( DataColumn column in unitTable.Columns )
			{
				newRow[column.ColumnName] = oldRow[column.ColumnName];
			}
		}

		/// <summary>
		/// Copies nine named columns from oldRow to newRow and clears the flag column, so
		/// GetRowColor will not return red for the new row. The selection column is not touched, so
		/// newRow keeps its own value.
		/// </summary>
		private void CopyRowWithoutSelection( DataRow oldRow, DataRow newRow )
		{
			newRow[StringTable.ReadString( 19514 )] = false; // New data, assume it's good...
			newRow[StringTable.ReadString( 19533 )] = oldRow[StringTable.ReadString( 19533 )];
			newRow[StringTable.ReadString( 19554 )] = oldRow[StringTable.ReadString( 19554 )];
			newRow[StringTable.ReadString( 1139 )] = oldRow[StringTable.ReadString( 1139 )];
			newRow[StringTable.ReadString( 25265 )] = oldRow[StringTable.ReadString( 25265 )];
			newRow[StringTable.ReadString( 19604 )] = oldRow[StringTable.ReadString( 19604 )];
			newRow[StringTable.ReadString( 19463 )] = oldRow[StringTable.ReadString( 19463 )];
			newRow[StringTable.ReadString( 19480 )] = oldRow[StringTable.ReadString( 19480 )];
			newRow[StringTable.ReadString( 19613 )] = oldRow[StringTable.ReadString( 19613 )];
			newRow[StringTable.ReadString( 19630 )] = oldRow[StringTable.ReadString( 19630 )];
		}

	   
		/// <summary>
		/// Re-posts to the grid's thread if needed. It acts only when a visible row exists,
		/// scrolling to row 0 and making the first visible column of row 0 current. Any exception
		/// from the grid is swallowed and the scroll position stays as it was.
		/// </summary>
		private void ResetGridScroll()
		{
			if( unitGrid.InvokeRequired )
			{
				unitGrid.BeginInvoke( new MethodInvoker( ResetGridScroll ) );
				return;
			}

			try
			{
				Int32 FirstVisibleIndex = -1;

				if( unitGrid.Rows.Count > 0 )
				{
					FirstVisibleIndex = unitGrid.Rows.GetFirstRow( DataGridViewElementStates.Visible );

					if( FirstVisibleIndex >= 0 )
					{
						unitGrid.FirstDisplayedScrollingRowIndex = 0;
						DataGridViewColumn dataGridViewColumn = unitGrid.Columns.GetFirstColumn( DataGridViewElementStates.Visible );
						if( dataGridViewColumn != null )
						{
							unitGrid.CurrentCell = unitGrid.Rows[0].Cells[dataGridViewColumn.Index];
						} 
					}
				}
			}
			catch ( Exception )
			{}
		}

		/// <summary>
		/// Handles right-clicks only, and every menu item carries the grid in its Tag for
		/// OnContextMenuClick. The header of column 0 gets Select all and Deselect all items when
		/// that column is Boolean, disabled on an empty grid. Any other cell gets a single Copy
		/// item.
		/// </summary>
		private void ShowGridContextMenu( Object eventSender, MouseEventArgs eventArgs )
		{
			DataGridView InDataGridView = eventSender as DataGridView;
			if( eventArgs.Button == MouseButtons.Right )
			{
				Int32 RowIndex = InDataGridView.HitTest( eventArgs.X, eventArgs.Y ).RowIndex;
				Int32 ColumnIndex = InDataGridView.HitTest( eventArgs.X, eventArgs.Y ).ColumnIndex;

				// The user right-clicked on the cell or column header, do a special select all
				if( RowIndex == -1 && ColumnIndex == 0 )
				{
					if( InDataGridView.Columns[ColumnIndex].ValueType == typeof( Boolean ) )
					{
						ContextMenu SpecialContextMenu = new ContextMenu();
						MenuItem SelectAllValuesMenuItem = new MenuItem( StringTable.ReadString( 22071 ) );
						MenuItem DeselectAllValuesMenuItem = new MenuItem( StringTable.ReadString( 22092 ) );

						SelectAllValuesMenuItem.Tag = InDataGridView;
						SelectAllValuesMenuItem.Click += new EventHandler( OnContextMenuClick );
						DeselectAllValuesMenuItem.Tag = InDataGridView;
						DeselectAllValuesMenuItem.Click += new EventHandler( OnContextMenuClick );

						if( InDataGridView.Rows.Count == 0 )
						{
							SelectAllValuesMenuItem.Enabled = false;
							DeselectAllValuesMenuItem.Enabled = false;
						}

						SpecialContextMenu.MenuItems.Add( SelectAllValuesMenuItem );
						SpecialContextMenu.MenuItems.Add( DeselectAllValuesMenuItem );

						SpecialContextMenu.Show( InDataGridView, new Point( eventArgs.X, eventArgs.Y ) );
					}
					// A header click on a non-Boolean column 0 shows no menu.
					return;
				}

				// Other headers and empty grid area are ignored.
				if( RowIndex < 0 || ColumnIndex < 0 )
					{ return; }

				// Right-clicking an unselected cell moves to it. Right-clicking inside an existing
				// multi-cell selection keeps that selection, so Copy takes every selected cell.
				if( !InDataGridView[ColumnIndex, RowIndex].Selected )
				{
					InDataGridView.CurrentCell = InDataGridView[ColumnIndex, RowIndex];
				}

				if( InDataGridView.GetCellCount( DataGridViewElementStates.Selected ) <= 1 )
				{
					InDataGridView.CurrentCell = InDataGridView[ColumnIndex, RowIndex];
				}

				ContextMenu TempContext = new ContextMenu();
				MenuItem CopyMenuItem = new MenuItem( StringTable.ReadString( 11475 ) );

				CopyMenuItem.Tag = InDataGridView;
				CopyMenuItem.Click += new EventHandler( OnContextMenuClick );

				TempContext.MenuItems.Add( CopyMenuItem );

				TempContext.Show( InDataGridView, new Point( eventArgs.X, eventArgs.Y ) );
			}
		}

		/// <summary>
		/// Chooses the action by comparing the item text with the same strings used to build the
		/// menus. Copy puts the selected cells on the clipboard and shows a message if the
		/// clipboard throws. Select and deselect set the Boolean column on every row, commit,
		/// rebind, update the label at once and call ExportKml.
		/// </summary>
		private void OnContextMenuClick( Object eventSender, EventArgs eventArgs )
		{
			var contextMenuItem = eventSender as MenuItem;
			var dataGridView = contextMenuItem.Tag as DataGridView;

			if( contextMenuItem.Text == StringTable.ReadString( 11475 ) && dataGridView.GetCellCount( DataGridViewElementStates.Selected ) > 0 )
			{
				try
				{
					Clipboard.SetDataObject( dataGridView.GetClipboardContent() );
				}
				catch( ExternalException )
				{
					MessageBox.Show( StringTable.ReadString( 22117 ) );
				}
			}
			else if( contextMenuItem.Text == StringTable.ReadString( 22071 ) || contextMenuItem.Text == StringTable.ReadString( 22092 ) )
			{
				// This will be slow on a large list but it's unavoidable due to the data being a data table here...
				Boolean SelectItem = contextMenuItem.Text == StringTable.ReadString( 22071 );

				DataTable DataTableRef = dataGridView.DataSource as DataTable;

				// Cross check if the major table is null, if so try the data-bound properties
				if( DataTableRef == null )
				{
					// Handles a grid bound through a BindingSource whose own source is the
					// DataTable.
					DataTableRef = ( dataGridView.DataSource as BindingSource )?.DataSource as DataTable;
				}

				if( DataTableRef == null )
					{ return; }

				// Iterates DataTable.Rows, so rows hidden by a view filter are changed as well.
				foreach( DataRow rowObject in DataTableRef.Rows )
				{
					rowObject[StringTable.ReadString( 19440 )] = SelectItem;
				}

				DataTableRef.AcceptChanges();

				if( aliasBindingSource != null )
				{
					aliasBindingSource.ResetBindings( false );
				}

				UpdateCountLabel();
				ExportKml();
			}
		}

		/// <summary>
		/// Inverts a clicked Boolean cell and commits it with AcceptChanges. The label refresh is
		/// only marked as pending, so RefreshIfDue applies it later, while ExportKml runs
		/// immediately.
		/// </summary>
		private void ToggleBoolCell( Object eventSender, DataGridViewCellEventArgs eventArgs )
		{
			if( eventArgs.ColumnIndex < 0 || eventArgs.RowIndex < 0 )
			{
				return;
			}

			var dataGridView = eventSender as DataGridView;

			// See if the user selected a checkbox for the row
			if( dataGridView[eventArgs.ColumnIndex, eventArgs.RowIndex] != null )
			{
				if( dataGridView[eventArgs.ColumnIndex, eventArgs.RowIndex].ValueType == typeof( Boolean ) )
				{
					dataGridView[eventArgs.ColumnIndex, eventArgs.RowIndex].Value = !(Boolean)dataGridView[eventArgs.ColumnIndex, eventArgs.RowIndex].Value;
					unitTable.AcceptChanges();
					MarkRefreshPending();
					ExportKml();
				}
			}
		}

		#endregion // DataGridView Modifiers


		#region Misc. 

		/// <summary>
		/// Null or empty input returns empty. Text is cut at the first marker only when the marker
		/// appears after position 0. For example, "  1234&lt;marker&gt;note" gives "1234", while
		/// input that starts with the marker is returned whole, only trimmed.
		/// </summary>
		private String StripComment( String InUnitId )
		{
			if( String.IsNullOrEmpty( InUnitId ) )
				{ return String.Empty; }

			var UnitId = String.Empty;
			var Position = InUnitId.IndexOf( StringTable.ReadString( 169 ) );
			if( Position > 0 )
			{
				UnitId = InUnitId.Substring( 0, Position ).Trim();
			}
			else
			{
				UnitId = InUnitId.Trim();
			}

			return UnitId;
		}

		private String IdToString( Int32 P25TalkGroupId )
		{
			return System.Convert.ToString( P25TalkGroupId );
		}

		/// <summary>
		/// Looks first for a configured talk-group entry whose ID string equals the number's text,
		/// and a non-empty alias there wins. Otherwise aliasCache is tried, and a miss in both
		/// returns an empty string. For example, 101 with a configured entry "101" but a blank
		/// alias falls back to the cache.
		/// </summary>
		private String ResolveAlias( Int32 P25TalkGroupId )
		{
			var Lookup = new { P25TalkGroupId };
			String FoundAlias = null;

			P25AliasInfo TempAliasInfo = configuration.P25TalkGroupAliasList.Find( singlerecord => singlerecord.ID == Lookup.P25TalkGroupId.ToString() );
			if( TempAliasInfo != null && !String.IsNullOrEmpty( TempAliasInfo.Alias ) )
			{
				FoundAlias = TempAliasInfo.Alias;
			}
			else
			{
				aliasCache.TryGetValue( Lookup.P25TalkGroupId, out FoundAlias );
			}

			return ( FoundAlias ?? String.Empty );
		}

		/// <summary>
		/// Returns the unit ID unchanged.
		/// </summary>
		private String PassThrough( String InUnitId )
		{
			return InUnitId;
		}

		#endregion // Misc.

		#endregion // Class Methods & Functions
	}
}
