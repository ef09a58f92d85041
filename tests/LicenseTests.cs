using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AliasEditor;
using Xunit;

namespace AliasEditor.Tests
{
    /// <summary>
    /// The licence check (activation, the start-up reminder). LicenseKey keeps its key in the program's own
    /// data folder, so each test moves any stored key files aside first and puts them back after.
    /// </summary>
    public class LicenseTests : IDisposable
    {
        /// <summary>
        /// Both the key file and its copy are set aside, because ReadLicenseState falls back to the
        /// copy when the key file is missing.
        /// </summary>
        private readonly string[] files =
        {
            Path.Combine(AppConstants.CommonDataPathB, AppConstants.LicenseFileName),
            Path.Combine(AppConstants.CommonDataPathB, AppConstants.LicenseCopyFileName)
        };

        public LicenseTests()
        {
            DailyFileLog.LogFolder = Path.Combine(Path.GetTempPath(), "liclog-" + Guid.NewGuid().ToString("N"));
            foreach (string file in files)
            {
                if (File.Exists(file))
                    File.Move(file, file + ".testsave");
            }
        }

        public void Dispose()
        {
            // Files a test wrote are deleted first, so the saved originals can be moved back to
            // the same names.
            foreach (string file in files)
            {
                if (File.Exists(file))
                    File.Delete(file);
                if (File.Exists(file + ".testsave"))
                    File.Move(file + ".testsave", file);
            }
        }

        /// <summary>
        /// Runs action while a timer answers every message box it opens with answer; returns the
        /// boxes' texts.
        /// </summary>
        private static List<string> AnswerMessageBoxes(Action action, DialogResult answer)
        {
            var texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread, and the modal box's own message loop
            // keeps it ticking while the box is open.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied first because closing a box changes the collection during
                // the loop.
                foreach (Form box in new ArrayList(Application.OpenForms))
                {
                    // Only forms with a msgbox_text field are treated as message boxes; all other
                    // forms are left alone.
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null && box.Visible)
                    {
                        texts.Add((string)text.GetValue(box));
                        // Setting DialogResult closes the modal box and returns answer to its
                        // caller.
                        box.DialogResult = answer;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is disposed even if action throws, so it never answers boxes in later
                // tests.
                timer.Dispose();
            }
            return texts;
        }

        private static void Click(Control form, int nameId)
        {
            ((Button)form.Controls.Find(StringTable.ReadString(nameId), true)[0]).PerformClick();
        }

        /// <summary>
        /// The start-up path as Program.Main starts it: no stored key, so the main window shows the
        /// reminder; its OK opens the activation dialog, and after that the trial stays.
        /// </summary>
        [Fact]
        public void TheReminderOkOpensActivationAndTheTrialStays()
        {
            var opened = new List<string>();
            // A form stays open over several ticks; handled makes sure each form's button is
            // clicked only once.
            var handled = new HashSet<Form>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in new ArrayList(Application.OpenForms))
                {
                    Button button = null;
                    if (open is AboutForm2)
                        button = (Button)open.AcceptButton;
                    else if (open is ActivationForm)
                        button = (Button)open.Controls.Find(StringTable.ReadString(7064), true)[0];
                    if (button != null && open.Visible && handled.Add(open))
                    {
                        opened.Add(open.GetType().Name + " " + button.Text);
                        // BeginInvoke runs the click from the form's own loop, so a modal dialog
                        // the click opens does not block this tick.
                        open.BeginInvoke((Action)button.PerformClick);
                    }
                }
            };
            timer.Start();
            // As Program.Main does: window errors go to the log.
            System.Threading.ThreadExceptionEventHandler toLog = (s, e) => DailyFileLog.WriteLog(e.Exception.ToString(), Mode.Error);
            Application.ThreadException += toLog;
            var main = new MainForm(LicenseState.Unknown, DistanceUnit.Default);
            try
            {
                main.Show();
                // The test pumps for about 2.5 s at most (50 rounds of 50 ms) and stops as soon as
                // both dialogs are seen.
                for (int i = 0; i < 50 && opened.Count < 2; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                // Order matters: the reminder comes first and its OK opens activation.
                Assert.Equal(new[] { "AboutForm2 " + StringTable.ReadString(19358), "ActivationForm " + StringTable.ReadString(7075) }, opened);
                Assert.EndsWith(StringTable.ReadString(30424), main.Text);
            }
            finally
            {
                timer.Dispose();
                main.Dispose();
                Application.ThreadException -= toLog;
            }
            // Running in trial never writes a key file.
            Assert.All(files, file => Assert.False(File.Exists(file)));
        }

        [Fact]
        public void ActivationRefusesAPastedKeyAndTheResetLeavesTheTrial()
        {
            using (var form = new ActivationForm(LicenseState.Trial, DistanceUnit.FileOnly))
            {
                form.Show();
                Application.DoEvents();
                Clipboard.SetText("AAAA-BBBB-CCCC-DDDD");
                Click(form, 15855);
                // The first click opens no box and is not answered; any boxes from the second
                // click are answered OK.
                List<string> boxes = AnswerMessageBoxes(() => Click(form, 15939), DialogResult.OK);

                // Refused (str12963), reset confirmed and done (str13175).
                Assert.Equal(new[] { StringTable.ReadString(12963), StringTable.ReadString(13175) }, boxes);
                Assert.NotEqual(LicenseState.Licensed, form.GetState());
                Assert.Equal(StringTable.ReadString(15432), form.Controls.Find(StringTable.ReadString(15713), true)[0].Text);
            }
            // After the dialog closes, a new LicenseKey still reads trial with an empty key.
            string key = null;
            Assert.Equal(LicenseState.Trial, new LicenseKey().ReadLicenseState(ref key));
            Assert.Equal(string.Empty, key);
            Assert.All(files, file => Assert.False(File.Exists(file)));
        }

        [Fact]
        public void ReadLicenseStateIsTrialWithoutAStoredKeyAndRefusesAStoredKey()
        {
            var licenseKey = new LicenseKey();
            string key = null;
            Assert.Equal(LicenseState.Trial, licenseKey.ReadLicenseState(ref key));
            Assert.Equal(string.Empty, key);

            // A key left in the copy only (the key file is gone) is read from there, and refused.
            Directory.CreateDirectory(AppConstants.CommonDataPathB);
            // The copy ends in CRLF, and the key comes back without it.
            File.WriteAllText(files[1], "QUJDREVGR0hJSktMTU5PUFFSU1RVVldYWVo=\r\n");
            Assert.Equal(LicenseState.None, licenseKey.ReadLicenseState(ref key));
            Assert.Equal("QUJDREVGR0hJSktMTU5PUFFSU1RVVldYWVo=", key);
            // A refused key leaves the key kind at Default.
            Assert.Equal(DistanceUnit.Default, licenseKey.GetKeyKind());

            // A reset returns true and takes the state back to Trial.
            Assert.True(licenseKey.ResetLicense());
            Assert.Equal(LicenseState.Trial, licenseKey.ReadLicenseState(ref key));
        }
    }
}
