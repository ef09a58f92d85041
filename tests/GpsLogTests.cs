using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using AliasEditor;
using RadioDiscoveryTool;
using SharpKml.Base;
using SharpKml.Dom;
using Xunit;

namespace AliasEditor.Tests
{
    /// <summary>
    /// GPS log files to KML. The log lines carry the table's own markers, as a radio's
    /// log holds the real texts of the same ids.
    /// </summary>
    public class GpsLogTests
    {
        private static string S(int id)
        {
            return StringTable.ReadString(id);
        }

        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "gpslog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Fields in RMC order: time, status, latitude, longitude, speed in knots; the checksum is
        /// fixed text, not computed.
        /// </summary>
        private static string Rmc(string time, string status, string lat, string lon, string knots)
        {
            return "$GP" + S(68960) + "," + time + "," + status + "," + lat + ",N," + lon + ",E," + knots + ",084.4,070324,003.1,W*6A";
        }

        /// <summary>
        /// Quality is the sixth field and the altitude in metres follows the HDOP.
        /// </summary>
        private static string Gga(string time, string quality, string lat, string lon, string alt)
        {
            return "$GP" + S(68967) + "," + time + "," + lat + ",N," + lon + ",E," + quality + ",08,0.9," + alt + ",M,46.9,M,,*47";
        }

        /// <summary>
        /// GLL puts the time and status after the position, unlike RMC.
        /// </summary>
        private static string Gll(string time, string status, string lat, string lon)
        {
            return "$GP" + S(68974) + "," + lat + ",N," + lon + ",E," + time + "," + status + "*1D";
        }

        /// <summary>
        /// The grid below shows these fields in another order, with level, health text and health
        /// status first.
        /// </summary>
        private static string Battery(string time, string level)
        {
            return "$" + S(68981) + ",070324," + time + "," + level + ",Good,7.42,BelowDesign,113,79,Charging*00";
        }

