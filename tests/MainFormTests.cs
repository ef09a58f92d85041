using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace AliasEditor.Tests
{
    public class MainFormTests
    {
        private static T Field<T>(object owner, string name)
        {
            // The field is looked up on the owner's runtime type, so this works for any object,
            // not only MainForm.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Pump(Func<bool> done, int milliseconds)
        {
            // Times are approximate: only the 20 ms sleeps are counted, not the time done() and
            // DoEvents take.
            for (int waited = 0; waited < milliseconds && !done(); waited += 20)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Starts the main window as Program.Main does (state Unknown, no stored key) and answers
        /// the trial reminder with its cancel button.
        /// </summary>
        private static MainForm StartInTrial()
        {
            // As Program.Main does: window errors go to the log.
            Application.ThreadException -= LogError;
            // Removing the handler first means it is added only once, even when a test starts the
            // window twice.
            Application.ThreadException += LogError;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in new ArrayList(Application.OpenForms))
                {
                    if (open is AboutForm2 && open.Visible)
                    {
                        // BeginInvoke sets the result from the reminder's own modal loop rather
                        // than inside the tick.
                        open.BeginInvoke((Action)(() => open.DialogResult = DialogResult.Cancel));
                    }
                }
            };
            timer.Start();
            var main = new MainForm(LicenseState.Unknown, DistanceUnit.Default);
            main.Show();
            // The test waits up to 10 s for the trial status text and returns either way; later
            // asserts catch a window that never got there.
            Pump(() => Field<ToolStripStatusLabel>(main, "licenseStatusLabel").Text == StringTable.ReadString(32510), 10000);
            // The timer goes before the window is returned, so it cannot cancel a reminder a later
            // step opens.
            timer.Dispose();
            return main;
        }

        private static void LogError(object sender, ThreadExceptionEventArgs e)
        {
            DailyFileLog.WriteLog(e.Exception.ToString(), Mode.Error);
        }

        private static string EnabledButtons(MainForm main)
        {
            // This order sets the order of the joined string that the expected values are written
            // in.
            string[] names = { "btnGpsLog", "btnVoiceLog", "btnTools", "btnTestRadio", "btnEventLog", "btnBatteryLog", "btnP25", "btnIdas" };
            return string.Join(",", names.Where(name => Field<Button>(main, name).Enabled));
        }

        [Fact]
        public void StartShowsTheTrialWithTheModelsButtons()
        {
            using (MainForm main = StartInTrial())
            {
                Assert.EndsWith(StringTable.ReadString(30424), main.Text);
                Assert.Equal(Color.DarkOliveGreen, Field<ToolStripStatusLabel>(main, "licenseStatusLabel").ForeColor);
                Assert.True(Field<ToolStripMenuItem>(main, "settingsMenuItem").Enabled);
                Assert.False(Field<Button>(main, "btnSecondary").Visible);
                Assert.NotEqual("", EnabledButtons(main));
            }
        }

        [Fact]
        public void EachModelEnablesItsButtons()
        {
            using (MainForm main = StartInTrial())
            {
                var expected = new Dictionary<string, string>
                {
                    { "basicModelMenuItem", "btnGpsLog,btnVoiceLog,btnTools,btnTestRadio,btnIdas" },
                    { "standardModelMenuItem", "btnGpsLog,btnVoiceLog,btnTools,btnTestRadio,btnIdas" },
                    { "advancedModelMenuItem", "btnGpsLog,btnVoiceLog,btnTools,btnP25" },
                    { "premiumModelMenuItem", "btnGpsLog,btnVoiceLog" },
                    { "extendedModelMenuItem", "btnEventLog,btnBatteryLog" },
                };
                foreach (var model in expected)
                {
                    // Each model click sets the buttons afresh; the expected lists do not build on
                    // one another.
                    Field<ToolStripMenuItem>(main, model.Key).PerformClick();
                    Assert.Equal(model.Value, EnabledButtons(main));
                }
                Assert.False(Field<ToolStripMenuItem>(main, "gpsLogMenuItem").Enabled);
            }
        }

        /// <summary>
        /// File > Exit closes the window (its closing handler saves the bounds), the load step
        /// runs through to the status-bar clock, and the next window opens at the saved bounds.
        /// </summary>
        [Fact]
        public void ExitClosesTheWindowAndTheNextStartRestoresItsBounds()
        {
            var bounds = new Rectangle(31, 42, 700, 360);
            using (MainForm main = StartInTrial())
            {
                Assert.True(Field<Timer>(main, "m_TimerStatusBar").Enabled);
                main.Bounds = bounds;
                Field<ToolStripMenuItem>(main, "exitMenuItem").PerformClick();
                // The window may close after the click returns, so the test pumps until it is
                // disposed.
                Pump(() => main.IsDisposed, 3000);
                Assert.True(main.IsDisposed);
            }
            using (MainForm main = StartInTrial())
            {
                Assert.Equal(bounds, main.Bounds);
            }
        }

        [DllImport("libc")]
        private static extern int openpty(out int master, out int slave, IntPtr name, IntPtr termios, IntPtr winsize);

        [DllImport("libc")]
        private static extern IntPtr ttyname(int fd);

        [DllImport("libc")]
        private static extern int read(int fd, byte[] buffer, IntPtr count);

        [DllImport("libc")]
        private static extern int write(int fd, byte[] buffer, IntPtr count);

        /// <summary>
        /// Test radio over a pseudo-terminal (Mono opens it with stubs/radio's LD_PRELOAD shim):
        /// the write path sends the 13-byte value frame; the probe's reply, coming after an
        /// unrelated frame, reaches the main window's status queue in green, which the clock shows
        /// for five ticks. A queued delay item leaves the queue with the reply timer stopped.
        /// </summary>
        [Fact]
        public void TestRadioWritesAndProbesOverTheSerialPort()
        {
            // openpty returns 0 on success; the slave's device name is given to the controller as
            // the serial port.
            Assert.Equal(0, openpty(out int master, out int slave, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero));
            string port = Marshal.PtrToStringAnsi(ttyname(slave));
            var received = new List<byte>();
            var reader = new Thread(() =>
            {
                var buffer = new byte[256];
                int count;
                // read blocks until data comes and returns 0 or -1 when it ends; the thread is a
                // background thread, so it does not keep the test process alive.
                while ((count = read(master, buffer, (IntPtr)buffer.Length)) > 0)
                {
                    // The reader thread adds bytes while the test thread reads them, so both go
                    // through the same lock.
                    lock (received) received.AddRange(buffer.Take(count));
                }
            }) { IsBackground = true };
            reader.Start();
            Func<byte[]> sent = () => { lock (received) return received.ToArray(); };

            using (MainForm main = StartInTrial())
            {
                DiscoveryController controller = Field<DiscoveryController>(main, "m_Controller");
                // The port settings are saved here and written back in finally, so later tests see
                // the old settings.
                string oldPort = controller.m_settings.RadioSerialConfiguration.comPort;
                int oldBaud = controller.m_settings.RadioSerialConfiguration.baudRate;
                try
                {
                    controller.WriteRadioSetting(port, 9600);
                    Assert.True(controller.WriteRadioValue(119, 12338));
                    // The test waits up to 3 s for all 13 bytes before comparing the whole frame.
                    Pump(() => sent().Length >= 13, 3000);
                    Assert.Equal(new byte[] { 0xFE, 0xFE, 0xEE, 0xEF, 0xE8, 0x37, 0x68, 0x00, 0x00, 0x77, 0x30, 0x32, 0xFD }, sent());

                    ItemGroup queue = Field<ItemGroup>(main, "m_StatusMessages");
                    // Clearing the queue and the captured bytes means only the probe's output and
                    // its reply are checked.
                    queue.Items.Clear();
                    lock (received) received.Clear();
                    Assert.True(controller.ProbeRadio(FileKind.Advanced));
                    // The test waits for the 0x03 that closes the probe's frame before checking
                    // its opening 0x02.
                    Pump(() => sent().Contains((byte)0x03), 3000);
                    Assert.Equal((byte)0x02, sent()[0]);
                    // Two frames arrive in one write: an unrelated one first, then the probe's
                    // reply, which must be picked out after it.
                    byte[] reply = System.Text.Encoding.ASCII.GetBytes("\u0002*" + StringTable.ReadString(301) + ",EE,NTF,1\u0003\u0002*" + StringTable.ReadString(301) + "," + StringTable.ReadString(373) + "," + StringTable.ReadString(378) + ",OK\u0003");
                    write(master, reply, (IntPtr)reply.Length);
                    Pump(() => queue.Items.Any(item => item.Color == Color.Green), 3000);
                    ColoredItem green = queue.Items.Last();
                    Assert.Equal(StringTable.ReadString(30220), green.Text);

                    // The clock shows the first queued message and counts it down over five ticks.
                    queue.Items.RemoveAll(item => item != green);
                    // With Countdown at 0, the next tick takes a new message instead of counting
                    // down the old one.
                    queue.Countdown = 0;
                    MethodInfo tick = typeof(MainForm).GetMethod("OnStatusBarClock_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
                    Label label = Field<Label>(main, "lblStatusMessage");
                    tick.Invoke(main, new object[] { null, EventArgs.Empty });
                    Assert.Equal(green.Text, label.Text);
                    Assert.Equal(Color.Green, label.ForeColor);
                    Assert.Empty(queue.Items);
                    // Four more ticks keep the text; the fifth clears it, so a message shows for
                    // five ticks in all.
                    for (int i = 0; i < 4; i++) tick.Invoke(main, new object[] { null, EventArgs.Empty });
                    Assert.Equal(green.Text, label.Text);
                    tick.Invoke(main, new object[] { null, EventArgs.Empty });
                    Assert.Equal("", label.Text);

                    object client = Field<object>(controller, "radioClient");
                    var pending = Field<List<ProtocolState>>(client, "m_gw_queueExpectedEcho");
                    // This WriteValue entry gets no echo, so only the reply timeout can take it
                    // off the queue.
                    pending.Add(new ProtocolState { Mode = ProtocolMode.WriteValue });
                    Pump(() => pending.Count == 0, 4000);
                    Assert.Empty(pending);
                    Assert.False(Field<Timer>(client, "m_gwRspTimoutTimer").Enabled);
                }
                finally
                {
                    // The port is closed before the old settings are written back.
                    controller.CloseRadio();
                    controller.WriteRadioSetting(oldPort, oldBaud);
                }
            }
        }

        /// <summary>
        /// Help topics opens the help file beside the program (here an executable stand-in at the
        /// path the hidden name gives, which leaves a mark when the shell starts it).
        /// </summary>
        [Fact]
        public void HelpTopicsOpensTheFileBesideTheProgram()
        {
            string help = Path.GetDirectoryName(typeof(MainForm).Assembly.Location) + StringTable.ReadString(30774);
            string mark = Path.Combine(Path.GetTempPath(), "help-opened-" + Guid.NewGuid().ToString("N"));
            // A shell script that creates the mark file when it runs, so the test can tell the
            // shell started it.
            File.WriteAllText(help, "#!/bin/sh\ntouch '" + mark + "'\n");
            try
            {
                // chmod +x lets the shell run the file directly.
                System.Diagnostics.Process.Start("chmod", "+x \"" + help + "\"").WaitForExit();
                using (MainForm main = StartInTrial())
                {
                    Field<ToolStripMenuItem>(main, "helpTopicsMenuItem").PerformClick();
                    Pump(() => File.Exists(mark), 5000);
                    Assert.True(File.Exists(mark));
                }
            }
            finally
            {
                File.Delete(help);
                File.Delete(mark);
            }
        }

        /// <summary>Painting a checked radio item leaves its check alone and raises no change.</summary>
        [Fact]
        public void RadioMenuItemPaintsWithoutChangingItsCheck()
        {
            using (var strip = new ToolStrip())
            using (var bitmap = new Bitmap(120, 30))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                var item = new RadioMenuItem { Text = "item", Checked = true };
                strip.Items.Add(item);
                int changes = 0;
                item.CheckedChanged += (s, e) => changes++;
                item.CheckStateChanged += (s, e) => changes++;
                // OnPaint is protected, so it is called through reflection.
                typeof(RadioMenuItem).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(item, new object[] { new PaintEventArgs(graphics, new Rectangle(0, 0, 120, 30)) });
                // Both CheckedChanged and CheckStateChanged are counted, so a change raised by
                // either event fails the test.
                Assert.Equal(0, changes);
                Assert.True(item.Checked);
            }
        }

        [Fact]
        public void RealTimeLogWindowComesBackWhereItWasShown()
        {
            using (var viewer = new LogViewerForm())
            {
                // With Manual start position, the location set here is the one the window is shown
                // at.
                viewer.StartPosition = FormStartPosition.Manual;
                viewer.Location = new Point(300, 200);
                viewer.Show();
                Application.DoEvents();
                // The window is moved after it is shown, so the restore has to return it to where
                // it was shown.
                viewer.Location = new Point(10, 20);
                viewer.RestoreWindowBounds();
                Assert.Equal(new Point(300, 200), viewer.Location);
            }
        }

        [Fact]
        public void RealTimeLogShowsTheLogsEntries()
        {
            // The entry holds <, > and &, so the test can check that the page escapes them.
            DailyFileLog.WriteLog("probe <sent> & answered", Mode.Enabled);
            using (var viewer = new LogViewerForm())
            {
                viewer.Show();
                viewer.RenderLog();
                Application.DoEvents();
                // Mono's WebBrowser has no engine here to show the page, so the page as built is read.
                string page = Field<System.Text.StringBuilder>(viewer, "cHTMLBuilder").ToString();
                Assert.Contains(System.Security.SecurityElement.Escape("probe <sent> & answered"), page);
                Assert.StartsWith(StringTable.ReadString(11575), page);
            }
        }
    }
}
