using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Linq;
using RadioDiscoveryTool;
using Xunit;

namespace AliasEditor.Tests
{
    public class IdasMonitorTests
    {
        /// <summary>
        /// The tests reach private and static members of DiscoveryForm, so lookups need non-public
        /// and static flags as well as public ones.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        public IdasMonitorTests()
        {
            // xUnit builds a new instance for each test, so every test writes to its own empty log
            // folder and never reads another test's logs.
            DailyFileLog.LogFolder = Path.Combine(Path.GetTempPath(), "idaslog-" + Guid.NewGuid().ToString("N"));
        }

        private static string S(int id) => StringTable.ReadString(id);

        /// <summary>
        /// Get and Call always look the member up on DiscoveryForm, whatever owner is; pass null as
        /// owner for static members.
        /// </summary>
        private static T Get<T>(object owner, string field) => (T)typeof(DiscoveryForm).GetField(field, Any).GetValue(owner);

        private static object Call(object owner, string method, params object[] args) => typeof(DiscoveryForm).GetMethod(method, Any).Invoke(owner, args);

        /// <summary>
        /// A GPS report whose only failed check is the status pair no table text can meet (it must
        /// start with S(478) and equal S(496)); everything after that check runs as the program's.
        /// </summary>
        private class ReportPastTheStatusCheck : ExtendedResponse
        {
            public ReportPastTheStatusCheck(DeviceMessageEventArgs message, DateTime time) : base(message)
            {
                // The report counts as parsed and carries a chosen time, so history search can be
                // tested with exact times.
                ParsedOk = true;
                ReceivedTime = time;
            }
        }

        [Fact]
        public void RadioFramesAreParsedOnTheReceivePathButTheHiddenStatusKeepsTheGridEmpty()
        {
            using (var form = new DiscoveryForm())
            {
                // Reading Handle creates the window handle before any frame is fed through the
                // receiver.
                IntPtr handle = form.Handle;
                string gps = P25MonitorTests.GpsReport(S(561), 1001, out string gga);

                // The report is framed between 0x02 and 0x03, as it arrives on the line.
                var seen = P25MonitorTests.Feed(Get<MessageReceiver>(form, "comLink"), "\x02" + gps + "\x03", 1);

                Assert.Single(seen);
                // The parsed frame keeps the GGA sentence, in quotes, as extra field 6.
                Assert.Equal("\"" + gga + "\"", seen[0].ExtraFields[6]);
                // The failed status check stops the report before the grid and the history, so
                // both stay empty.
                Assert.Equal(0, Get<DataTable>(form, "unitTable").Rows.Count);
                Assert.Empty(Get<List<HistoryEntry>>(form, "history"));
                Assert.False(new ChannelResponse(seen[0]).IsValid);
                // With the status swapped, the channel check passes but the extended check still
                // fails: the status cannot both start with S(478) and equal S(496).
                var prefixed = new DeviceMessageEventArgs(gps.Replace(S(496), S(478)));
                Assert.True(new ChannelResponse(prefixed).IsValid);
                Assert.False(new ExtendedResponse(prefixed).IsValid);
            }
        }

        [Fact]
        public void UserCloseHidesTheMonitorAndAnExitClosesIt()
        {
            using (var form = new DiscoveryForm())
            {
                P25MonitorTests.UserCloseHidesAndExitCloses(form);
            }
        }

        [Fact]
        public void TrackLogPathGuardKeepsLogsInsideTheDataFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "idas-root");
            // IsInsideFolder is static, so the owner passed is null.
            Func<string, string, bool> inside = (b, p) => (bool)Call(null, "IsInsideFolder", b, p);

