using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AliasEditor
{
	public partial class AliasEditorForm : Form
	{
		public bool OptionAlpha;

		public bool OptionBeta;

		public bool OptionGamma;

		public bool SecondaryEnabled;

		public bool PrimaryEnabled;

		public bool UseAltMode;

		public bool UseCustomMode;

		public string ConfigFileName;

		public string DefaultPortName;

		public int LteBaudRate;

		public string SelectedComPort;

		public int ModeSelection;

		private AliasGridPanel satPage;

		private AliasGridPanel p25Page;

		private AliasGridPanel satAliasTable;

		private AliasGridPanel p25Grid;

		private AliasGridPanel p25TalkGroupTable;

		private AliasGridPanel idasUnitAliasTable;

		private AliasGridPanel idasTalkGroupTable;

		private List<ExtendedAliasRecord> aliasRecords;

		private List<SimpleAliasRecord> p25Entries;

		private DistanceUnit statusSink;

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

		private Button spareButtonOne;

		private Button spareButtonTwo;

		private CheckBox checkAlpha;

		private CheckBox checkBeta;

		private GroupBox groupAlpha;

		private GroupBox groupBeta;

		private CheckBox checkGamma;

		private Button applyPrimaryButton;

		private TextBox primaryAddressBox;

		private Label primaryLabel;

		private CheckBox secondaryCheck;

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

		private CheckBox primaryCheck;

		private Button applySecondaryButton;

		private TextBox secondaryAddressBox;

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

		private ComboBox satBaudRateComboBox;

		private RadioButton radioBeta;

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
			checkAlpha.Click += StoreOptionThreeChecked;
			checkGamma.Click += StoreOptionTwoChecked;
			checkBeta.Click += StoreOptionOneChecked;
			secondaryCheck.Click += OnSecondaryEnabledClicked;
			primaryCheck.Click += OnPrimaryEnabledClicked;
			altModeOffRadio.Click += OnAltModeUnchecked;
			altModeOnRadio.Click += OnAltModeChecked;
			customModeOnRadio.Click += OnCustomModeChecked;
			customModeOffRadio.Click += OnCustomModeUnchecked;
			applyPrimaryButton.Click += OnApplyPrimaryClicked;
			applySecondaryButton.Click += OnApplySecondaryClicked;
			modeOneRadio.Click += OnModeOneSelected;
			modeTwoRadio.Click += OnModeTwoSelected;
			lteBaudCombo.SelectedIndexChanged += OnLteBaudIndexChanged;
			lteComPortCombo.SelectedIndexChanged += UpdateSelectedPortKey;
			primaryAddressBox.MouseHover += ShowPrimaryTooltip;
			secondaryAddressBox.MouseHover += ShowSecondaryTooltip;
			lteComPortCombo.MouseHover += ShowComboTooltip;
			lteConfig = new RadioDiscoveryTool.LTEConfigurationItems();
			satConfig = new RadioDiscoveryTool.SATConfigurationItems();
			p25Config = new RadioDiscoveryTool.P25ConfigurationItems();
			idasConfig = new RadioDiscoveryTool.IDASConfigurationItems();
			lteGpsUdpPortTextBox.TextChanged += FilterNumericText;
			lteGpsUdpPortTextBox.KeyPress += AllowDigitsOnly;
			satBaudCombo.SelectedIndexChanged += OnSatBaudChanged;
			satBaudRateComboBox.SelectedIndexChanged += OnSatPortChanged;
			p25ComPortCombo.SelectedIndexChanged += OnP25PortChanged;
			p25BaudCombo.SelectedIndexChanged += OnP25BaudChanged;
			comPortBox.SelectedIndexChanged += OnIdasPortChanged;
			baudRateBox.SelectedIndexChanged += OnIdasBaudChanged;
		}

		public DistanceUnit StatusSink
		{
			set
			{
				statusSink = value;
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

		private void ShowSecondaryTooltip(object sender, EventArgs e)
		{
			string text = string.Format(StringTable.ReadString(274), secondaryAddressBox.Text);
			hintTooltip.Show(text, secondaryAddressBox);
		}

		private void ShowPrimaryTooltip(object sender, EventArgs e)
		{
			string text = string.Format(StringTable.ReadString(274), primaryAddressBox.Text);
			hintTooltip.Show(text, primaryAddressBox);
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
			string itemText = satBaudRateComboBox.GetItemText(satBaudRateComboBox.SelectedItem);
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
				UseCustomMode = false;
			}
		}

		private void OnCustomModeChecked(object sender, EventArgs e)
		{
			if (customModeOnRadio.Checked)
			{
				UseCustomMode = true;
			}
		}

		private void OnAltModeChecked(object sender, EventArgs e)
		{
			if (altModeOnRadio.Checked)
			{
				UseAltMode = true;
			}
		}

		private void OnAltModeUnchecked(object sender, EventArgs e)
		{
			if (altModeOffRadio.Checked)
			{
				UseAltMode = false;
			}
		}

		private void OnPrimaryEnabledClicked(object sender, EventArgs e)
		{
			PrimaryEnabled = primaryCheck.Checked;
		}

		private void OnSecondaryEnabledClicked(object sender, EventArgs e)
		{
			SecondaryEnabled = secondaryCheck.Checked;
		}

		private void OnApplySecondaryClicked(object sender, EventArgs e)
		{
			secondaryAddressBox.Text = BrowseForFolder(secondaryAddressBox.Text.Trim());
			primaryCheck.Checked = true;
			PrimaryEnabled = true;
		}

		private void OnApplyPrimaryClicked(object sender, EventArgs e)
		{
			primaryAddressBox.Text = BrowseForFolder(primaryAddressBox.Text.Trim());
			secondaryCheck.Checked = true;
			SecondaryEnabled = true;
		}
	}
}
