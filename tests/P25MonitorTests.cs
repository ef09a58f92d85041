using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RadioDiscoveryTool;
using Xunit;

namespace AliasEditor.Tests
{
    public class P25MonitorTests
    {
        public P25MonitorTests()
        {
            DailyFileLog.LogFolder = Path.Combine(Path.GetTempPath(), "p25log-" + Guid.NewGuid().ToString("N"));
        }

        private static string S(int id) => StringTable.ReadString(id);

        private static T Get<T>(object owner, string field) =>
            (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>A GPS report as the stand-in radio sends it.</summary>
        internal static string GpsReport(string device, int unit, out string gga)
        {
            gga = S(68967) + ",123519,4807.038,N,01131.000,E," + S(69217) + ",08,0.9,545.4,M,46.9,M,,*47";
            return "*TR," + device + "," + S(496) + "," + S(539) + ",4321," + unit + ",x,-71," + S(554) + ",\"" + gga + "\"";
        }

        internal static List<DeviceMessageEventArgs> Feed(MessageReceiver receiver, string stream, int frames)
        {
            var seen = new List<DeviceMessageEventArgs>();
            receiver.FrameReceived += (s, e) => { lock (seen) seen.Add((DeviceMessageEventArgs)e); };
            Assert.True(receiver.Start(stream));
            DateTime end = DateTime.Now.AddSeconds(10);
            while ((receiver.IsRunning || seen.Count < frames) && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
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
                IntPtr handle = form.Handle;
                string gps = GpsReport(S(532), 1001, out string gga);
                string plain = "*TR," + S(532) + "," + S(517) + "," + S(539) + ",4321,1002,x,-65";

                var seen = Feed(Get<MessageReceiver>(form, "connection"), "noise\x02" + gps + "\x03\x02" + plain + "\x03", 2);

                Assert.Equal(2, seen.Count);
                Assert.Equal(7, seen[0].ExtraFields.Count);
                Assert.Equal("\"" + gga + "\"", seen[0].ExtraFields[6]);
                Assert.Equal(5, seen[1].ExtraFields.Count);
                Assert.Equal(0, Get<DataTable>(form, "unitTable").Rows.Count);

                // Where it stops: a report kind needs a status that starts with S(478) (NumericResponse)
                // and equals its kind's id (S(496) here); with the table's texts no status is both.
                Assert.False(new NumericResponse(seen[0]).IsValid);
                var prefixed = new DeviceMessageEventArgs(gps.Replace(S(496), S(478)));
                Assert.True(new NumericResponse(prefixed).IsValid);
                Assert.False(new ExtendedLicenseMessage(prefixed).IsValid);
            }
        }

        [Fact]
        public void SentenceSplitsOnCommasOutsideQuotesAndChecksTheType()
        {
            var message = new DeviceMessageEventArgs("*tr,A,B,f0,\"x,y,z\",f2");
            Assert.True(message.IsValid);
            Assert.Equal("tr", message.MessageType);
            Assert.Equal("A", message.DeviceId);
            Assert.Equal("B", message.Status);
            Assert.Equal(new[] { "f0", "\"x,y,z\"", "f2" }, message.ExtraFields);

            Assert.False(new DeviceMessageEventArgs("*XX,A,B").IsValid);
            Assert.False(new DeviceMessageEventArgs("*TR,A").IsValid);
            Assert.False(new DeviceMessageEventArgs("TR,A,B").IsValid);
            Assert.False(new DeviceMessageEventArgs("*TR,A,B," + new string('x', 250)).IsValid);

            var built = new DeviceMessageEventArgs("CO", "A", "B", new List<string>());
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
            Assert.Equal(4321, emergency.MajorVersion);
            Assert.Equal("1001", emergency.MinorVersionText);

            var badTag = new NumericResponse(new DeviceMessageEventArgs(head + "x,4321,1001"));
            Assert.False(badTag.IsValid);
            Assert.Equal(-1, badTag.MajorVersion);
            Assert.Equal(string.Empty, badTag.MinorVersionText);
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
                var config = new P25ConfigurationItems { DisplayAsImperialMeasurements = false };
                config.P25UnitAliasList.Add(new P25AliasInfo { ID = "1001", Alias = "Car 7" });
                config.P25TalkGroupAliasList.Add(new P25AliasInfo { ID = "4321", Alias = "Fire" });
                form.SetConfiguration(config);
                DataTable table = Get<DataTable>(form, "unitTable");
                DataRow row = table.NewRow();
                row[S(4282)] = "1001";
                row[S(19533)] = "4321";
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

                Assert.Throws<EvaluateException>(() => Get<ToolStripMenuItem>(form, "showValidGpsItem").PerformClick());
                Assert.Equal(S(20768), filterButton.Text);
            }
        }
    }
}
