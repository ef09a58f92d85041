using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AliasEditor;
using RadioDiscoveryTool;
using Xunit;

namespace AliasEditor.Tests
{
    /// <summary>
    /// File > Settings: the real AliasEditorForm driven under Xvfb the way MainForm drives
    /// it. SettingsStore has one fixed file (CommonDataPathB + the string table's file name, no way
    /// to point it elsewhere), so every test keeps what was there and puts it back.
    /// </summary>
    public class SettingsDialogTests : IDisposable
    {
        /// <summary>
        /// The one file the settings store uses; tests save and restore its contents around
        /// themselves.
        /// </summary>
        static readonly string SettingsPath = Path.Combine(AppConstants.CommonDataPathB, StringTable.ReadString(45723));
        /// <summary>
        /// Null when no file existed, in which case Dispose deletes the file the tests wrote.
        /// </summary>
        readonly byte[] kept;
        readonly string folder = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The last exception raised on the UI thread or in a drive step; ShowSettings rethrows it
        /// once the dialog returns.
        /// </summary>
        Exception failure;
        /// <summary>
        /// Every timer is kept, so Dispose can stop any that never fired before a later test runs.
        /// </summary>
        static readonly ArrayList timers = new ArrayList();
        // The port the settings name, made present for SerialPort.GetPortNames (root may write /dev).
        const string TestPort = "/dev/ttyUSB0";
        /// <summary>
        /// Set before the constructor body runs; true only when this test creates the port file, so
        /// only then is it removed.
        /// </summary>
        readonly bool portMade = !File.Exists(TestPort);

        public SettingsDialogTests()
        {
            // The snapshot is taken before anything in the test can write the file.
            kept = File.Exists(SettingsPath) ? File.ReadAllBytes(SettingsPath) : null;
            Directory.CreateDirectory(folder);
            if (portMade) File.WriteAllText(TestPort, "");
            DailyFileLog.LogFolder = folder;
            // Unhandled exceptions inside the modal loops are recorded here instead of being lost.
            Application.ThreadException += OnThreadException;
        }

        public void Dispose()
        {
            Application.ThreadException -= OnThreadException;
            // Timers that already fired disposed themselves; the rest would otherwise keep ticking
            // into later tests.
            foreach (Timer t in timers) t.Dispose();
            timers.Clear();
            if (kept != null) File.WriteAllBytes(SettingsPath, kept); else File.Delete(SettingsPath);
            Directory.Delete(folder, true);
            if (portMade) File.Delete(TestPort);
        }

        void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            failure = e.Exception;
            // OpenForms is copied because closing a form changes it; closing every form ends the
            // modal loops, so ShowDialog returns.
            foreach (Form f in new ArrayList(Application.OpenForms)) f.Close();
        }

        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static void Click(object o, string button) => Field<Button>(o, button).PerformClick();

        /// <summary>Runs act once ready() holds, polled by a WinForms timer so it also runs inside modal loops.</summary>
        static void When(Func<bool> ready, Action act)
        {
            // A WinForms timer ticks from the message loop, so it also fires while ShowDialog or a
            // message box runs its own modal loop.
            var timer = new Timer { Interval = 50 };
            timers.Add(timer);
            // The timer stops before act runs, so a modal act cannot be entered again on the next
            // tick.
            timer.Tick += (s, e) => { if (ready()) { timer.Stop(); timer.Dispose(); act(); } };
            timer.Start();
        }

        static Form Open(string typeName)
        {
            foreach (Form f in Application.OpenForms)
                if (f.GetType().Name == typeName && f.Visible) return f;
            return null;
        }

        static void WhenOpen(string typeName, Action<Form> act) => When(() => Open(typeName) != null, () => act(Open(typeName)));

        /// <summary>Closes the next message box and hands back its text.</summary>
        static void OnMessage(Action<string> got) => WhenOpen("MessageBoxForm", box =>
        {
            string text = Field<string>(box, "msgbox_text");
            box.Close();
            got(text);
        });