        /// <summary>
        /// Depth first, a control before its children, so First() gives the outermost match.
        /// </summary>
        private static IEnumerable<T> FindControls<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found)
                {
                    yield return found;
                }
                foreach (T inner in FindControls<T>(child))
                {
                    yield return inner;
                }
            }
        }

        [Fact]
        public void ImportGpsLogsReturnsTheBatterySamplesAndStopsAtTheStyleIconUris()
        {
            string dir = TempDir();
            DailyFileLog.LogFolder = Path.Combine(dir, "log");
            string log = Path.Combine(dir, "route.log");
            File.WriteAllLines(log, new[]
            {
                Rmc("123519", S(69148), "4807.038", "01131.000", "022.4"),
                Gll("123620", S(69148), "4808.000", "01132.000"),
                Battery("123620", "87"),
            });
            DiscoveryController controller = new DiscoveryController { m_settings = new RDTSettings() };
            // Its finalizer saves the settings into the shared data folder.
            GC.SuppressFinalize(controller);
            StatusEventArgs status = null;
            // Keeps only the last status posted; the asserts read the final one.
            controller.MessagePosted += (sender, e) => status = e.Status;

            controller.ImportGpsLogs(new[] { log }, dir, "R1", out List<BatterySample> samples);

            BatterySample sample = Assert.Single(samples);
            Assert.Equal("87", sample.GetBatteryLevelText());
            Assert.Equal(7.42, sample.batteryVoltage);
            Assert.Equal(BatterySample.HealthStatus.BelowDesign, sample.batteryHealthInfo);
            Assert.Equal("Charging", sample.GetPowerStateText());
            // The date and time format (GpsPosition, ids 34008/45176) is hidden: no time is read.
            Assert.Null(sample.LocalWhen);
            // The route styles need the icon Uris (StyleCatalog), hidden too: ExportTracks logs the
            // UriFormatException and writes no KML.
            Assert.Throws<UriFormatException>(() => StyleCatalog.CreateStyle36(0d));
            Assert.StartsWith("exportPointsToKmlFile() - 2 ", DailyFileLog.GetEntries().Last().Message);
            Assert.Empty(Directory.GetFiles(dir, "*.kml"));
            Assert.False(status.Succeeded);
            Assert.Equal(S(47306), status.Text);

            // The GPS log window gets the samples as MainForm's import hands them over.
            using (MainForm4 form = new MainForm4())
            {
                form.ClearSamples(S(1301));
                form.AppendSamples(S(1301), samples);
                form.Show();
                form.SelectTab(S(1301));
                form.RefreshTab(S(1301));
                DataGridView grid = FindControls<DataGridView>(form).First();
                object[] row = grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
                // The voltage is compared as current-culture text, so the row also matches where
                // the decimal mark is a comma.
                Assert.Equal(new object[] { "", "", "87", "Good", "BelowDesign", "113", "79", 7.42.ToString(), "Charging", 0 }, row);
            }
        }

        [Fact]
        public void ReadFixesMergesSentencesByTimeAndSkipsInvalidFixes()
        {
            string log = Path.Combine(TempDir(), "merge.log");
            File.WriteAllLines(log, new[]
            {
                Gga("100000", S(69217), "4807.000", "01131.000", "545.4"),
                Rmc("100000", S(69148), "4900.000", "01200.000", "010.0"),
                Rmc("100100", "V", "4807.500", "01131.500", "010.0"),
                Gga("100200", "0", "4807.600", "01131.600", "500.0"),
                Gll("100300", S(69148), "4808.000", "01132.000"),
                Battery("100300", "87"),
                Battery("100300", "50"),
            });
            List<BatterySample> samples = new List<BatterySample>();

            // Battery samples go into the list passed by ref as well as onto the fixes.
            List<GpsPosition> fixes = new GpsFixParser().ReadFixesFromFile(log, ref samples);

            // 100000 (GGA and RMC) and 100300 (GLL) remain; the RMC with status V at 100100 and
            // the quality-0 GGA at 100200 are dropped.
            Assert.Equal(2, fixes.Count);
            // The GGA came first for 100000: its position and quality stay, the RMC adds the speed.
            Assert.Equal(48.116667, fixes[0].Latitude);
            Assert.Equal(545.4, fixes[0].Altitude);
            // 10.0 knots × 1.852 = 18.52 km/h.
            Assert.Equal(18.52, fixes[0].SpeedKph);
            Assert.Equal(S(69217), fixes[0].GpsFixQuality);
            // No battery line shares 100000, so no context is attached.
            Assert.Null(fixes[0].Context);
            // The GLL's status is read without its checksum; the battery line goes to it.
            Assert.Equal(S(69184), fixes[1].GpsFixDescription);
            // 01132.000 is 11 + 32/60 = 11.533333.
            Assert.Equal(11.533333, fixes[1].Longitude);
            Assert.Equal("87", fixes[1].Context.GetBatteryLevelText());
            // Of the two battery lines at 100300 only the first, 87, is kept, both on the fix and
            // in samples.
            Assert.Equal("87", Assert.Single(samples).GetBatteryLevelText());
        }

        [Fact]
        public void CalculateTwiceGivesTheSameTotals()
        {
            TrackStatistics track = new TrackStatistics("route");
            DateTime start = new DateTime(2024, 3, 7, 10, 0, 0, DateTimeKind.Utc);
            track.Points.Add(new GpsPosition { Latitude = 48.0, Longitude = 11.0, When = start });
            track.Points.Add(new GpsPosition { Latitude = 48.1, Longitude = 11.0, When = start.AddMinutes(30) });

            // Calculated twice to show the totals are recomputed, not added to: 30 minutes stays
            // 0.5 hours.
            track.Calculate();
            track.Calculate();

            Assert.Equal(System.TimeSpan.FromMinutes(30), track.MovingTime);
            Assert.Equal(0.5, track.TotalHours);
            // Over 0.5 h the average speed is the distance times 2, rounded to three places.
            Assert.Equal(Math.Round(track.DistanceKm * 2, 3), track.AverageKmh);
        }

        [Fact]
        public void IsSameFixAsSeesAFieldValidInOnlyOneFix()
        {
            GpsPosition withAltitude = new GpsPosition();
            withAltitude.ParseAltitude("545.4");
            GpsPosition withPosition = new GpsPosition();
            withPosition.ParseLatitude("4807.038", "N");

            // A field valid in one fix and not in the other makes the fixes differ, in either
            // order.
            Assert.False(withAltitude.IsSameFixAs(new GpsPosition()));
            Assert.False(new GpsPosition().IsSameFixAs(withPosition));
        }

        [Fact]
        public void WriteEmptyDocumentIfMissingWritesAnEmptyKmlDocumentOnce()
        {
            string dir = TempDir();
            string path = Path.Combine(dir, AppConstants.DataPathM);

            new KmlExporter3().WriteEmptyDocumentIfMissing(dir);

            XmlDocument kml = new XmlDocument();
            kml.Load(path);
            Assert.Equal("Document", kml.DocumentElement.LocalName);
            Assert.Equal("http://www.opengis.net/kml/2.2", kml.DocumentElement.NamespaceURI);
            Assert.False(kml.DocumentElement.HasChildNodes);
            // Overwritten by hand so the second call can show an existing file is left as it is.
            File.WriteAllText(path, "kept");
            new KmlExporter3().WriteEmptyDocumentIfMissing(dir);
            Assert.Equal("kept", File.ReadAllText(path));
        }

        [Fact]
        public void SerializerWritesTheRouteAsExportTracksBuildsIt()
        {
            Placemark route = new Placemark { Name = "Route", Visibility = true, GXBalloonVisibility = false };
            // unchecked lets a constant above int.MaxValue wrap to a negative int instead of
            // failing to compile.
            route.AddStyle(new Style { Line = new LineStyle { Color = new Color32(unchecked((int)KmlTemplates.YellowColor)), Width = 3.0 } });
            route.Time = new SharpKml.Dom.TimeSpan { Begin = new DateTime(2024, 3, 7, 12, 35, 19, DateTimeKind.Utc) };
            LineString line = new LineString { Tessellate = true, Coordinates = new CoordinateCollection() };
            // Vector takes latitude first; KML writes lon,lat,alt, so this reads
            // 11.516667,48.1173,545.4.
            line.Coordinates.Add(new Vector(48.1173, 11.516667, 545.4));
            route.Geometry = line;
            route.Description = new Description { Text = "Time: <b>12:35</b>" };
            Folder folder = new Folder { Name = "Route" };
            folder.AddFeature(route);
            Document document = new Document { Name = "R1" };
            document.AddFeature(folder);
            MemoryStream stream = new MemoryStream();

            new Serializer().Serialize(document, stream);

            XmlDocument kml = new XmlDocument();
            kml.LoadXml(Encoding.UTF8.GetString(stream.ToArray()));
            XmlNamespaceManager ns = new XmlNamespaceManager(kml.NameTable);
            ns.AddNamespace("k", "http://www.opengis.net/kml/2.2");
            XmlNode placemark = kml.SelectSingleNode("/k:Document/k:Folder/k:Placemark", ns);
            Assert.Equal("11.516667,48.1173,545.4", placemark.SelectSingleNode("k:LineString/k:coordinates", ns).InnerText.Trim());
            // KML writes colours as aabbggrr hex.
            Assert.Equal("e000ffff", placemark.SelectSingleNode("k:Style/k:LineStyle/k:color", ns).InnerText);
            // Begin is DateTimeKind.Utc, so the time is written with a trailing Z and no offset.
            Assert.Equal("2024-03-07T12:35:19Z", placemark.SelectSingleNode("k:TimeSpan/k:begin", ns).InnerText);
            Assert.Equal("Time: <b>12:35</b>", placemark.SelectSingleNode("k:description", ns).InnerText);
        }
    }
}
