using RadioDiscoveryTool;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace AliasEditor
{
	public partial class DiscoveryForm : Form
	{
		private string GetUnitAlias(string unitId)
		{
			ValueMatcher matcher = new ValueMatcher();
			matcher.valueToMatch = unitId;
			// Find returns the first alias entry the matcher accepts, or null when none does; a
			// later entry with the same unit never wins.
			IDASAliasInfo item = this.configuration.IDASUnitAliasList.Find(new Predicate<IDASAliasInfo>(matcher.MatchesValue));
			if (item != null)
			{
				if (!string.IsNullOrEmpty(item.Alias))
				{
					return item.Alias;
				}
			}
			// Missing entries and blank or null aliases both come back as an empty string, so
			// callers never get null.
			return string.Empty;
		}

		private void ResetColumnWidths()
		{
			// The widths are reset to the 115/55/65 defaults on every call, which undoes any value
			// stored in these fields earlier.
			this.firstColumnWidth = DefaultTalkGroupWidth;
			this.secondColumnWidth = DefaultUnitIdWidth;
			this.rssiColumnWidth = DefaultRssiWidth;
			// Each column is resized only if present, because the indexer by name returns null for
			// an unknown column and setting Width would throw.
			if (this.dataGrid.Columns.Contains("Device Key"))
			{
				this.dataGrid.Columns["Device Key"].Width = this.firstColumnWidth;
			}
			if (this.dataGrid.Columns.Contains("Calibration Value"))
			{
				this.dataGrid.Columns["Calibration Value"].Width = this.secondColumnWidth;
			}
			if (this.dataGrid.Columns.Contains("Serial Number"))
			{
				this.dataGrid.Columns["Serial Number"].Width = this.rssiColumnWidth;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Managed components are disposed only on an explicit Dispose call, not during
			// finalization.
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DiscoveryForm));
			this.statusStrip = new StatusStrip();
			this.comPortLabel = new ToolStripStatusLabel();
			this.connectionLabel = new ToolStripStatusLabel();
			this.statusLabel = new ToolStripStatusLabel();
			this.tabControl = new OwnerDrawTabControl();
			this.dataTabPage = new TabPage();
			this.dataGrid = new DataGridView();
			this.toolBar = new NoActivateToolStrip();
			this.connectButton = new ToolStripButton();
			this.connectSeparator = new ToolStripSeparator();
			this.modeButton = new ToolStripButton();
			this.modeLabel = new ToolStripLabel();
			this.exportSeparator = new ToolStripSeparator();
			this.settingsButton = new ToolStripButton();
			this.settingsSeparator = new ToolStripSeparator();
			this.helpButton = new ToolStripButton();
			this.helpSeparator = new ToolStripSeparator();
			this.displayUnitsDropDown = new ToolStripDropDownButton();
			this.validGpsMenuItem = new ToolStripMenuItem();
			this.allUnitsMenuItem = new ToolStripMenuItem();
			this.displayMenuSeparator = new ToolStripSeparator();
			this.unitsButton = new ToolStripDropDownButton();
			this.imperialMenuItem = new ToolStripMenuItem();
			this.metricMenuItem = new ToolStripMenuItem();
			this.statusStrip.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.dataTabPage.SuspendLayout();
			((ISupportInitialize)this.dataGrid).BeginInit();
			this.toolBar.SuspendLayout();
			base.SuspendLayout();
			// 
			// statusStrip1
			// 
			this.statusStrip.ImageScalingSize = new Size(24, 24);
			this.statusStrip.Items.AddRange(new ToolStripItem[]
			{
				this.comPortLabel,
				this.connectionLabel,
				this.statusLabel
			});
			this.statusStrip.Location = new Point(0, 528);
			this.statusStrip.Name = "statusStrip1";
			this.statusStrip.Padding = new Padding(3, 0, 19, 0);
			this.statusStrip.Size = new Size(1067, 26);
			this.statusStrip.TabIndex = 2;
			this.statusStrip.Text = "statusStrip1";
			// 
			// tsslbl_RADIO_CBSD_CONNECTION_STATUS
			// 
			this.comPortLabel.Name = "tsslbl_RADIO_CBSD_CONNECTION_STATUS";
			this.comPortLabel.Size = new Size(22, 20);
			this.comPortLabel.Text = "...";
			// 
			// tsslbl_RADIO_CBSD_CONNECTION_SERIAL
			// 
			this.connectionLabel.Name = "tsslbl_RADIO_CBSD_CONNECTION_SERIAL";
			this.connectionLabel.Size = new Size(86, 20);
			this.connectionLabel.Text = "tsslbl_RADIO_CBSD_CONNECTION_SERIAL";
			// 
			// tsslbl_RADIO_CBSD_CONNECTION_VIN
			// 
			this.statusLabel.Name = "tsslbl_RADIO_CBSD_CONNECTION_VIN";
			this.statusLabel.Size = new Size(128, 20);
			this.statusLabel.Text = "RADIO_CBSD_CONNECTION_VIN";
			// 
			// tbc_OCT_RADIOCBSD
			// 
			this.tabControl.Controls.Add(this.dataTabPage);
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
			this.tabControl.Location = new Point(0, 31);
			this.tabControl.Margin = new Padding(4);
			this.tabControl.Name = "tbc_OCT_RADIOCBSD";
			this.tabControl.Padding = new Point(20, 5);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(1067, 497);
			this.tabControl.TabIndex = 5;
			// 
			// tbpg_OCT_RADIOCBSD
			// 
			this.dataTabPage.Controls.Add(this.dataGrid);
			this.dataTabPage.Location = new Point(4, 29);
			this.dataTabPage.Margin = new Padding(4);
			this.dataTabPage.Name = "tbpg_OCT_RADIOCBSD";
			this.dataTabPage.Padding = new Padding(4);
			this.dataTabPage.Size = new Size(1059, 464);
			this.dataTabPage.TabIndex = 1;
			this.dataTabPage.Text = "CBSD";
			this.dataTabPage.UseVisualStyleBackColor = true;
			// 
			// dgv_OCT_RADIOCBSD
			// 
			this.dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGrid.Dock = DockStyle.Fill;
			this.dataGrid.Location = new Point(4, 4);
			this.dataGrid.Margin = new Padding(4);
			this.dataGrid.Name = "dgv_OCT_RADIOCBSD";
			this.dataGrid.RowHeadersWidth = 51;
			this.dataGrid.Size = new Size(1051, 456);
			this.dataGrid.TabIndex = 0;
			// 
			// ToolBar
			// 
			this.toolBar.Font = new Font("Tahoma", 10f);
			this.toolBar.ImageScalingSize = new Size(24, 24);
			this.toolBar.Items.AddRange(new ToolStripItem[]
			{
				this.connectButton,
				this.connectSeparator,
				this.modeButton,
				this.modeLabel,
				this.exportSeparator,
				this.settingsButton,
				this.settingsSeparator,
				this.helpButton,
				this.helpSeparator,
				this.displayUnitsDropDown,
				this.displayMenuSeparator,
				this.unitsButton
			});
			this.toolBar.Location = new Point(0, 0);
			this.toolBar.Name = "ToolBar";
			this.toolBar.Padding = new Padding(0, 0, 3, 0);
			this.toolBar.Size = new Size(1067, 31);
			this.toolBar.TabIndex = 4;
			this.toolBar.Text = "ToolBar";
			// 
			// tsbtn_OCT_RADIOCBSD_REFRESH
			// 
			this.connectButton.BackColor = SystemColors.ControlLight;
			this.connectButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.connectButton.Font = new Font("Tahoma", 10f);
			this.connectButton.Image = (Image)componentResourceManager.GetObject("tsbtn_OCT_RADIOCBSD_REFRESH.Image");
			this.connectButton.ImageTransparentColor = Color.Magenta;
			this.connectButton.Name = "tsbtn_OCT_RADIOCBSD_REFRESH";
			this.connectButton.Size = new Size(78, 28);
			this.connectButton.Text = "REFRESH";
			this.connectButton.ToolTipText = "Refresh any newly discorvered RDU devices";
			// 
			// tss_OCT_Seperator_01
			// 
			this.connectSeparator.Name = "tss_OCT_Seperator_01";
			this.connectSeparator.Size = new Size(6, 31);
			// 
			// tsbtn_OCT_RADIOCBSD_STARTCALIBRATION
			// 
			this.modeButton.BackColor = SystemColors.ControlLight;
			this.modeButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.modeButton.ForeColor = Color.Maroon;
			this.modeButton.Image = (Image)componentResourceManager.GetObject("tsbtn_OCT_RADIOCBSD_STARTCALIBRATION.Image");
			this.modeButton.ImageTransparentColor = Color.Magenta;
			this.modeButton.Name = "tsbtn_OCT_RADIOCBSD_STARTCALIBRATION";
			this.modeButton.Size = new Size(135, 28);
			this.modeButton.Text = "STARTCALIBRATION";
			this.modeButton.ToolTipText = "Start CBSD calibration process. This should only be used by the manufacturer";
			// 
			// tslbl_OCT_RADIOCBSD_COUNT
			// 
			this.modeLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.modeLabel.ForeColor = Color.Green;
			this.modeLabel.Name = "tslbl_OCT_RADIOCBSD_COUNT";
			this.modeLabel.Size = new Size(75, 28);
			this.modeLabel.Text = "UnitCount";
			// 
			// tss_OCT_Seperator_02
			// 
			this.exportSeparator.Name = "tss_OCT_Seperator_02";
			this.exportSeparator.Size = new Size(6, 31);
			// 
			// tsbtn_OCT_RADIOCBSD_CONFIGURELTE
			// 
			this.settingsButton.BackColor = SystemColors.ControlLight;
			this.settingsButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.settingsButton.Image = (Image)componentResourceManager.GetObject("tsbtn_OCT_RADIOCBSD_CONFIGURELTE.Image");
			this.settingsButton.ImageTransparentColor = Color.Magenta;
			this.settingsButton.Name = "tsbtn_OCT_RADIOCBSD_CONFIGURELTE";
			this.settingsButton.Size = new Size(89, 28);
			this.settingsButton.Text = "CONFIGURE";
			// 
			// tss_OCT_Seperator_03
			// 
			this.settingsSeparator.Name = "tss_OCT_Seperator_03";
			this.settingsSeparator.Size = new Size(6, 31);
			// 
			// tsbtn_OCT_RADIOCBSD_GPS_LTE
			// 
			this.helpButton.BackColor = SystemColors.ControlLight;
			this.helpButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.helpButton.Image = (Image)componentResourceManager.GetObject("tsbtn_OCT_RADIOCBSD_GPS_LTE.Image");
			this.helpButton.ImageTransparentColor = Color.Magenta;
			this.helpButton.Name = "tsbtn_OCT_RADIOCBSD_GPS_LTE";
			this.helpButton.Size = new Size(163, 28);
			this.helpButton.Text = "CONFIGURE GPS";
			// 
			// tss_OCT_Seperator_04
			// 
			this.helpSeparator.Name = "tss_OCT_Seperator_04";
			this.helpSeparator.Size = new Size(6, 31);
			// 
			// tsbtn_OCT_IDAS_TOOLS
			// 
			this.displayUnitsDropDown.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.displayUnitsDropDown.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.validGpsMenuItem,
				this.allUnitsMenuItem
			});
			this.displayUnitsDropDown.Image = (Image)componentResourceManager.GetObject("tsbtn_OCT_IDAS_TOOLS.Image");
			this.displayUnitsDropDown.ImageTransparentColor = Color.Magenta;
			this.displayUnitsDropDown.Name = "tsbtn_OCT_IDAS_TOOLS";
			this.displayUnitsDropDown.Size = new Size(89, 28);
			this.displayUnitsDropDown.Text = "IDAS TOOLS";
			this.displayUnitsDropDown.ToolTipText = "Open tools required uisng the IDAS";
			// 
			// tsmi_OCT_IDAS_AKLIAS
			// 
			this.validGpsMenuItem.Name = "tsmi_OCT_IDAS_AKLIAS";
			this.validGpsMenuItem.Size = new Size(207, 28);
			this.validGpsMenuItem.Tag = StringTable.ReadString(20753);
			this.validGpsMenuItem.Text = DisplayValidGpsText;
			// 
			// tsmi_OCT_IDAS_PROPAGATION
			// 
			this.allUnitsMenuItem.Name = "tsmi_OCT_IDAS_PROPAGATION";
			this.allUnitsMenuItem.Size = new Size(207, 28);
			this.allUnitsMenuItem.Tag = StringTable.ReadString(20699);
			this.allUnitsMenuItem.Text = DisplayAllText;
			// 
			// tss_OCT_Seperator_05
			// 
			this.displayMenuSeparator.Name = "tss_OCT_Seperator_05";
			this.displayMenuSeparator.Size = new Size(6, 31);
			// 
			// tsbtn_OCT_RDU_TOOLS
			// 
			this.unitsButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.unitsButton.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.imperialMenuItem,
				this.metricMenuItem
			});
			this.unitsButton.ImageTransparentColor = Color.Magenta;
			this.unitsButton.Name = "tsbtn_OCT_RDU_TOOLS";
			this.unitsButton.Size = new Size(189, 28);
			this.unitsButton.Text = "RDU MFG TOOLS";
			this.unitsButton.ToolTipText = "Open tools required uisng the RDU";
			// 
			// tsmi_OCT_RDU_IO
			// 
			this.imperialMenuItem.Name = "tsmi_OCT_RDU_IO";
			this.imperialMenuItem.Size = new Size(209, 28);
			this.imperialMenuItem.Tag = StringTable.ReadString(21083);
			this.imperialMenuItem.Text = ImperialUnitsText;
			// 
			// tsmi_OCT_RDU_MASTERLEVELOR
			// 
			this.metricMenuItem.Name = "tsmi_OCT_RDU_MASTERLEVELOR";
			this.metricMenuItem.Size = new Size(209, 28);
			this.metricMenuItem.Tag = StringTable.ReadString(21147);
			this.metricMenuItem.Text = MetricUnitsText;
			// 
			// OCT_RADIOCBSD_UI
			// 
			this.AutoScaleDimensions = new SizeF(8f, 16f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(1067, 554);
			base.Controls.Add(this.tabControl);
			base.Controls.Add(this.statusStrip);
			base.Controls.Add(this.toolBar);
			this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			this.Margin = new Padding(4);
			base.Name = "OCT_RADIOCBSD_UI";
			this.Text = "RDU Tool";
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.dataTabPage.ResumeLayout(false);
			((ISupportInitialize)this.dataGrid).EndInit();
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private string GetRowName(DataRow row)
		{
			return this.ExtractBaseAlias(row.Field<string>(StringTable.ReadString(4282)));
		}

		private void RefreshLayout()
		{
			// Checked state is applied before the count is updated so the count reflects the new
			// selection.
			this.ApplyCheckedState(true);
			this.UpdateRowCount();
		}

		private const int DefaultTalkGroupWidth = 115;

		private const int DefaultUnitIdWidth = 55;

		private const int DefaultRssiWidth = 65;

		private IContainer components = null;

		private StatusStrip statusStrip;

		private ToolStripStatusLabel statusLabel;

		private NoActivateToolStrip toolBar;

		private ToolStripButton connectButton;

		private ToolStripSeparator connectSeparator;

		private ToolStripButton modeButton;

		private ToolStripSeparator exportSeparator;

		private ToolStripButton settingsButton;

		private ToolStripSeparator settingsSeparator;

		private ToolStripButton helpButton;

		private ToolStripSeparator helpSeparator;

		private TabPage dataTabPage;

		private OwnerDrawTabControl tabControl;

		private DataGridView dataGrid;

		private ToolStripLabel modeLabel;

		private ToolStripMenuItem validGpsMenuItem;

		private ToolStripMenuItem allUnitsMenuItem;

		private ToolStripSeparator displayMenuSeparator;

		private ToolStripMenuItem imperialMenuItem;

		private ToolStripMenuItem metricMenuItem;
	}
}