        /// <summary>Fills a NumberInputDialog or LocationEntryForm and presses its OK button.</summary>
        static void AnswerDialog(string typeName, string numberBox, string number, string nameBox, string name) => WhenOpen(typeName, d =>
        {
            Field<TextBox>(d, numberBox).Text = number;
            Field<TextBox>(d, nameBox).Text = name;
            Click(d, "okButton");
        });

        /// <summary>Opens the dialog as MainForm.OnMenuItemClick does and runs drive once it is shown.</summary>
        DialogResult ShowSettings(RDTSettings settings, AliasEditorForm form, Action drive)
        {
            // The dialog gets every value the way MainForm passes them in.
            form.RadioType = DistanceUnit.FileOnly;
            form.LteConfiguration = settings.LTEConfiguration;
            form.SatConfiguration = settings.SATConfiguration;
            form.P25Configuration = settings.P25Configuration;
            form.IdasConfig = settings.IDASConfiguration;
            form.UseLocalTime = settings.GPSLogConfiguration.UseLocalTime;
            form.UseRadioIdInFileName = settings.GPSLogConfiguration.UseRadioIdInFileName;
            form.AutoDetectRadioDirectory = settings.AutoDetectRadioDirectory;
            form.KmlFileLocation = settings.GPSLogConfiguration.KmlFileLocation;
            form.KmzFileLocation = settings.GPSVoiceLogConfiguration.KmzFileLocation;
            form.UseKmlPresetLocation = settings.GPSLogConfiguration.UsePresetLocation;
            form.UseKmzPresetLocation = settings.GPSVoiceLogConfiguration.UsePresetLocation;
            form.DisplayRxVolumeAsPercentage = settings.GPSVoiceLogConfiguration.DisplayRxVolumeAsPercentage;
            form.DisplayAsImperialMeasurements = settings.GPSVoiceLogConfiguration.DisplayAsImperialMeasurements;
            form.LteBaudRate = settings.RadioSerialConfiguration.baudRate;
            form.SelectedComPort = settings.RadioSerialConfiguration.comPort;
            form.ModeSelection = settings.RadioSerialConfiguration.UseUSBMode;
            // drive runs inside the modal loop; a failure closes the dialog so ShowDialog returns
            // and the failure is rethrown.
            form.Shown += (s, e) => { try { drive(); } catch (Exception ex) { failure = ex; form.Close(); } };
            // After 30 s the guard reports the open forms, e.g. "AliasEditorForm/True
            // MessageBoxForm/True", and closes them all.
            var guard = new Timer { Interval = 30000 };
            timers.Add(guard);
            guard.Tick += (s, e) => { string open = ""; foreach (Form f in Application.OpenForms) open += f.GetType().Name + "/" + f.Visible + " "; OnThreadException(null, new System.Threading.ThreadExceptionEventArgs(new TimeoutException(open))); };
            guard.Start();
            DialogResult result = form.ShowDialog();
            // Stopped so it cannot fire into a later dialog; Dispose disposes it.
            guard.Stop();
            if (failure != null) throw new Exception("while the dialog was open", failure);
            return result;
        }

        RDTSettings LoadedSettings()
        {
            bool ok = false;
            RDTSettings settings = new SettingsStore().LoadSettings(ref ok);
            Assert.True(ok);
            return settings;
        }

        /// <summary>Settings as the program holds them: folders that exist, ports set.</summary>
        RDTSettings StartingSettings()
        {
            RDTSettings settings = LoadedSettings();
            // The folders must exist, because OK refuses a missing folder.
            settings.GPSLogConfiguration.KmlFileLocation = folder;
            settings.GPSVoiceLogConfiguration.KmzFileLocation = folder;
            settings.P25Configuration.P25ComPort = "/dev/ttyUSB0";
            settings.IDASConfiguration.IDASComPort = "/dev/ttyUSB1";
            // Saved first, so the save helpers and later loads start from these values.
            new SettingsStore().SaveSettings(settings);
            return settings;
        }

