using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AliasEditor
{
	public partial class AliasEditorForm : Form
	{
		public bool AutoDetectRadioDirectory;

		public bool UseRadioIdInFileName;

		public bool UseLocalTime;

		public bool UseKmlPresetLocation;

		public bool UseKmzPresetLocation;

		public bool DisplayRxVolumeAsPercentage;

		public bool DisplayAsImperialMeasurements;

		public string KmlFileLocation;

		public string KmzFileLocation;

		public int LteBaudRate;

		public string SelectedComPort;

		public int ModeSelection;

		private ResultsGridControl lteAliasGrid;

		private ResultsGridControl lteStatusGrid;

		private ResultsGridControl satAliasTable;

		private ResultsGridControl p25Grid;

		private ResultsGridControl p25TalkGroupTable;

		private ResultsGridControl idasUnitAliasTable;

		private ResultsGridControl idasTalkGroupTable;

		private List<ExtendedAliasRecord> aliasRecords;

		private List<SimpleAliasRecord> statusMessages;

		private DistanceUnit radioType;

		private RadioDiscoveryTool.LTEConfigurationItems lteConfig;

		private RadioDiscoveryTool.SATConfigurationItems satConfig;

		private RadioDiscoveryTool.P25ConfigurationItems p25Config;

		private RadioDiscoveryTool.IDASConfigurationItems idasConfig;

		public int[] BaudRates = new int[]
		{
			4800,
			9600,
			19200
		};

		private Dictionary<string, string> comPortMap;

		private bool isLoaded;

		private ToolTip hintTooltip;

		private IContainer components;

		private Button okButton;

		private Button cancelButton;

		private CheckBox autoDetectRadioDirectoryCheck;

		private CheckBox useRadioIdInFileNameCheck;

		private GroupBox groupAlpha;

		private GroupBox groupBeta;

		private CheckBox useLocalTimeCheck;

		private Button kmlBrowseButton;

		private TextBox kmlFolderBox;

		private Label primaryLabel;

		private CheckBox kmlPresetCheck;

		private Panel panelAlpha;

		private GroupBox groupGamma;

		private Label labelAlpha;

		private Label labelBeta;

		private ComboBox lteBaudCombo;

		private ComboBox lteComPortCombo;

		private GroupBox groupDelta;

		private GroupBox groupEpsilon;

		private RadioButton customModeOffRadio;

		private RadioButton customModeOnRadio;

		private GroupBox groupZeta;

		private RadioButton altModeOnRadio;

		private RadioButton altModeOffRadio;

		private CheckBox kmzPresetCheck;

		private Button kmzBrowseButton;

		private TextBox kmzFolderBox;

		private Label secondaryLabel;

		private GroupBox modeGroup;

		private RadioButton modeTwoRadio;

		private RadioButton modeOneRadio;

		private TabControl mainTabs;

		private TabPage tabPageOne;

		private TabPage tabPageTwo;

		private Panel panelBeta;

		private Panel panelGamma;

		private GroupBox groupEta;

		private GroupBox groupTheta;

		private GroupBox groupIota;

		private BufferedTablePanel primaryEditor;

		private Label labelGamma;

		private Label labelDelta;

		private Label labelEpsilon;

		private Label labelZeta;

		private TextBox hostBox;

		private TextBox lteGpsUdpPortTextBox;

		private TextBox lteGpsUserNameTextBox;

		private TextBox lteGpsPasswordTextBox;

		private TabPage tabPageThree;

		private Panel panelDelta;

		private GroupBox groupKappa;

		private GroupBox groupLambda;

		private BufferedTablePanel secondaryEditor;

		private Label labelEta;

		private TextBox ipAddressBox;

		private RadioButton ipAddressRadio;

		private Label labelTheta;

		private Label labelIota;

		private ComboBox satBaudCombo;

		private ComboBox satComPortCombo;

		private RadioButton satSerialRadio;

		private Label labelKappa;

		private TextBox ipPortBox;

		private Button applyTertiaryButton;

		private TabPage tabPageFour;

		private Panel panelEpsilon;

		private GroupBox groupMu;

		private RadioButton radioGamma;

		private ComboBox p25BaudCombo;

		private ComboBox p25ComPortCombo;

		private Label labelLambda;

		private Label labelMu;

		private GroupBox groupNu;

		private GroupBox groupXi;

		private Button applyQuaternaryButton;

		private TabPage tabPageFive;

		private Panel panelZeta;

		private GroupBox groupOmicron;

		private RadioButton radioDelta;

		private ComboBox baudRateBox;

		private ComboBox comPortBox;

		private Label labelNu;

		private Label labelXi;

		private GroupBox groupPi;

		private GroupBox groupRho;

		public AliasEditorForm()
		{
			InitializeComponent();
			Text = StringTable.ReadString(10031);
			Load += TabModeChanged;
			FormClosing += ValidateAndSaveOnClose;
			hintTooltip = new ToolTip();
			comPortMap = new Dictionary<string, string>();
			autoDetectRadioDirectoryCheck.Click += OnAutoDetectRadioDirectoryClicked;
			useLocalTimeCheck.Click += OnUseLocalTimeClicked;
			useRadioIdInFileNameCheck.Click += OnUseRadioIdInFileNameClicked;
			kmlPresetCheck.Click += OnKmlPresetClicked;
			kmzPresetCheck.Click += OnKmzPresetClicked;
			altModeOffRadio.Click += OnAltModeUnchecked;
			altModeOnRadio.Click += OnAltModeChecked;
			customModeOnRadio.Click += OnCustomModeChecked;
			customModeOffRadio.Click += OnCustomModeUnchecked;
			kmlBrowseButton.Click += OnKmlBrowseClicked;
			kmzBrowseButton.Click += OnKmzBrowseClicked;
			modeOneRadio.Click += OnModeOneSelected;
			modeTwoRadio.Click += OnModeTwoSelected;
			lteBaudCombo.SelectedIndexChanged += OnLteBaudIndexChanged;
			lteComPortCombo.SelectedIndexChanged += UpdateSelectedPortKey;
			kmlFolderBox.MouseHover += ShowKmlFolderTooltip;
			kmzFolderBox.MouseHover += ShowKmzFolderTooltip;
			lteComPortCombo.MouseHover += ShowComboTooltip;
			lteConfig = new RadioDiscoveryTool.LTEConfigurationItems();
			satConfig = new RadioDiscoveryTool.SATConfigurationItems();
			p25Config = new RadioDiscoveryTool.P25ConfigurationItems();
			idasConfig = new RadioDiscoveryTool.IDASConfigurationItems();
			lteGpsUdpPortTextBox.TextChanged += FilterNumericText;
			lteGpsUdpPortTextBox.KeyPress += AllowDigitsOnly;
			satBaudCombo.SelectedIndexChanged += OnSatBaudChanged;
			satComPortCombo.SelectedIndexChanged += OnSatPortChanged;
			p25ComPortCombo.SelectedIndexChanged += OnP25PortChanged;
			p25BaudCombo.SelectedIndexChanged += OnP25BaudChanged;
			comPortBox.SelectedIndexChanged += OnIdasPortChanged;
			baudRateBox.SelectedIndexChanged += OnIdasBaudChanged;
		}

		public DistanceUnit RadioType
		{
			set
			{
				radioType = value;
			}
		}

		public RadioDiscoveryTool.LTEConfigurationItems LteConfiguration
		{
			get
			{
				return lteConfig;
			}
			set
			{
				lteConfig.CopyLteSettingsFrom(value);
			}
		}

		public RadioDiscoveryTool.SATConfigurationItems SatConfiguration
		{
			get
			{
				return satConfig;
			}
			set
			{
				satConfig = new RadioDiscoveryTool.SATConfigurationItems(value);
			}
		}

		public RadioDiscoveryTool.P25ConfigurationItems P25Configuration
		{
			get
			{
				return p25Config;
			}
			set
			{
				p25Config = new RadioDiscoveryTool.P25ConfigurationItems(value);
			}
		}

		public RadioDiscoveryTool.IDASConfigurationItems IdasConfig
		{
			get
			{
				return idasConfig;
			}
			set
			{
				idasConfig = new RadioDiscoveryTool.IDASConfigurationItems(value);
			}
		}

		private void OnModeTwoSelected(object sender, EventArgs e)
		{
			if (modeTwoRadio.Checked)
			{
				ModeSelection = 2;
			}
		}

		private void OnModeOneSelected(object sender, EventArgs e)
		{
			if (modeOneRadio.Checked)
			{
				ModeSelection = 1;
			}
		}

		private void ShowComboTooltip(object sender, EventArgs e)
		{
			string text = string.Format(StringTable.ReadString(274), lteComPortCombo.GetItemText(lteComPortCombo.SelectedItem));
			hintTooltip.Show(text, lteComPortCombo);
		}

		private void ShowKmzFolderTooltip(object sender, EventArgs e)
		{
			string text = string.Format(StringTable.ReadString(274), kmzFolderBox.Text);
			hintTooltip.Show(text, kmzFolderBox);
		}

		private void ShowKmlFolderTooltip(object sender, EventArgs e)
		{
			string text = string.Format(StringTable.ReadString(274), kmlFolderBox.Text);
			hintTooltip.Show(text, kmlFolderBox);
		}

		private void FilterNumericText(object sender, EventArgs e)
		{
			TextBox textBox = (TextBox)sender;
			char[] array = textBox.Text.ToCharArray();
			foreach (char c in array)
			{
				if (!char.IsNumber(c))
				{
					int num = textBox.Text.IndexOf(c);
					if (num >= 0)
					{
						textBox.Text = textBox.Text.Remove(num, 1);
					}
				}
			}
		}

		private void AllowDigitsOnly(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\b' || char.IsNumber(e.KeyChar))
			{
				e.Handled = false;
				return;
			}
			e.Handled = true;
		}

		private void UpdateSelectedPortKey(object sender, EventArgs e)
		{
			string itemText = lteComPortCombo.GetItemText(lteComPortCombo.SelectedItem);
			if (comPortMap.Count > 0)
			{
				foreach (KeyValuePair<string, string> item in comPortMap)
				{
					if (item.Key == itemText || item.Value == itemText)
					{
						SelectedComPort = item.Key;
					}
				}
			}
		}

		private void OnLteBaudIndexChanged(object sender, EventArgs e)
		{
			LteBaudRate = BaudRates[lteBaudCombo.SelectedIndex];
		}

		private void OnSatPortChanged(object sender, EventArgs e)
		{
			string itemText = satComPortCombo.GetItemText(satComPortCombo.SelectedItem);
			if (comPortMap.Count > 0)
			{
				foreach (KeyValuePair<string, string> item in comPortMap)
				{
					if (item.Key == itemText || item.Value == itemText)
					{
						satConfig.SATComPort = item.Key;
					}
				}
			}
		}

		private void OnSatBaudChanged(object sender, EventArgs e)
		{
			satConfig.SATBaudRate = BaudRates[satBaudCombo.SelectedIndex];
		}

		private void OnP25PortChanged(object sender, EventArgs e)
		{
			string itemText = p25ComPortCombo.GetItemText(p25ComPortCombo.SelectedItem);
			if (comPortMap.Count > 0)
			{
				foreach (KeyValuePair<string, string> item in comPortMap)
				{
					if (item.Key == itemText || item.Value == itemText)
					{
						p25Config.P25ComPort = item.Key;
					}
				}
			}
		}

		private void OnP25BaudChanged(object sender, EventArgs e)
		{
			p25Config.P25BaudRate = BaudRates[p25BaudCombo.SelectedIndex];
		}

		private void OnIdasPortChanged(object sender, EventArgs e)
		{
			string itemText = comPortBox.GetItemText(comPortBox.SelectedItem);
			if (comPortMap.Count > 0)
			{
				foreach (KeyValuePair<string, string> item in comPortMap)
				{
					if (item.Key == itemText || item.Value == itemText)
					{
						idasConfig.IDASComPort = item.Key;
					}
				}
			}
		}

		private void OnIdasBaudChanged(object sender, EventArgs e)
		{
			idasConfig.IDASBaudRate = BaudRates[baudRateBox.SelectedIndex];
		}

		private void OnCustomModeUnchecked(object sender, EventArgs e)
		{
			if (customModeOffRadio.Checked)
			{
				DisplayAsImperialMeasurements = false;
			}
		}

		private void OnCustomModeChecked(object sender, EventArgs e)
		{
			if (customModeOnRadio.Checked)
			{
				DisplayAsImperialMeasurements = true;
			}
		}

		private void OnAltModeChecked(object sender, EventArgs e)
		{
			if (altModeOnRadio.Checked)
			{
				DisplayRxVolumeAsPercentage = true;
			}
		}

		private void OnAltModeUnchecked(object sender, EventArgs e)
		{
			if (altModeOffRadio.Checked)
			{
				DisplayRxVolumeAsPercentage = false;
			}
		}

		private void OnKmzPresetClicked(object sender, EventArgs e)
		{
			UseKmzPresetLocation = kmzPresetCheck.Checked;
		}

		private void OnKmlPresetClicked(object sender, EventArgs e)
		{
			UseKmlPresetLocation = kmlPresetCheck.Checked;
		}

		private void OnKmzBrowseClicked(object sender, EventArgs e)
		{
			kmzFolderBox.Text = BrowseForFolder(kmzFolderBox.Text.Trim());
			kmzPresetCheck.Checked = true;
			UseKmzPresetLocation = true;
		}

		private void OnKmlBrowseClicked(object sender, EventArgs e)
		{
			kmlFolderBox.Text = BrowseForFolder(kmlFolderBox.Text.Trim());
			kmlPresetCheck.Checked = true;
			UseKmlPresetLocation = true;
		}

		/// <summary>
		/// Builds the five pages: general options, folders and radio port (One), LTE (Two), SAT
		/// (Three), P25 (Four) and IDAS (Five). The grids are added to their group boxes when the
		/// form loads.
		/// </summary>
		private void InitializeComponent()
		{
			mainTabs = new TabControl();
			tabPageOne = new TabPage();
			tabPageTwo = new TabPage();
			tabPageThree = new TabPage();
			tabPageFour = new TabPage();
			tabPageFive = new TabPage();
			groupAlpha = new GroupBox();
			autoDetectRadioDirectoryCheck = new CheckBox();
			useRadioIdInFileNameCheck = new CheckBox();
			useLocalTimeCheck = new CheckBox();
			groupBeta = new GroupBox();
			kmlPresetCheck = new CheckBox();
			kmlFolderBox = new TextBox();
			kmlBrowseButton = new Button();
			kmzPresetCheck = new CheckBox();
			kmzFolderBox = new TextBox();
			kmzBrowseButton = new Button();
			groupGamma = new GroupBox();
			lteComPortCombo = new ComboBox();
			lteBaudCombo = new ComboBox();
			modeGroup = new GroupBox();
			modeOneRadio = new RadioButton();
			modeTwoRadio = new RadioButton();
			groupZeta = new GroupBox();
			altModeOnRadio = new RadioButton();
			altModeOffRadio = new RadioButton();
			groupEpsilon = new GroupBox();
			customModeOnRadio = new RadioButton();
			customModeOffRadio = new RadioButton();
			groupIota = new GroupBox();
			hostBox = new TextBox();
			lteGpsUdpPortTextBox = new TextBox();
			lteGpsUserNameTextBox = new TextBox();
			lteGpsPasswordTextBox = new TextBox();
			groupTheta = new GroupBox();
			groupEta = new GroupBox();
			groupLambda = new GroupBox();
			satSerialRadio = new RadioButton();
			satComPortCombo = new ComboBox();
			satBaudCombo = new ComboBox();
			ipAddressRadio = new RadioButton();
			ipAddressBox = new TextBox();
			ipPortBox = new TextBox();
			groupKappa = new GroupBox();
			groupMu = new GroupBox();
			p25ComPortCombo = new ComboBox();
			p25BaudCombo = new ComboBox();
			groupXi = new GroupBox();
			groupNu = new GroupBox();
			groupOmicron = new GroupBox();
			comPortBox = new ComboBox();
			baudRateBox = new ComboBox();
			groupRho = new GroupBox();
			groupPi = new GroupBox();
			okButton = new Button();
			cancelButton = new Button();
			SuspendLayout();
			// general page: options, preset folders, radio serial port and baud, modes
			autoDetectRadioDirectoryCheck.Location = new System.Drawing.Point(16, 20);
			useRadioIdInFileNameCheck.Location = new System.Drawing.Point(16, 44);
			useLocalTimeCheck.Location = new System.Drawing.Point(16, 68);
			groupAlpha.Controls.AddRange(new Control[] { autoDetectRadioDirectoryCheck, useRadioIdInFileNameCheck, useLocalTimeCheck });
			groupAlpha.Location = new System.Drawing.Point(8, 8);
			groupAlpha.Size = new System.Drawing.Size(580, 96);
			kmlPresetCheck.Location = new System.Drawing.Point(16, 20);
			kmlPresetCheck.Size = new System.Drawing.Size(20, 24);
			kmlFolderBox.Location = new System.Drawing.Point(40, 22);
			kmlFolderBox.Size = new System.Drawing.Size(440, 20);
			kmlBrowseButton.Location = new System.Drawing.Point(490, 20);
			kmzPresetCheck.Location = new System.Drawing.Point(16, 50);
			kmzPresetCheck.Size = new System.Drawing.Size(20, 24);
			kmzFolderBox.Location = new System.Drawing.Point(40, 52);
			kmzFolderBox.Size = new System.Drawing.Size(440, 20);
			kmzBrowseButton.Location = new System.Drawing.Point(490, 50);
			groupBeta.Controls.AddRange(new Control[] { kmlPresetCheck, kmlFolderBox, kmlBrowseButton, kmzPresetCheck, kmzFolderBox, kmzBrowseButton });
			groupBeta.Location = new System.Drawing.Point(8, 110);
			groupBeta.Size = new System.Drawing.Size(580, 84);
			lteComPortCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			lteComPortCombo.Location = new System.Drawing.Point(16, 24);
			lteComPortCombo.Size = new System.Drawing.Size(300, 21);
			lteBaudCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			lteBaudCombo.Location = new System.Drawing.Point(330, 24);
			lteBaudCombo.Size = new System.Drawing.Size(120, 21);
			groupGamma.Controls.AddRange(new Control[] { lteComPortCombo, lteBaudCombo });
			groupGamma.Location = new System.Drawing.Point(8, 200);
			groupGamma.Size = new System.Drawing.Size(580, 60);
			modeOneRadio.Location = new System.Drawing.Point(16, 20);
			modeTwoRadio.Location = new System.Drawing.Point(16, 44);
			modeGroup.Controls.AddRange(new Control[] { modeOneRadio, modeTwoRadio });
			modeGroup.Location = new System.Drawing.Point(8, 266);
			modeGroup.Size = new System.Drawing.Size(186, 76);
			altModeOnRadio.Location = new System.Drawing.Point(16, 20);
			altModeOffRadio.Location = new System.Drawing.Point(16, 44);
			groupZeta.Controls.AddRange(new Control[] { altModeOnRadio, altModeOffRadio });
			groupZeta.Location = new System.Drawing.Point(205, 266);
			groupZeta.Size = new System.Drawing.Size(186, 76);
			customModeOnRadio.Location = new System.Drawing.Point(16, 20);
			customModeOffRadio.Location = new System.Drawing.Point(16, 44);
			groupEpsilon.Controls.AddRange(new Control[] { customModeOnRadio, customModeOffRadio });
			groupEpsilon.Location = new System.Drawing.Point(402, 266);
			groupEpsilon.Size = new System.Drawing.Size(186, 76);
			tabPageOne.Controls.AddRange(new Control[] { groupAlpha, groupBeta, groupGamma, modeGroup, groupZeta, groupEpsilon });
			tabPageOne.Text = "General";
			// LTE page: GPS server, alias grid (groupTheta) and status message grid (groupEta)
			hostBox.Location = new System.Drawing.Point(16, 20);
			hostBox.Size = new System.Drawing.Size(260, 20);
			lteGpsUdpPortTextBox.Location = new System.Drawing.Point(300, 20);
			lteGpsUdpPortTextBox.Size = new System.Drawing.Size(100, 20);
			lteGpsUserNameTextBox.Location = new System.Drawing.Point(16, 48);
			lteGpsUserNameTextBox.Size = new System.Drawing.Size(260, 20);
			lteGpsPasswordTextBox.Location = new System.Drawing.Point(300, 48);
			lteGpsPasswordTextBox.Size = new System.Drawing.Size(260, 20);
			groupIota.Controls.AddRange(new Control[] { hostBox, lteGpsUdpPortTextBox, lteGpsUserNameTextBox, lteGpsPasswordTextBox });
			groupIota.Location = new System.Drawing.Point(8, 8);
			groupIota.Size = new System.Drawing.Size(580, 80);
			groupTheta.Location = new System.Drawing.Point(8, 94);
			groupTheta.Size = new System.Drawing.Size(286, 330);
			groupEta.Location = new System.Drawing.Point(302, 94);
			groupEta.Size = new System.Drawing.Size(286, 330);
			tabPageTwo.Controls.AddRange(new Control[] { groupIota, groupTheta, groupEta });
			tabPageTwo.Text = "LTE";
			// SAT page: serial (satSerialRadio) or TCP (ipAddressRadio) link, and the IMEI alias grid
			satSerialRadio.Location = new System.Drawing.Point(16, 20);
			satSerialRadio.Size = new System.Drawing.Size(20, 24);
			satSerialRadio.CheckedChanged += OnConnectionModeChanged;
			satComPortCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			satComPortCombo.Location = new System.Drawing.Point(40, 22);
			satComPortCombo.Size = new System.Drawing.Size(300, 21);
			satBaudCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			satBaudCombo.Location = new System.Drawing.Point(350, 22);
			satBaudCombo.Size = new System.Drawing.Size(120, 21);
			ipAddressRadio.Location = new System.Drawing.Point(16, 50);
			ipAddressRadio.Size = new System.Drawing.Size(20, 24);
			ipAddressRadio.CheckedChanged += OnConnectionModeChanged;
			ipAddressBox.Location = new System.Drawing.Point(40, 52);
			ipAddressBox.Size = new System.Drawing.Size(300, 20);
			ipPortBox.Location = new System.Drawing.Point(350, 52);
			ipPortBox.Size = new System.Drawing.Size(120, 20);
			groupLambda.Controls.AddRange(new Control[] { satSerialRadio, satComPortCombo, satBaudCombo, ipAddressRadio, ipAddressBox, ipPortBox });
			groupLambda.Location = new System.Drawing.Point(8, 8);
			groupLambda.Size = new System.Drawing.Size(580, 84);
			groupKappa.Location = new System.Drawing.Point(8, 98);
			groupKappa.Size = new System.Drawing.Size(580, 326);
			tabPageThree.Controls.AddRange(new Control[] { groupLambda, groupKappa });
			tabPageThree.Text = "SAT";
			// P25 page: serial port and baud, unit grid (groupXi) and talk-group grid (groupNu)
			p25ComPortCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			p25ComPortCombo.Location = new System.Drawing.Point(16, 24);
			p25ComPortCombo.Size = new System.Drawing.Size(300, 21);
			p25BaudCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			p25BaudCombo.Location = new System.Drawing.Point(330, 24);
			p25BaudCombo.Size = new System.Drawing.Size(120, 21);
			groupMu.Controls.AddRange(new Control[] { p25ComPortCombo, p25BaudCombo });
			groupMu.Location = new System.Drawing.Point(8, 8);
			groupMu.Size = new System.Drawing.Size(580, 60);
			groupXi.Location = new System.Drawing.Point(8, 74);
			groupXi.Size = new System.Drawing.Size(286, 350);
			groupNu.Location = new System.Drawing.Point(302, 74);
			groupNu.Size = new System.Drawing.Size(286, 350);
			tabPageFour.Controls.AddRange(new Control[] { groupMu, groupXi, groupNu });
			tabPageFour.Text = "P25";
			// IDAS page: serial port and baud, unit grid (groupRho) and talk-group grid (groupPi)
			comPortBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comPortBox.Location = new System.Drawing.Point(16, 24);
			comPortBox.Size = new System.Drawing.Size(300, 21);
			baudRateBox.DropDownStyle = ComboBoxStyle.DropDownList;
			baudRateBox.Location = new System.Drawing.Point(330, 24);
			baudRateBox.Size = new System.Drawing.Size(120, 21);
			groupOmicron.Controls.AddRange(new Control[] { comPortBox, baudRateBox });
			groupOmicron.Location = new System.Drawing.Point(8, 8);
			groupOmicron.Size = new System.Drawing.Size(580, 60);
			groupRho.Location = new System.Drawing.Point(8, 74);
			groupRho.Size = new System.Drawing.Size(286, 350);
			groupPi.Location = new System.Drawing.Point(302, 74);
			groupPi.Size = new System.Drawing.Size(286, 350);
			tabPageFive.Controls.AddRange(new Control[] { groupOmicron, groupRho, groupPi });
			tabPageFive.Text = "IDAS";
			mainTabs.TabPages.AddRange(new TabPage[] { tabPageOne, tabPageTwo, tabPageThree, tabPageFour, tabPageFive });
			mainTabs.Location = new System.Drawing.Point(8, 8);
			mainTabs.Size = new System.Drawing.Size(604, 462);
			// OK and Cancel close the dialog with their DialogResult; ValidateAndSaveOnClose
			// checks and saves on OK.
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new System.Drawing.Point(456, 482);
			okButton.Text = StringTable.ReadString(7075);
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(537, 482);
			cancelButton.Text = StringTable.ReadString(7099);
			ClientSize = new System.Drawing.Size(620, 516);
			Controls.AddRange(new Control[] { mainTabs, okButton, cancelButton });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}
	}
}
