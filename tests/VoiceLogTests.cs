using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using RadioDiscoveryTool;
using RadioDiscoveryTool.ToKML;
using Xunit;

namespace AliasEditor.Tests
{
    /// <summary>
    /// Voice call logs and the Tools window's WAV check. The RIFF and chunk ids, layout
    /// markers and separators come from the string table, as the parser compares with them.
    /// </summary>
    public class VoiceLogTests
    {
        static string T(int id) => StringTable.ReadString(id);

        static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "voicelog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            DailyFileLog.LogFolder = folder;
            return folder;
        }

        static byte[] Chunk(string id, byte[] data)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes(id));
            w.Write(data.Length);
            w.Write(data);
            if (data.Length % 2 == 1) w.Write((byte)0);
            return ms.ToArray();
        }

        /// <summary>
        /// A mono PCM call log (2 s at 8000 bytes/s) with an INFO list holding a Full layout name.
        /// </summary>
        static string WriteCallLog(string folder, string name)
        {
            var fmt = new MemoryStream();
            var fw = new BinaryWriter(fmt);
            fw.Write((short)1); fw.Write((short)1); fw.Write(8000); fw.Write(8000); fw.Write((short)1); fw.Write((short)8);
            byte[] info = Encoding.ASCII.GetBytes(T(44438))
                .Concat(Chunk(T(70885), Encoding.UTF8.GetBytes("Call" + T(70729) + "146.5" + T(34008) + "Group" + T(34008) + "RX\0")))
                .Concat(Chunk(T(70894), Encoding.UTF8.GetBytes("ESN1\0"))).ToArray();
            byte[] body = Encoding.ASCII.GetBytes(T(70930))
                .Concat(Chunk(T(70840), fmt.ToArray()))
                .Concat(Chunk(T(70849), new byte[16000]))
                .Concat(Chunk(T(70921), info)).ToArray();
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(T(70912)).Concat(BitConverter.GetBytes(body.Length)).Concat(body).ToArray());
            return path;
        }

        static VoiceCallLogInfo Parse(string method, string text)
        {
            object[] args = { text, new VoiceCallLogInfo() };
            typeof(CallLogParser).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new CallLogParser(), args);
            return (VoiceCallLogInfo)args[1];
        }

        // As the Voice log worker runs it: the RIFF id read from the file is four characters,
        // the table's RIFF id is not, so WaveInfoReader.TryReadFile never accepts a file and no
        // call is parsed or exported.
        [Fact]
        public void VoiceCallLogsStopAtTheRiffIdAndNothingIsExported()
        {
            string folder = TempFolder();
            string output = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
            string[] files = Enumerable.Range(0, 3).Select(i => WriteCallLog(folder, "call" + i + ".wav")).ToArray();
            var controller = new DiscoveryController { m_settings = new RDTSettings() };
            GC.SuppressFinalize(controller);
            controller.SetDistanceUnit(DistanceUnit.FileOnly);
            MessageEventArgs posted = null;
            controller.MessagePosted += (s, e) => posted = e;

            Assert.All(controller.GetFileKinds(files).Values, kind => Assert.Equal(FileKind.Unknown, kind));
            controller.ParseVoiceCallLogs(files, output, out List<VoiceCallLogInfo> calls, out string exported);

            Assert.Null(calls);
            Assert.Equal(string.Empty, exported);
            Assert.Empty(Directory.GetFileSystemEntries(output));
            Assert.Equal(T(47634), posted.Status.Text);
            Assert.False(posted.Status.Succeeded);
            var reader = new WaveInfoReader();
            reader.TryReadFile(files[0]);
            Assert.False(reader.IsFileValid);
        }

        // The Tools window's check rejects the same file at the RIFF header, before the format.
        [Fact]
        public void ToolsWaveCheckStopsAtTheRiffHeader()
        {
            string file = WriteCallLog(TempFolder(), "message.wav");
            using (var form = new MainForm5())
            {
                form.Show();
                bool valid = (bool)typeof(MainForm5).GetMethod("ValidateWaveFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file });

                Assert.False(valid);
                Assert.Equal(TimeSpan.Zero, form.Duration);
                Assert.Equal("Không tìm thấy tiêu đề RIFF trong file", DailyFileLog.GetEntries().Last().Message);
            }
        }

        [Fact]
        public void MissingOrUnreadableFilesGiveNoCall()
        {
            string folder = TempFolder();
            string text = Path.Combine(folder, "notes.wav");
            File.WriteAllText(text, "not a wave file");
            var parser = new CallLogParser();
            var info = new VoiceCallLogInfo();

            Assert.Null(parser.LoadCallLog(Path.Combine(folder, "missing.wav")));
            Assert.Null(parser.LoadCallLog(text, DistanceUnit.Extended));
            Assert.Equal(FileKind.Unknown, parser.DetectCallLogType(text));
            // The file facts are set before the audio is read, so they stay after a failed parse.
            Assert.False(parser.TryParseCallLog(ref info, text, DistanceUnit.Extended));
            Assert.Equal("notes.wav", info.FileName);
            Assert.Equal("15", info.FileSize);
            Assert.Equal(Path.GetFileName(folder), info.ParentDir);
        }

        [Fact]
        public void LayoutNamesGiveTitleTypeAndDirection()
        {
            string sep = T(34008);
            string three = "Call" + T(70729) + "146.5" + sep + "Group" + sep + "RX";
            string four = "Call" + T(70729) + "146.5" + sep + "Group" + sep + "Alert" + sep + "TX";

            VoiceCallLogInfo full = Parse("ParseFullName", three);
            Assert.Equal(("Call", "Group", "RX"), (full.Title, full.TypeOfCall, full.CallDirection));
            VoiceCallLogInfo strict = Parse("ParseStrictName", four);
            Assert.Equal(("Group" + sep + "Alert", "TX"), (strict.TypeOfCall, strict.CallDirection));
            // The minimal layout has no direction; the date is rebuilt from the last two parts.
            VoiceCallLogInfo minimal = Parse("ParseMinimalName", "Call" + T(70729) + "146.5" + sep + "Group" + sep + "01/02/2026" + sep + "10:00:00");
            Assert.Equal(("Group", T(478), "01/02/2026" + sep + "10:00:00"), (minimal.TypeOfCall, minimal.CallDirection, minimal.CreationDate));
        }

        [Fact]
        public void FullCommentsFillCallInfoAndDetails()
        {
            string comments = "7 12.34'56\"N 098.45'36\"W 123.456m Grp,200,100 " + T(70829)
                + " -95 12.30'00\"N 098.45'00\"W 50m 128 Z1" + T(551) + "-7 3 T S A C -97" + T(41665);

            VoiceCallLogInfo call = Parse("ParseFullComments", comments);

            Assert.Equal(("7", "Grp", "200", "100"), (call.CallInfo.CallTrkSite, call.CallInfo.CallType, call.CallInfo.CallTo, call.CallInfo.CallFromUnit));
            Assert.Equal((12.582222, -98.76, 123.46), (call.CallInfo.LocalLatLong.Latitude, call.CallInfo.LocalLatLong.Longitude, call.CallInfo.LocalLatLong.Altitude));
            // The details text starts at the marker, so the marker is the first detail token.
            Assert.Equal(T(70829), call.CallDetails.TxPowerRf);
            Assert.Equal(("-95", 12.5, -98.75, 50.0), (call.CallDetails.RxRSSI, call.CallDetails.RxLatLong.Latitude, call.CallDetails.RxLatLong.Longitude, call.CallDetails.RxLatLong.Altitude));
            Assert.Equal(("128", "50" + T(70734)), (call.CallDetails.LocalVolume, call.CallDetails.LocalVolumePercentage));
            Assert.Equal("Z1" + T(551), call.CallDetails.LocalZone);
            Assert.Equal("7", call.CallDetails.LocalChannel);
            Assert.Equal(("3", "T", "S", "A", "C"), (call.CallDetails.LocalSqlSetting, call.CallDetails.LocalSqlTight, call.CallDetails.LocalScanSetting, call.CallDetails.LocalAlertSetting, call.CallDetails.LocalCallMarkSetting));
            Assert.Equal("-97" + T(41665), call.CallDetails.RxRSSIAverage30Sec);
        }

        [Fact]
        public void MinimalFixedCommentsSplitHeadRoutingAndFixedTail()
        {
            string details = "-95 12.30'00\"N 098.45'00\"W 50.5".PadRight(40);
            string comments = "12.34'56\"N 098.45'36\"W 123m " + "100" + T(70729) + "200" + T(70729) + "R1" + T(70729) + "D5" + " " + details + "!";

            VoiceCallLogInfo call = Parse("ParseMinimalFixedComments", comments);

            Assert.Equal((12.582222, -98.76, 123.0), (call.CallInfo.LocalLatLong.Latitude, call.CallInfo.LocalLatLong.Longitude, call.CallInfo.LocalLatLong.Altitude));
            Assert.Equal(("-95", RssiRating.Excellent), (call.CallDetails.RxRSSI, call.CallDetails.rssiRating));
            Assert.Equal((12.5, -98.75, 50.5), (call.CallDetails.RxLatLong.Latitude, call.CallDetails.RxLatLong.Longitude, call.CallDetails.RxLatLong.Altitude));
            Assert.Equal(("100", "200", "R1", "D5"), (call.CallInfo.CallFromUnit, call.CallInfo.CallTo, call.CallInfo.CallRXRptr, call.CallInfo.CallDSqlCode));
        }

        [Theory]
        [InlineData("S9", RssiRating.Excellent)]
        [InlineData("S6", RssiRating.Good)]
        [InlineData("S4", RssiRating.Fair)]
        [InlineData("S2", RssiRating.Poor)]
        [InlineData("-100", RssiRating.Good)]
        [InlineData("-117", RssiRating.Fair)]
        [InlineData("-118", RssiRating.Poor)]
        [InlineData("n/a", RssiRating.Unknown)]
        public void SignalRatingFollowsSUnitsOrDbm(string rssi, RssiRating rating)
        {
            Assert.Equal(rating, new CallLogParser().GetSignalRating(rssi));
        }

        // Map > Show selected calls, twice on the same calls: the first run points the calls at
        // WavFiles/Current, so the second must keep their copies there when it empties the folder.
        // Each run stops at the style icon Uri after the copies.
        [Fact]
        public void MappingTheSameCallsAgainKeepsTheirWavFilesInCurrent()
        {
            string folder = TempFolder();
            var call = new VoiceCallLogInfo { FileName = "call0.wav", LongFileName = WriteCallLog(folder, "call0.wav"), CallDirection = "RX", FileGenre = string.Empty };
            var calls = new List<VoiceCallLogInfo> { call };

            for (int run = 0; run < 2; run++)
                Assert.Throws<UriFormatException>(() => new KmlExporter2().RefreshKmlFolder(folder, calls, false, false));

            Assert.True(File.Exists(Path.Combine(folder, "WavFiles", "Current", "call0.wav")));
        }

        // The player's elapsed time: a call of no known duration gives a zero limit, which is no
        // limit, so the timing keeps running past the first tick.
        [Fact]
        public void TimingWithNoLimitKeepsCounting()
        {
            using (var timeline = new TimelineControl())
            {
                timeline.ShowEntry("call0.wav", TimeSpan.Zero);
                timeline.StartTiming();
                System.Threading.Thread.Sleep(20);
                typeof(TimelineControl).GetMethod("RefreshTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timeline, new object[] { null, EventArgs.Empty });

                Assert.True(timeline.IsRunning());
            }
        }

        [Fact]
        public void FrontStereoIsFrontLeftAndRight()
        {
            Assert.Equal(SpeakerMask.FrontLeft | SpeakerMask.FrontRight, SpeakerMask.FrontStereo);
        }

        // The export makes <out>/<ESN>/WavFiles and copies the WAV there, then stops at the style
        // icon Uri, a hidden string (StyleCatalog).
        [Fact]
        public void ExportCopiesTheWavIntoTheChosenFolderThenStopsAtTheStyleIconUri()
        {
            string folder = TempFolder();
            string wav = WriteCallLog(folder, "call0.wav");
            var call = new VoiceCallLogInfo { FileName = "call0.wav", LongFileName = wav, RadioESN = "ESN1", CallDirection = "RX", FileGenre = string.Empty };
            call.CallInfo.LocalLatLong.SetLatitude("12.34'56\"N");
            call.CallInfo.LocalLatLong.SetLongitude("098.45'36\"W");
            string pinOnly = null;

            Assert.Throws<UriFormatException>(() => new KmlExporter2().ExportCallLogs(folder, new List<VoiceCallLogInfo> { call }, new RDTSettings(), new CallLogParser(), ref pinOnly));

            Assert.True(File.Exists(Path.Combine(folder, "ESN1", "WavFiles", "call0.wav")));
            Assert.Equal(string.Empty, pinOnly);
        }
    }
}
