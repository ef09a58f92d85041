using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AliasEditor
{
	public partial class MainForm3 : Form
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Laid out as the IDAS monitor (DiscoveryForm): toolbar on top, one tab with the unit grid,
		/// status strip below. The menu Tags are the ids the menu handlers compare.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MainForm3));
			this.statusStrip = new StatusStrip();
			this.comPortLabel = new ToolStripStatusLabel();
			this.linkStatusLabel = new ToolStripStatusLabel();
			this.statusLabel = new ToolStripStatusLabel();
			this.tabControl = new OwnerDrawTabControl();
			this.unitsTab = new TabPage();
			this.unitGrid = new DataGridView();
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
			this.filterButton = new ToolStripDropDownButton();
			this.showValidGpsItem = new ToolStripMenuItem();
			this.showAllItem = new ToolStripMenuItem();
			this.menuSeparator = new ToolStripSeparator();
			this.measurementButton = new ToolStripDropDownButton();
			this.imperialItem = new ToolStripMenuItem();
			this.metricItem = new ToolStripMenuItem();
			this.statusStrip.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.unitsTab.SuspendLayout();
			((ISupportInitialize)this.unitGrid).BeginInit();
			this.toolBar.SuspendLayout();
			base.SuspendLayout();
			// 
			// statusStrip
			// 
			this.statusStrip.ImageScalingSize = new Size(24, 24);
			this.statusStrip.Items.AddRange(new ToolStripItem[]
			{
				this.comPortLabel,
				this.linkStatusLabel,
				this.statusLabel
			});
			this.statusStrip.Location = new Point(0, 528);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Padding = new Padding(3, 0, 19, 0);
			this.statusStrip.Size = new Size(1067, 26);
			this.statusStrip.TabIndex = 2;
			// 
			// comPortLabel
			// 
			this.comPortLabel.Name = "comPortLabel";
			this.comPortLabel.Size = new Size(22, 20);
			this.comPortLabel.Text = "...";
			// 
			// linkStatusLabel
			// 
			this.linkStatusLabel.Name = "statusLabel2";
			this.linkStatusLabel.Size = new Size(86, 20);
			// 
			// statusLabel
			// 
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new Size(128, 20);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.unitsTab);
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
			this.tabControl.Location = new Point(0, 31);
			this.tabControl.Margin = new Padding(4);
			this.tabControl.Name = "columnLayout";
			this.tabControl.Padding = new Point(20, 5);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(1067, 497);
			this.tabControl.TabIndex = 5;
			// 
			// unitsTab
			// 
			this.unitsTab.Controls.Add(this.unitGrid);
			this.unitsTab.Location = new Point(4, 29);
			this.unitsTab.Margin = new Padding(4);
			this.unitsTab.Name = "unitsTab";
			this.unitsTab.Padding = new Padding(4);
			this.unitsTab.Size = new Size(1059, 464);
			this.unitsTab.TabIndex = 1;
			this.unitsTab.Text = "P25";
			this.unitsTab.UseVisualStyleBackColor = true;
			// 
			// unitGrid
			// 
			this.unitGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.unitGrid.Dock = DockStyle.Fill;
			this.unitGrid.Location = new Point(4, 4);
			this.unitGrid.Margin = new Padding(4);
			this.unitGrid.Name = "unitGrid";
			this.unitGrid.RowHeadersWidth = 51;
			this.unitGrid.Size = new Size(1051, 456);
			this.unitGrid.TabIndex = 0;
			// 
			// toolBar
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
				this.filterButton,
				this.menuSeparator,
				this.measurementButton
			});
			this.toolBar.Location = new Point(0, 0);
			this.toolBar.Name = "displayOptions";
			this.toolBar.Padding = new Padding(0, 0, 3, 0);
			this.toolBar.Size = new Size(1067, 31);
			this.toolBar.TabIndex = 4;
			// 
			// connectButton
			// 
			this.connectButton.BackColor = SystemColors.ControlLight;
			this.connectButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.connectButton.Font = new Font("Tahoma", 10f);
			this.connectButton.Name = "connectButton";
			this.connectButton.Size = new Size(78, 28);
			this.connectButton.Text = connectLabel;
			// 
			// connectSeparator
			// 
			this.connectSeparator.Name = "connectSeparator";
			this.connectSeparator.Size = new Size(6, 31);
			// 
			// modeButton
			// 
			this.modeButton.BackColor = SystemColors.ControlLight;
			this.modeButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.modeButton.ForeColor = Color.Maroon;
			this.modeButton.Name = "exportButton";
			this.modeButton.Size = new Size(135, 28);
			this.modeButton.Text = "Mode";
			// 
			// modeLabel
			// 
			this.modeLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.modeLabel.ForeColor = Color.Green;
			this.modeLabel.Name = "filterLabel";
			this.modeLabel.Size = new Size(75, 28);
			// 
			// exportSeparator
			// 
			this.exportSeparator.Name = "exportSeparator";
			this.exportSeparator.Size = new Size(6, 31);
			// 
			// settingsButton
			// 
			this.settingsButton.BackColor = SystemColors.ControlLight;
			this.settingsButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.settingsButton.Name = "settingsButton";
			this.settingsButton.Size = new Size(89, 28);
			this.settingsButton.Text = "Settings";
			// 
			// settingsSeparator
			// 
			this.settingsSeparator.Name = "settingsSeparator";
			this.settingsSeparator.Size = new Size(6, 31);
			// 
			// helpButton
			// 
			this.helpButton.BackColor = SystemColors.ControlLight;
			this.helpButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new Size(60, 28);
			this.helpButton.Text = "Help";
			// 
			// helpSeparator
			// 
			this.helpSeparator.Name = "helpSeparator";
			this.helpSeparator.Size = new Size(6, 31);
			// 
			// filterButton
			// 
			this.filterButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.filterButton.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.showValidGpsItem,
				this.showAllItem
			});
			this.filterButton.ImageTransparentColor = Color.Magenta;
			this.filterButton.Name = "filterButton";
			this.filterButton.Size = new Size(189, 28);
			// 
			// showValidGpsItem
			// 
			this.showValidGpsItem.Name = "showValidGpsItem";
			this.showValidGpsItem.Size = new Size(207, 28);
			this.showValidGpsItem.Tag = StringTable.ReadString(20753);
			this.showValidGpsItem.Text = validGpsUnitsOption;
			// 
			// showAllItem
			// 
			this.showAllItem.Name = "showAllItem";
			this.showAllItem.Size = new Size(207, 28);
			this.showAllItem.Tag = StringTable.ReadString(20699);
			this.showAllItem.Text = allUnitsOption;
			// 
			// menuSeparator
			// 
			this.menuSeparator.Name = "menuSeparator";
			this.menuSeparator.Size = new Size(6, 31);
			// 
			// measurementButton
			// 
			this.measurementButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.measurementButton.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.imperialItem,
				this.metricItem
			});
			this.measurementButton.ImageTransparentColor = Color.Magenta;
			this.measurementButton.Name = "measurementButton";
			this.measurementButton.Size = new Size(189, 28);
			// 
			// imperialItem
			// 
			this.imperialItem.Name = "imperialItem";
			this.imperialItem.Size = new Size(209, 28);
			this.imperialItem.Tag = StringTable.ReadString(21083);
			this.imperialItem.Text = imperialUnitsLabel;
			// 
			// metricItem
			// 
			this.metricItem.Name = "metricItem";
			this.metricItem.Size = new Size(209, 28);
			this.metricItem.Tag = StringTable.ReadString(21147);
			this.metricItem.Text = metricUnitsLabel;
			// 
			// MainForm3
			// 
			this.AutoScaleDimensions = new SizeF(8f, 16f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(1067, 554);
			base.Controls.Add(this.tabControl);
			base.Controls.Add(this.statusStrip);
			base.Controls.Add(this.toolBar);
			this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			this.Margin = new Padding(4);
			base.Name = "MainForm3";
			this.Text = "P25";
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.unitsTab.ResumeLayout(false);
			((ISupportInitialize)this.unitGrid).EndInit();
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