        [Fact]
        public void OkWritesTheEditsToTheSettingsFileAndCancelWritesNothing()
        {
            RDTSettings settings = StartingSettings();
            var form = new AliasEditorForm();
            DialogResult result = ShowSettings(settings, form, () =>
            {
                Assert.Equal(5, Field<TabControl>(form, "mainTabs").TabPages.Count);
                // The port file made in the constructor is what puts TestPort in the list.
                Assert.Contains(TestPort, Field<ComboBox>(form, "lteComPortCombo").Items.Cast<string>());
                Field<TextBox>(form, "hostBox").Text = "127.0.0.1";
                Field<RadioButton>(form, "ipAddressRadio").Checked = true;
                Field<TextBox>(form, "ipAddressBox").Text = "127.0.0.1";
                Field<TabControl>(form, "mainTabs").SelectedTab = Field<TabPage>(form, "tabPageThree");
                // The answer is registered first; it polls until the dialog that the next click
                // opens is visible.
                AnswerDialog("LocationEntryForm", "codeTextBox", "123456789012345", "locationNameTextBox", "Boat 7");
                // The click opens a modal dialog and returns only after it has been answered.
                Click(Field<ResultsGridControl>(form, "satAliasTable"), "primaryButton");
                DataGridViewRowCollection rows = Field<ResultsGridControl>(form, "satAliasTable").ResultsGrid.Rows;
                Assert.Equal("Boat 7", rows[0].Cells[StringTable.ReadString(4291)].Value);
                // Only one alias row was added; the second row is the grid's empty new row.
                Assert.True(rows[1].IsNewRow);
                Field<TabControl>(form, "mainTabs").SelectedTab = Field<TabPage>(form, "tabPageFour");
                AnswerDialog("NumberInputDialog", "numberTextBox", "1234", "nameTextBox", "Car 5");
                Click(Field<ResultsGridControl>(form, "p25Grid"), "primaryButton");
                Click(form, "okButton");
            });
            Assert.Equal(DialogResult.OK, result);

            // MainForm's steps after OK
            settings.LTEConfiguration.CopyLteSettingsFrom(form.LteConfiguration);
            settings.SATConfiguration = new SATConfigurationItems(form.SatConfiguration);
            settings.P25Configuration = new P25ConfigurationItems(form.P25Configuration);
            settings.IDASConfiguration = new IDASConfigurationItems(form.IdasConfig);
            new SettingsStore().SaveSettings(settings);
            form.Close();

            // The file text is kept to prove that Cancel writes nothing.
            string xml = File.ReadAllText(SettingsPath);
            RDTSettings saved = LoadedSettings();
            Assert.Equal("127.0.0.1", saved.LTEConfiguration.LTEGPSIPAddress);
            Assert.Equal(SATConfigurationItems.connectionModeType.TCP, saved.SATConfiguration.connectionMode);
            Assert.Equal("127.0.0.1", saved.SATConfiguration.SATIPAddress);
            SATAliasInfo boat = Assert.Single(saved.SATConfiguration.SATAliasList);
            Assert.Equal(("123456789012345", "Boat 7"), (boat.IMEI, boat.UnitAlias));
            P25AliasInfo car = Assert.Single(saved.P25Configuration.P25UnitAliasList);
            Assert.Equal(("1234", "Car 5"), (car.ID, car.Alias));

            var second = new AliasEditorForm();
            Assert.Equal(DialogResult.Cancel, ShowSettings(saved, second, () =>
            {
                Field<TextBox>(second, "hostBox").Text = "localhost";
                Click(second, "cancelButton");
            }));
            Assert.Equal("127.0.0.1", second.LteConfiguration.LTEGPSIPAddress);
            // Cancel must leave the file unchanged.
            Assert.Equal(xml, File.ReadAllText(SettingsPath));
            second.Close();
        }

        /// <summary>Presses OK in form and, once its closing handler has refused the close, Cancel.</summary>
        static void OkRefusedThenCancel(Form form, string ok, string cancel)
        {
            bool refused = false;
            // Reads e.Cancel as left by the handlers that ran before this one.
            form.FormClosing += (s, e) => refused = e.Cancel;
            // Cancel is pressed on a tick after the refused close, from inside whatever loop is
            // then running.
            When(() => refused, () => Click(form, cancel));
            Click(form, ok);
        }

