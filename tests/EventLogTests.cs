using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AliasEditor;
using RadioDiscoveryTool;
using Xunit;

namespace AliasEditor.Tests
{
    public class EventLogTests
    {
        private static string S(int id)
        {
            return StringTable.ReadString(id);
        }

        /// <summary>
        /// One DevicePacket: a 2-byte big-endian length, then the UTF-8 bytes of the text.
        /// </summary>
        private static byte[] Frame(string text)
        {
            DevicePacket packet = new DevicePacket();
            packet.payload = Encoding.UTF8.GetBytes(text);
            packet.payloadLength = (ushort)packet.payload.Length;
            return packet.Encode();
        }

        /// <summary>
        /// key=value fields joined by S(12377), as FromLines splits them again.
        /// </summary>
        private static string Record(string tenant, string unit, string type, string status, string gpsType)
        {
            return string.Join(S(12377), new[] { "tn=" + tenant, "uid=" + unit, "type=" + type, "ant=1", "reg=1", "sts=" + status, "g_type=" + gpsType,
                "gps1=$GP" + S(68960) + ",123519," + S(69148) + ",4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W" });
        }

        /// <summary>Unit logs go under AppConstants.CommonDataPathE; moved to a temp folder here.</summary>
        private static readonly string DataFolder;

        /// <summary>
        /// Runs before any test in this class, so unit logs are written under the temp folder.
        /// </summary>
        static EventLogTests()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "ltelog-" + Guid.NewGuid().ToString("N"));
            // CommonDataPathE is static, so SetValue takes null as its target.
            typeof(AppConstants).GetField("CommonDataPathE").SetValue(null, DataFolder);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Gives up silently when the time is over; the assert that follows reports what did or did
        /// not arrive.
        /// </summary>
        private static void PumpUntil(Func<bool> done, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void RecordsFromTheLteServerReachTheUnitsTabAndTheUnitLog()
        {
            // Port 0 lets the system pick a free port; the form is pointed at it below.
            using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            using (EventLogForm form = new EventLogForm())
            {
                LTEConfigurationItems configuration = new LTEConfigurationItems();
                configuration.LTEGPSIPAddress = "127.0.0.1";
                configuration.LTEGPSUDPPort = ((IPEndPoint)server.Client.LocalEndPoint).Port;
                LTEProcessConfigurationItems tenant = new LTEProcessConfigurationItems();
                tenant.TenantId = 7;
                tenant.AliasList.Add(new AliasInformation { UnitId = 101, UnitAlias = "north" });
                configuration.LTEProcessConfigList.Add(tenant);
                form.Show();
                form.SetLteConfiguration(configuration, false);
                form.StartMonitoring();
                form.ShowLog(S(1301));

                // The manager authenticates about 4 s after the start (on its timer thread): one framed MD5.
                IPEndPoint client = null;
                // Eight seconds covers the start delay of about four seconds before the first
                // send.
                server.Client.ReceiveTimeout = 8000;
                byte[] authorization = server.Receive(ref client);
                // A length of 0,16 is a 16-byte payload, the size of an MD5 digest; with the
                // 2-byte header that makes 18.
                Assert.Equal(new byte[] { 0, 16 }, authorization.Take(2).ToArray());
                Assert.Equal(18, authorization.Length);

                byte[] answer = Frame(S(53846) + S(53857));
                // The reply goes to the endpoint the authorization came from, where the manager
                // listens.
                server.Send(answer, answer.Length, client);
                byte[] record = Frame(Record("7", "101", "3", "110", "0"));
                server.Send(record, record.Length, client);

                List<TabItem> tabs = Field<List<TabItem>>(form, "tabItems");
                // If nothing arrives within 5 s the table stays empty and Assert.Single fails
                // below.
                PumpUntil(() => tabs[0].Table.Rows.Count > 0, 5000);
                DataRow row = Assert.Single(tabs[0].Table.Rows.Cast<DataRow>());
                Assert.Equal(101, row[S(4323)]);
                Assert.Equal("north", row[S(35091)]);
                Assert.Equal(Config.UnitNames[3], row[S(25213)]);
                Assert.Equal(Config.Headers[1], row[S(35120)]);
                Assert.Equal(Config.Labels[1], row[S(35139)]);
                Assert.Equal(S(27740), row[S(35154)]);
                Assert.Contains(S(68960), (string)row[S(35068)]);
                Assert.Equal(S(20013), Field<ToolStripStatusLabel>(form, "connectionLabel").Text);

                // The unit's log holds one line per report, but the line format S(274) has no
                // placeholder, so the report itself is lost (DeviceEntry.cs SaveLog).
                string log = Assert.Single(Directory.GetFiles(Path.Combine(DataFolder, S(53341) + "127.0.0.1" + S(19993) + "101")));
                Assert.Equal(new[] { S(274) }, File.ReadAllLines(log));

                form.StopMonitoring();
                Assert.Equal(S(20032), Field<ToolStripStatusLabel>(form, "connectionLabel").Text);
            }
        }

        [Fact]
        public void DevicePacketFramesWithABigEndianLengthAndShortInputThrows()
        {
            DevicePacket packet = new DevicePacket();
            packet.payload = new byte[300];
            packet.payloadLength = 300;
            byte[] bytes = packet.Encode();
            // 0x01, 0x2C is 1 × 256 + 44 = 300; with the 2 header bytes the frame is 302 long.
            Assert.Equal(new byte[] { 0x01, 0x2C }, bytes.Take(2).ToArray());
            Assert.Equal(302, packet.GetEncodedSize());
            DevicePacket decoded = packet.Decode(bytes);
            Assert.Equal(300, decoded.payloadLength);
            Assert.Equal(300, decoded.payload.Length);
            // One byte cannot hold the 2-byte length header.
            Assert.Throws<EndOfStreamException>(() => packet.Decode(new byte[] { 0x01 }));
        }

        [Fact]
        public void ParseResponseTellsAuthorizationRepliesFromRecords()
        {
            GpsConnectionManager manager = new GpsConnectionManager();
            List<ParsedRecord> records = new List<ParsedRecord>();
            Assert.Equal(Alignment.Partial, manager.ParseResponse(Frame(S(53846)), ref records));
            Assert.Equal(Alignment.Success, manager.ParseResponse(Frame(S(53846) + S(53857)), ref records));
            Assert.Empty(records);

            // Two frames in one datagram give two records; the last frame decides the result.
            byte[] two = Frame(Record("1", "101", "3", "1", "0")).Concat(Frame(Record("1", "102", "3", "1", "0"))).ToArray();
            Assert.Equal(Alignment.Error, manager.ParseResponse(two, ref records));
            Assert.Equal(new[] { "101", "102" }, records.Select(r => r.UnitId).ToArray());

            // A truncated header is logged and yields nothing.
            records.Clear();
            Assert.Equal(Alignment.None2, manager.ParseResponse(new byte[] { 0x00 }, ref records));
            Assert.Empty(records);
        }

        /// <summary>
        /// Serializes to its one tag byte, so each received datagram shows which message it was.
        /// </summary>
        private class Probe : RadioDiscoveryTool.VEPG4Interface.Messaging.MessageBase
        {
            public byte Tag;

            public override byte[] Serialize()
            {
                return new[] { Tag };
            }
        }

        [Fact]
        public void EveryQueuedMessageIsSentInTurn()
        {
            using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                UdpDiscoveryClient client = new UdpDiscoveryClient();
                Assert.True(client.Start("127.0.0.1", ((IPEndPoint)server.Client.LocalEndPoint).Port));
                // The first goes out at once, the rest one per timer tick, whatever their type.
                client.QueueMessage(new Probe { Tag = 1 });
                client.QueueMessage(new Probe { Tag = 2 });
                client.QueueMessage(new RadioDiscoveryTool.VEPG4Interface.Messaging.TXPkt_Authorization());
                IPEndPoint from = null;
                server.Client.ReceiveTimeout = 3000;
                Assert.Equal(new byte[] { 1 }, server.Receive(ref from));
                Assert.Equal(new byte[] { 2 }, server.Receive(ref from));
                // The authorization goes out as 18 bytes, the same 2-byte length and 16-byte
                // payload as above.
                Assert.Equal(18, server.Receive(ref from).Length);
                client.Stop();
            }
        }