            Assert.True(inside(root, Path.Combine(root, "unit 7", "log.txt")));
            Assert.False(inside(root, Path.Combine(root, "..", "elsewhere", "log.txt")));
            // root + "2" starts with the same text as root but is a sibling folder, so a bare
            // string-prefix test would let it through.
            Assert.False(inside(root, root + "2" + Path.DirectorySeparatorChar + "log.txt"));
            // The data folder itself does not count as inside it.
            Assert.False(inside(root, root));
        }

        [Fact]
        public void NearestRecordIsThePositionedReportWithinTwoSeconds()
        {
            using (var form = new DiscoveryForm())
            {
                DateTime t0 = new DateTime(2026, 1, 2, 3, 4, 5);
                string gps = P25MonitorTests.GpsReport(S(561), 1001, out _).Replace(S(496), S(478));
                string plain = "*TR," + S(561) + "," + S(478) + "," + S(539) + ",4321,1001,x,-60";
                var history = Get<List<HistoryEntry>>(form, "history");
                // Two positioned reports for unit 1001 on 4321, five seconds apart, and below them
                // a plain report for the same pair that carries no position.
                history.Add(new HistoryEntry(false, new ReportPastTheStatusCheck(new DeviceMessageEventArgs(gps), t0)));
                history.Add(new HistoryEntry(false, new ReportPastTheStatusCheck(new DeviceMessageEventArgs(gps), t0.AddSeconds(5))));
                history.Add(new HistoryEntry(false, new PortRangeResponse(new DeviceMessageEventArgs(plain))));

                Func<DateTime, UnitCallRecord> nearest = t => (UnitCallRecord)Call(form, "FindNearestRecord", "1001", "4321", t);

                // Two seconds before t0 still matches, so the two-second window includes its edge.
                Assert.Equal(t0, nearest(t0.AddSeconds(-2)).Time);
                // At +1 s, t0 is 1 s away and t0+5 s is 4 s away, so t0 wins.
                Assert.Equal(t0, nearest(t0.AddSeconds(1)).Time);
                // At +3.5 s, t0 is 3.5 s away (outside the window) and t0+5 s is 1.5 s away.
                Assert.Equal(t0.AddSeconds(5), nearest(t0.AddSeconds(3.5)).Time);
                // At +8 s, the closest report is 3 s away, which is past the window, so nothing is
                // returned.
                Assert.Null(nearest(t0.AddSeconds(8)));
                // Another unit gets no record, even at the exact time of a stored report.
                Assert.Null(Call(form, "FindNearestRecord", "1002", "4321", t0));
            }
        }

        [Fact]
        public void SnapshotXmlAddsNewUnitsThenResendsTheirRecordsThenRemovesDroppedOnes()
        {
            // SaveSnapshot writes under this static data path, so it is pointed at a fresh temp
            // folder and restored in the finally block.
            FieldInfo dataPath = typeof(AppConstants).GetField("CommonDataPathH", Any);
            string saved = (string)dataPath.GetValue(null);
            string folder = Path.Combine(Path.GetTempPath(), "idas-kml-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            dataPath.SetValue(null, folder);
            try
            {
                using (var form = new DiscoveryForm())
                {
                    // ExportKml itself stops first, at the KML styles' icon Uri (a hidden string).
                    var stop = Assert.Throws<TargetInvocationException>(() => Call(form, "ExportKml"));
                    Assert.IsType<UriFormatException>(stop.InnerException);

                    Type pageType = typeof(DiscoveryForm).GetNestedType("PageEntry", Any);
                    Func<string[], object> pages = units =>
                    {
                        // PageEntry is a private nested type, so the Dictionary<string, PageEntry>
                        // that RecordUnit fills is built through reflection.
                        object entries = Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(typeof(string), pageType));
                        foreach (string unit in units)
                            Call(null, "RecordUnit", entries, "page " + unit, "name " + unit, "tag " + unit, "label", "dev " + unit, unit, "desc", "style", 48.1, 11.5, new DateTime(2026, 1, 2));
                        return entries;
                    };
                    string snapshot = Path.Combine(folder, S(21629));
                    XNamespace ns = S(21673);
                    Func<int, XName> X = id => ns + S(id);
                    Func<XElement, string, bool> hasRecord = (block, unit) => block.Descendants(X(21892)).Any(r => (string)r.Element(X(21878)) == unit);

                    // First save: 1001 is new, so it goes in the new-units block and there is
                    // nothing to resend.
                    Call(form, "SaveSnapshot", pages(new[] { "1001" }), false);
                    XElement first = XDocument.Load(snapshot).Root;
                    Assert.True(hasRecord(first.Descendants(X(3381)).Single(), "1001"));
                    Assert.Empty(first.Descendants(X(21865)));

                    // Second save: only 1002 is new; 1001, already sent, moves to the resend
                    // block.
                    Call(form, "SaveSnapshot", pages(new[] { "1001", "1002" }), false);
                    XElement second = XDocument.Load(snapshot).Root;
                    Assert.True(hasRecord(second.Descendants(X(3381)).Single(), "1002"));
                    Assert.False(hasRecord(second.Descendants(X(3381)).Single(), "1001"));
                    Assert.True(hasRecord(second.Descendants(X(21865)).Single(), "1001"));

                    // Third save: 1001 is gone, so it is listed as removed under its page name and
                    // no unit is new.
                    Call(form, "SaveSnapshot", pages(new[] { "1002" }), false);
                    XElement third = XDocument.Load(snapshot).Root;
                    XElement removed = third.Descendants(X(21805)).Single().Elements(X(21818)).Single();
                    Assert.Equal("page 1001", (string)removed.Attribute(S(21831)));
                    Assert.Empty(third.Descendants(X(3381)));
                }
            }
            finally
            {
                // The path is restored before the folder is deleted, so a failed delete still
                // leaves the setting as it was.
                dataPath.SetValue(null, saved);
                Directory.Delete(folder, true);
            }
        }
    }
}