        /// <summary>OK with a bad entry shows its alert and keeps the dialog open; nothing is taken over.</summary>
        [Theory]
        [InlineData("folder")]
        [InlineData("ip")]
        public void OkWithABadFolderOrAddressIsRefused(string bad)
        {
            RDTSettings settings = StartingSettings();
            var form = new AliasEditorForm();
            string alert = null;
            DialogResult result = ShowSettings(settings, form, () =>
            {
                if (bad == "folder")
                    Field<TextBox>(form, "kmzFolderBox").Text = Path.Combine(folder, "missing");
                else
                    Field<TextBox>(form, "ipAddressBox").Text = "bad host!";
                // The alert box is closed and its text kept.
                OnMessage(text => alert = text);
                OkRefusedThenCancel(form, "okButton", "cancelButton");
            });
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal(bad == "folder" ? ResourceTextTable.GetCommonRDTMessage("MsgFolderNotFound") : StringTable.ReadString(6046), alert);
            // Nothing from a refused dialog is taken into the SAT settings.
            Assert.Equal("", form.SatConfiguration.SATIPAddress);
            form.Close();
        }

        /// <summary>Alias id 0 is refused by the id dialog, which stays open; Cancel then adds nothing.</summary>
        [Fact]
        public void AliasIdZeroIsRefused()
        {
            RDTSettings settings = StartingSettings();
            var form = new AliasEditorForm();
            string alert = null;
            ShowSettings(settings, form, () =>
            {
                OnMessage(text => alert = text);
                // The id dialog gets 0; its OK is refused and it is then cancelled.
                WhenOpen("NumberInputDialog", d =>
                {
                    Field<TextBox>(d, "numberTextBox").Text = "0";
                    Field<TextBox>(d, "nameTextBox").Text = "Car 0";
                    OkRefusedThenCancel(d, "okButton", "cancelButton");
                });
                Field<TabControl>(form, "mainTabs").SelectedTab = Field<TabPage>(form, "tabPageFive");
                // This opens the id dialog that the handler above answers.
                Click(Field<ResultsGridControl>(form, "idasUnitAliasTable"), "primaryButton");
                Click(form, "cancelButton");
            });
            Assert.Equal(string.Format(StringTable.ReadString(52889), 16777213), alert);
            Assert.Empty(form.IdasConfig.IDASUnitAliasList);
            form.Close();
        }

        /// <summary>The monitors' save helpers replace their section but keep the stored port and baud.</summary>
        [Fact]
        public void P25AndIdasSaveHelpersKeepTheStoredPortAndBaud()
        {
            StartingSettings();
            // The port and baud differ from the stored ones, so the test can tell the stored ones
            // were kept.
            var p25 = new P25ConfigurationItems { P25ComPort = "/dev/ttyS9", P25BaudRate = 19200, UnitIdColumnWidth = 80 };
            p25.P25UnitAliasList.Add(new P25AliasInfo { ID = "7", Alias = "Car 7" });
            var idas = new IDASConfigurationItems { IDASComPort = "/dev/ttyS9", IDASBaudRate = 19200, RssiColumnWidth = 90 };
            idas.IDASTalkGroupAliasList.Add(new IDASAliasInfo { ID = "8", Alias = "Group 8" });

            AliasEditorForm.SaveP25Configuration(p25);
            AliasEditorForm.SaveIdasConfiguration(idas);

            RDTSettings saved = LoadedSettings();
            // The port and baud come from the file, while the column width comes from the
            // argument.
            Assert.Equal(("/dev/ttyUSB0", 4800, 80), (saved.P25Configuration.P25ComPort, saved.P25Configuration.P25BaudRate, saved.P25Configuration.UnitIdColumnWidth));
            Assert.Equal("Car 7", Assert.Single(saved.P25Configuration.P25UnitAliasList).Alias);
            Assert.Equal(("/dev/ttyUSB1", 4800, 90), (saved.IDASConfiguration.IDASComPort, saved.IDASConfiguration.IDASBaudRate, saved.IDASConfiguration.RssiColumnWidth));
            Assert.Equal("Group 8", Assert.Single(saved.IDASConfiguration.IDASTalkGroupAliasList).Alias);
        }
    }
}