        [Fact]
        public void ReceivingGoesOnAfterASendNobodyTook()
        {
            int port;
            // The port is bound and released at once, so nothing listens on it when the first send
            // goes out.
            using (UdpClient gone = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                port = ((IPEndPoint)gone.Client.LocalEndPoint).Port;
            }
            UdpDiscoveryClient client = new UdpDiscoveryClient();
            List<byte[]> received = new List<byte[]>();
            // Events without a payload are ignored; the list is locked because the event may come
            // from another thread.
            client.PacketReceived += (sender, e) => { if (e.Payload != null) lock (received) received.Add(e.Payload); };
            Assert.True(client.Start("127.0.0.1", port));
            // No server yet: the refusal ends the pending receive with an exception.
            Assert.True(client.SendBytes(new byte[] { 1 }));
            // Leaves time for the refusal to reach the pending receive before a server binds the
            // port.
            System.Threading.Thread.Sleep(300);
            // Binds the port the client sent to, so the client's target now has a listener.
            using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, port)))
            {
                // Sent to the client's own bound endpoint, read from its private _udpClient.
                server.Send(new byte[] { 2 }, 1, (IPEndPoint)Field<UdpClient>(client, "_udpClient").Client.LocalEndPoint);
                PumpUntil(() => { lock (received) return received.Count > 0; }, 3000);
                lock (received) Assert.Equal(new byte[] { 2 }, Assert.Single(received));
            }
            client.Stop();
        }

        [Fact]
        public void RecordsBecomeUnitsWithAliasesStatusTextsAndCollapsedHistory()
        {
            ParsedRecord record = new ParsedRecord().FromLines(Record("7", "101", "11", "5", "0").Split(new[] { S(12377) }, StringSplitOptions.None).ToList());
            Assert.Equal("7", record.Tenant);
            // With no gps1 line, GpsSentence is empty rather than null.
            Assert.Equal("", new ParsedRecord().FromLines(new List<string> { "uid=1" }).GpsSentence);

            List<StatusMsgInformation> statuses = new List<StatusMsgInformation> { new StatusMsgInformation { StatusMsgNumber = 5, StatusMsgAlias = "on scene" } };
            List<AliasInformation> aliases = new List<AliasInformation> { new AliasInformation { UnitId = 101, UnitAlias = "north" } };
            DeviceGroup group = new DeviceGroup();
            group.AddOrUpdate(record, statuses, aliases);
            // The same record twice still gives one unit.
            group.AddOrUpdate(record, statuses, aliases);
            DeviceEntry unit = Assert.Single(group.Entries);
            Assert.Equal("north", unit.UnitAlias);
            // Type 11 comes back as its own text, where type 3 below maps through
            // Config.UnitNames.
            Assert.Equal("11", unit.UnitName);
            // GPS type 0 (ErrorTexts[0]) lets identical reports collapse into one history entry.
            StatusEntry status = Assert.Single(unit.History);
            Assert.Equal("on scene", status.Message);
            Assert.NotNull(status.Position);

            ParsedRecord other = new ParsedRecord().FromLines(Record("7", "101", "3", "0", "1").Split(new[] { S(12377) }, StringSplitOptions.None).ToList());
            group.AddOrUpdate(other, statuses, new List<AliasInformation>());
            group.AddOrUpdate(other, statuses, new List<AliasInformation>());
            // Two identical reports with GPS type 1 each add an entry, unlike type 0 above: 1 + 2
            // = 3.
            Assert.Equal(3, unit.History.Count);
            Assert.Equal(S(53121), unit.History[0].Message);
            // An empty alias list clears the alias set by the earlier report.
            Assert.Equal("", unit.UnitAlias);
            Assert.Equal(Config.UnitNames[3], unit.UnitName);

            // A label given to the group stays through later reports.
            group.SetLabel("east", "");
            group.AddOrUpdate(other, statuses, aliases);
            Assert.Equal("east", group.Key);
        }

        [Fact]
        public void UnitLogsGoToOneFolderPerServerAndUnitAndEachReportOnce()
        {
            DeviceGroup group = new DeviceGroup();
            group.AddOrUpdate(new ParsedRecord().FromLines(new List<string> { "uid=42", "sts=3" }), new List<StatusMsgInformation>(), new List<AliasInformation>());
            DeviceEntry unit = group.Entries[0];
            // Gives only lines not logged yet, so an unchanged unit gives none the second time.
            List<string> lines = unit.BuildLogLines("10.1.1.1");
            Assert.Single(lines);
            Assert.Empty(unit.BuildLogLines("10.1.1.1"));

            unit.SaveLog("10.1.1.1", lines);
            string unitFolder = Path.Combine(DataFolder, S(53341) + "10.1.1.1" + S(19993) + "42");
            string file = Assert.Single(Directory.GetFiles(unitFolder));
            // The name ends with separator, server, separator, unit id and the S(53350) suffix.
            Assert.EndsWith(S(19993) + "10.1.1.1" + S(19993) + "42" + S(53350), file);
            // Each line is written through the format S(274), which has no placeholder: the line is lost.
            Assert.Equal(new[] { S(274) }, File.ReadAllLines(file));
        }
    }
}
