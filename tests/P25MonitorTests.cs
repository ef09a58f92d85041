using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RadioDiscoveryTool;
using SharpKml.Base;
using SharpKml.Dom;
using Xunit;

namespace AliasEditor.Tests
{
    /// <summary>
    /// Each test builds its own monitor form and logs into a fresh temporary folder, so no test
    /// reads another's daily log.
    /// </summary>
    public class P25MonitorTests
    {
        public P25MonitorTests()
        {
            // xUnit makes a new instance for every test, so each test gets its own log folder.
            DailyFileLog.LogFolder = Path.Combine(Path.GetTempPath(), "p25log-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Messages are built from the same string-table texts the parser compares against, so the
        /// tests stay in step with it.
        /// </summary>
        private static string S(int id) => StringTable.ReadString(id);

        /// <summary>
        /// GetField returns null for a renamed or missing field, so a rename fails here with a
        /// NullReferenceException rather than an assertion.
        /// </summary>
        private static T Get<T>(object owner, string field) =>
            (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>A GPS report as the stand-in radio sends it.</summary>
        internal static string GpsReport(string device, int unit, out string gga)
        {
            // The whole sentence is later quoted as one field, so its commas must not split the
            // report.
            gga = S(68967) + ",123519,4807.038,N,01131.000,E," + S(69217) + ",08,0.9,545.4,M,46.9,M,,*47";
            // After type, device and status there are seven extra fields, with the quoted sentence
            // last at index 6.
            return "*TR," + device + "," + S(496) + "," + S(539) + ",4321," + unit + ",x,-71," + S(554) + ",\"" + gga + "\"";
        }

        /// <summary>
        /// Pumps the message loop until the receiver has stopped and at least `frames` frames
        /// arrived, or 10 s pass; callers assert the count, since fewer may come back.
        /// </summary>
        internal static List<DeviceMessageEventArgs> Feed(MessageReceiver receiver, string stream, int frames)
        {
            var seen = new List<DeviceMessageEventArgs>();
            // Additions go through a lock on the list, whichever thread raises the event.
            receiver.FrameReceived += (s, e) => { lock (seen) seen.Add((DeviceMessageEventArgs)e); };
            Assert.True(receiver.Start(stream));
            DateTime end = DateTime.Now.AddSeconds(10);
            while ((receiver.IsRunning || seen.Count < frames) && DateTime.Now < end)
            {
                // Pumping the queue lets anything posted to this thread run while the test waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // About 100 ms more pumping (20 × 5 ms) delivers frames posted just before the
            // receiver stopped.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return seen;
        }

        [Fact]
        public void RadioFramesAreParsedOnTheReceivePathButTheHiddenStatusKeepsTheGridEmpty()
        {
            using (var form = new MainForm3())
            {
                // Reading Handle creates the window without showing it, so calls marshalled to the
                // form have a window to reach.
                IntPtr handle = form.Handle;
                string gps = GpsReport(S(532), 1001, out string gga);
                string plain = "*TR," + S(532) + "," + S(517) + "," + S(539) + ",4321,1002,x,-65";

                // Text before the first \x02 is skipped; each frame lies between \x02 and \x03, so
                // the noise yields no frame.
                var seen = Feed(Get<MessageReceiver>(form, "connection"), "noise\x02" + gps + "\x03\x02" + plain + "\x03", 2);

                Assert.Equal(2, seen.Count);
                Assert.Equal(7, seen[0].ExtraFields.Count);
                Assert.Equal("\"" + gga + "\"", seen[0].ExtraFields[6]);
                // The plain report has five extra fields: S(539), 4321, 1002, x and -65.
                Assert.Equal(5, seen[1].ExtraFields.Count);
                Assert.Equal(0, Get<DataTable>(form, "unitTable").Rows.Count);

                // Where it stops: a report kind needs a status that starts with S(478) (NumericResponse)
                // and equals its kind's id (S(496) here); with the table's texts no status is both.
                Assert.False(new NumericResponse(seen[0]).IsValid);
                // The same report with its status replaced passes the numeric check, yet the next
                // kind still refuses it.
                var prefixed = new DeviceMessageEventArgs(gps.Replace(S(496), S(478)));
                Assert.True(new NumericResponse(prefixed).IsValid);
                Assert.False(new ExtendedLicenseMessage(prefixed).IsValid);
            }
        }

        /// <summary>
        /// A user's close hides the shown window and is cancelled; an application exit's close is
        /// let through.
        /// </summary>
        internal static void UserCloseHidesAndExitCloses(Form form)
        {
            // OnFormClosing is protected, so it is called through reflection to try each close
            // reason without really closing the window.
            MethodInfo closing = typeof(Form).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance);
            form.Show();
            var user = new FormClosingEventArgs(CloseReason.UserClosing, false);
            closing.Invoke(form, new object[] { user });
            Assert.True(user.Cancel);
            Assert.False(form.Visible);
            var exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
            closing.Invoke(form, new object[] { exit });
            // Only a user close is cancelled; an exit must go through or the application could not
            // quit.
            Assert.False(exit.Cancel);
        }

        [Fact]
        public void UserCloseHidesTheMonitorAndAnExitClosesIt()
        {
            using (var form = new MainForm3())
            {
                UserCloseHidesAndExitCloses(form);
            }
        }

        /// <summary>A call report whose only failed check is the status no table text can meet.</summary>
        private class CallPastTheStatusCheck : BasicLicenseMessage
        {
            /// <summary>
            /// ParsedOk and ReceivedTime are set directly, so the entry counts as parsed even
            /// though its status fails the check.
            /// </summary>
            public CallPastTheStatusCheck(DeviceMessageEventArgs message, DateTime time) : base(message)
            {
                ParsedOk = true;
                ReceivedTime = time;
            }
        }

        [Fact]
        public void ReceiverReadsANewTextFromItsStartAndATimedOutWaitLeavesNoHandler()
        {
            var receiver = new MessageReceiver();
            // The second Feed restarts the same receiver; the first handler stays subscribed but
            // only adds to the first list.
            Assert.Single(Feed(receiver, "\x02*TR,A,B,f0\x03", 1));
            var again = Feed(receiver, "\x02*CO,C,D\x03", 1);
            Assert.Equal("C", Assert.Single(again).DeviceId);

            var link = new MessageReceiver();
            var client = new DeviceClient(new System.IO.Ports.SerialPort());
            // With no reply within 50 ms the wait gives null.
            Assert.Null(client.SendAndWait(new DeviceMessageEventArgs("CO", S(532), S(411), new List<string>()), link, 50));
            // The event field is null only if the timed-out wait removed its handler; a leftover
            // subscription would leave it set.
            Assert.Null(typeof(MessageReceiver).GetField("FrameReceived", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(link));
        }

        [Fact]
        public void LeavingGroupedModeKeepsReceivedSetByADroppedRow()
        {
            using (var form = new MainForm3())
            {
                // A fixed time, so the second row and the history entry are exactly 5 s later.
                DateTime t0 = new DateTime(2026, 1, 2, 3, 4, 5);
                DataTable table = Get<DataTable>(form, "unitTable");
                // Two rows for the same unit 1001; the second is 5 s newer and carries the
                // S(19499) latitude.
                foreach (string latitude in new[] { "48.100000", S(19499) })
                {
                    DataRow row = table.NewRow();
                    row[S(4282)] = "1001";
                    row[S(1139)] = latitude == S(19499) ? t0.AddSeconds(5) : t0;
                    // Both columns get the same value.
                    row[S(19463)] = row[S(19480)] = latitude;
                    table.Rows.Add(row);
                }
                string call = "*TR," + S(532) + "," + S(478) + "," + S(539) + ",4321,1001,x,-65";
                // The history entry's time matches the newer row, t0 + 5 s.
                Get<List<HistoryEntry>>(form, "logEntries").Add(new HistoryEntry(false, new CallPastTheStatusCheck(new DeviceMessageEventArgs(call), t0.AddSeconds(5))));

                typeof(MainForm3).GetMethod("RemoveDuplicateRows", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);

                // Exactly one row remains, with S(25265) set to "True".
                Assert.Equal(bool.TrueString, Assert.Single(table.Rows.Cast<DataRow>())[S(25265)]);
            }
        }

        [Fact]
        public void PlacemarkDescriptionEncodesTheReportedTexts()
        {
            var document = new Document();
            KmlBuilder.AddDevicePlacemark(document, "1001", "Car <b>7</b>", DateTime.Now, "High", new Vector(48.1, 11.5), new List<string> { "RSSI: <script>x</script>" }, "style");
            // Descends into the single child at each level; Single throws if a level holds more or
            // fewer than one feature.
            Func<Feature, Feature> inner = f => ((SharpKml.Dom.Container)f).Features.Single();
            string text = ((Placemark)inner(inner(inner(inner(document))))).Description.Text;
            // Name and extra texts appear HTML-encoded in the description.
            Assert.Contains("1001<br>Car &lt;b&gt;7&lt;/b&gt;<br>", text);
            Assert.Contains("RSSI: &lt;script&gt;x&lt;/script&gt;<br>", text);
        }

        [Fact]
        public void SentenceSplitsOnCommasOutsideQuotesAndChecksTheType()
        {
            // A lower-case type is accepted, and commas inside quotes do not split.
            var message = new DeviceMessageEventArgs("*tr,A,B,f0,\"x,y,z\",f2");
            Assert.True(message.IsValid);
            Assert.Equal("tr", message.MessageType);
            Assert.Equal("A", message.DeviceId);
            Assert.Equal("B", message.Status);
            Assert.Equal(new[] { "f0", "\"x,y,z\"", "f2" }, message.ExtraFields);

            // Refused: an unknown type, fewer than three fields, no leading '*', and an over-long
            // sentence.
            Assert.False(new DeviceMessageEventArgs("*XX,A,B").IsValid);
            Assert.False(new DeviceMessageEventArgs("*TR,A").IsValid);
            Assert.False(new DeviceMessageEventArgs("TR,A,B").IsValid);
            Assert.False(new DeviceMessageEventArgs("*TR,A,B," + new string('x', 250)).IsValid);

            var built = new DeviceMessageEventArgs("CO", "A", "B", new List<string>());
            // A built frame is STX, '*', the fields with a trailing comma even when there are no
            // extras, then ETX.
            Assert.Equal("\x02*CO,A,B,\x03", built.AsciiText);
            // The link check's request type is a hidden string, not TR/CO/AM: it is never sent.
            Assert.False(new DeviceMessageEventArgs(S(294), S(532), S(411), new List<string>()).IsValid);
        }

        [Fact]
        public void NumericResponseChecksDeviceTagTalkGroupAndUnit()
        {
            string head = "*TR," + S(532) + "," + S(478) + ",";
            var emergency = new NumericResponse(new DeviceMessageEventArgs(head + S(544) + ",4321,1001,x,-71"));
            Assert.True(emergency.IsValid);
            Assert.Equal(4321, emergency.TalkGroup);
            Assert.Equal("1001", emergency.UnitIdText);

            var badTag = new NumericResponse(new DeviceMessageEventArgs(head + "x,4321,1001"));
            Assert.False(badTag.IsValid);
            // An invalid response reads as talk group -1 and an empty unit id.
            Assert.Equal(-1, badTag.TalkGroup);
            Assert.Equal(string.Empty, badTag.UnitIdText);
            // A non-numeric unit, a missing unit and another device are each refused.
            Assert.False(new NumericResponse(new DeviceMessageEventArgs(head + S(539) + ",4321,unit")).IsValid);
            Assert.False(new NumericResponse(new DeviceMessageEventArgs(head + S(539) + ",4321")).IsValid);
            Assert.False(new NumericResponse(new DeviceMessageEventArgs("*TR," + S(561) + "," + S(478) + "," + S(539) + ",4321,1001")).IsValid);
            // A talk-group range is recognised by a hidden marker S(551) but split on '-'.
            Assert.False(new NumericResponse(new DeviceMessageEventArgs(head + S(539) + ",4-12,1001")).IsValid);
        }

        [Fact]
        public void FormatUnitRowsResolvesAliasesAndConvertsTheAltitude()
        {
            using (var form = new MainForm3())
            {
                // Metric display, so a feet altitude is converted to metres.
                var config = new P25ConfigurationItems { DisplayAsImperialMeasurements = false };
                config.P25UnitAliasList.Add(new P25AliasInfo { ID = "1001", Alias = "Car 7" });
                config.P25TalkGroupAliasList.Add(new P25AliasInfo { ID = "4321", Alias = "Fire" });
                form.SetConfiguration(config);
                DataTable table = Get<DataTable>(form, "unitTable");
                DataRow row = table.NewRow();
                row[S(4282)] = "1001";
                row[S(19533)] = "4321";
                // 328.08 ft × 0.3048 is about 100 m.
                row[S(19613)] = "328.08" + S(19670);
                table.Rows.Add(row);

                form.FormatUnitRows();

                Assert.Equal("Car 7", row[S(19585)]);
                Assert.Equal("Fire", row[S(19554)]);
                // Feet became metres (the metre suffix); the number goes through the hidden format S(19665).
                Assert.EndsWith(S(19677), (string)row[S(19613)]);
            }
        }

        [Fact]
        public void ValidGpsFilterStopsAtTheHiddenFilterExpression()
        {
            using (var form = new MainForm3())
            {
                DataTable table = Get<DataTable>(form, "unitTable");
                ToolStripDropDownButton filterButton = Get<ToolStripDropDownButton>(form, "filterButton");

                Get<ToolStripMenuItem>(form, "showAllItem").PerformClick();
                Assert.True(string.IsNullOrEmpty(table.DefaultView.RowFilter));
                Assert.Equal(S(20714), filterButton.Text);

                // The button text changes before the filter is applied, so it shows the new choice
                // even though the click throws.
                Assert.Throws<EvaluateException>(() => Get<ToolStripMenuItem>(form, "showValidGpsItem").PerformClick());
                Assert.Equal(S(20768), filterButton.Text);
            }
        }
    }
}
