/*
 * Builds one KML file from a radio's GPS tracks and writes it to the output folder. ExportTracks
 * turns each track that has points into a folder holding a "Route" folder, with a single line
 * placemark over the track's time range, and a "Reads" folder with one placemark per point. The
 * finished folders go into one SharpKml Document with shared styles, which is serialized to disk
 * and then opened. CreateLineStyle gives the route its own line and balloon style. Errors are
 * logged, not thrown, and the bool result says whether the file got written.
 */
using RadioDiscoveryTool;
using SharpKml.Base;
using SharpKml.Dom;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AliasEditor
{
    internal class KmlExporter
    {
        public KmlExporter()
        {
        }

        /// <summary>
        /// A null tracks list throws here because the loop sits outside any try. Per-track and
        /// write failures are only logged. The result is true once serialization ends, even if
        /// opening the file later fails.
        /// </summary>
        public bool ExportTracks(string outputFolder,
            string radioId, List<TrackStatistics> tracks,
            RDTSettings settings)
        {
            var written = false;
            // Folders are collected first, so a file is created only when at least one track was
            // built in full.
            List<SharpKml.Dom.Folder> trackFolders
                = new List<SharpKml.Dom.Folder>();
            foreach (var track in tracks)
            {
                // Tracks without points are logged by title and skipped, so they add no empty
                // folder.
                if (track.Points.Count() > 0)
                {
                    // An exception in one track drops only that track, because its folder joins
                    // trackFolders at the very end of this block; the other tracks still export.
                    try
                    {
                        var folder = new SharpKml.Dom.Folder();

                        // The same setting that puts the radio id in the file name also changes
                        // the folder label. For example, radioId "1234" and title "Morning" give
                        // "GPS Points: 1234/Morning".
                        if (settings.GPSLogConfiguration.UseRadioIdInFileName)
                        {
                            folder.Name = "GPS Points: " + radioId + "/" + track.Title;
                        }
                        else
                        {
                            folder.Name = track.Title;
                        }
                        folder.Visibility = true;
                        var routeFolder = new SharpKml.Dom.Folder();
                        var pointsFolder = new SharpKml.Dom.Folder();
                        routeFolder.Name = "Route";
                        pointsFolder.Name = "Reads";
                        var route = new SharpKml.Dom.Placemark();
                        // The route name takes the track's own RadioId, not the radioId parameter
                        // used for the folder and file names.
                        route.Name = string.Format("Route: {0} / {1}", track.RadioId, track.Title);
                        route.GXBalloonVisibility = false;
                        route.Description = new SharpKml.Dom.Description();
                        var summary = string.Format(
                            "Distance: {0} km\r\nAverage Speed: {1} km/h\r\nMoving Time: {2}\r\nDistance: {3} miles\r\nAverage Speed: {4} mph", new object[]
                            {
                                track.DistanceKm, track.AverageKmh,
                                track.MovingTime.ToString(), track.DistanceMiles,
                                track.AverageMph
                            });
                        // The table template is filled with a heading as {0} and the multi-line
                        // summary as {1}.
                        route.Description.Text = string.Format(KmlTemplates.DescriptionTableTemplate, "Route Summary:", summary);
                        route.Visibility = true;
                        // The route carries its own inline style, while point placemarks refer to
                        // document-level styles by StyleUrl.
                        route.AddStyle(CreateLineStyle(KmlTemplates.YellowColor));
                        var timeSpan = new SharpKml.Dom.TimeSpan();
                        // Begin and End come from the first and last points in stored order, not
                        // from the earliest and latest times. Either value may be null if those
                        // points lack that timestamp.
                        if (settings.GPSLogConfiguration.UseLocalTime)
                        {
                            timeSpan.Begin = track.Points.First().LocalWhen;
                            timeSpan.End = track.Points.Last().LocalWhen;
                        }
                        else
                        {
                            timeSpan.Begin = track.Points.First().When;
                            timeSpan.End = track.Points.Last().When;
                        }
                        route.Time = timeSpan;
                        System.DateTime pointTime;
                        var lineString = new SharpKml.Dom.LineString();
                        lineString.Tessellate = true;
                        lineString.Coordinates = new CoordinateCollection();
                        var pointIndex = 0;
                        foreach (var point in track.Points)
                        {
                            // Reset for each point. If no usable time is found, DateTime.MinValue
                            // is still written into the point's Timestamp below.
                            pointTime = System.DateTime.MinValue;
                            if (point.When == null && point.LocalWhen == null)
                            {
                                DailyFileLog.WriteLog(string.Format("logProcessing.ExportPointsToKmlFile() - GPS Log missing timestamps for point", new object[0]), Mode.Enabled);
                            }
                            // In local-time mode a missing local time falls back to UTC, and that
                            // fallback is logged. In UTC mode there is no fallback to local time.
                            if (settings.GPSLogConfiguration.UseLocalTime)
                            {
                                if (point.LocalWhen != null)
                                {
                                    pointTime = point.LocalWhen.Value;
                                }
                                else if (point.When != null)
                                {
                                    pointTime = point.When.Value;
                                    DailyFileLog.WriteLog(string.Format("logProcessing.ExportPointsToKmlFile() - GPS point missing local time; using UTC instead", new object[0]), Mode.Enabled);
                                }
                            }
                            else if (point.When != null)
                            {
                                pointTime = point.When.Value;
                            }
                            // Coordinates are appended in point order, so the tessellated line
                            // follows the recorded sequence.
                            lineString.Coordinates.Add(new SharpKml.Base.Vector(point.Latitude, point.Longitude, point.Altitude));
                            var placemark = new SharpKml.Dom.Placemark();
                            // Placemark numbers are 1-based, so index 0 becomes "Point 1".
                            placemark.Name = string.Format("Point {0}", (pointIndex + 1).ToString());
                            placemark.Geometry = new SharpKml.Dom.Point
                            {
                                Coordinate = new SharpKml.Base.Vector(point.Latitude, point.Longitude, point.Altitude)
                            };
                            placemark.Description = new SharpKml.Dom.Description();
                            // When altitude or speed is not valid, the value is left empty but its
                            // label still appears, e.g. a bare "Alt: " line.
                            var altitudeText = "";
                            if (point.IsAltValid)
                            {
                                altitudeText = string.Format("{0}m / {1}ft", point.Altitude.ToString("F2"), point.FtAltitude.ToString("F2"));
                            }
                            var speedText = "";
                            if (point.IsSpeedValid)
                            {
                                speedText = string.Format("{0}Kph / {1}Mph", point.SpeedKph.ToString(), point.SpeedMph.ToString());
                            }
                            var details = string.Format(
                                "\r\nTime: {0}" + "\r\nLat: {1}" + "\r\nLon: {2}" + "\r\nSpeed: {3}" +
                                "\r\nAlt: {4}", pointTime.ToString(), point.Latitude.ToString(),
                                point.Longitude.ToString(), speedText, altitudeText);
                            // The battery lines are appended only when the point carries a
                            // Context.
                            if (point.Context != null)
                            {
                                var chargeCounter = point.Context.GetChargeCounter();
                                var batteryText =
                                    $"Charge Counter: {chargeCounter}\r\nBattery Voltage: {point.Context.batteryVoltage.ToString()}\r\nBattery State: {point.Context.GetBatteryState()}\r\nBattery Health: {point.Context.GetBatteryHealth()}\r\nBattery Health Percentage: {point.Context.batteryChargePercentage.ToString()}";
                                details += $"\r\n{batteryText}";
                            }
                            // The HTML template takes a single argument, {0}, for the whole
                            // details text.
                            placemark.Description.Text = string.Format(KmlTemplates.DescriptionHtmlTemplate, details);
                            var timestamp = new SharpKml.Dom.Timestamp();
                            timestamp.When = new System.DateTime?(pointTime);
                            placemark.Time = timestamp;
                            // The first point gets Style01, the last gets Style37, and every other
                            // point gets Style38. A one-point track matches the first branch, so
                            // its only point uses Style01.
                            if (pointIndex == 0)
                            {
                                placemark.StyleUrl = new System.Uri(StyleCatalog.Style01Id, UriKind.Relative);
                            }
                            else if (pointIndex == track.Points.Count - 1)
                            {
                                placemark.StyleUrl = new System.Uri(StyleCatalog.Style37Id, UriKind.Relative);
                            }
                            else
                            {
                                placemark.StyleUrl = new System.Uri(StyleCatalog.Style38Id, UriKind.Relative);
                            }
                            pointIndex++;
                            pointsFolder.AddFeature(placemark);
                        }
                        // The geometry is attached only after the loop has filled every
                        // coordinate.
                        route.Geometry = lineString;
                        routeFolder.AddFeature(route);
                        folder.AddFeature(routeFolder);
                        folder.AddFeature(pointsFolder);
                        trackFolders.Add(folder);
                    }
                    catch (Exception ex)
                    {
                        DailyFileLog.WriteLog(string.Format("exportPointsToKmlFile() - 1 {0} (folder:{1})", ex.Message, track.Title), Mode.Enabled);
                    }
                }
                else
                {
                    DailyFileLog.WriteLog(string.Format("exportPointsToKmlFile() - No Points for folder: \"{0}\"", track.Title), Mode.Enabled);
                }
            }
            // If no track produced a folder, nothing is written and the method returns false.
            if (trackFolders.Count() > 0)
            {
                try
                {
                    var document = new SharpKml.Dom.Document();
                    document.Name = radioId;
                    // These styles are registered on the document so the relative StyleUrls on the
                    // point placemarks can resolve within the same file.
                    document.AddStyle(StyleCatalog.CreateStyle36(0d));
                    document.AddStyle(StyleCatalog.CreateStyle01(0d));
                    document.AddStyle(StyleCatalog.CreateStyle37(0d));
                    document.AddStyle(StyleCatalog.CreateStyle38(0d));
                    foreach (var trackFolder in trackFolders)
                    {
                        document.AddFeature(trackFolder);
                    }
                    var fileName = "ExportedLogRoutes.kml";
                    if (settings.GPSLogConfiguration.UseRadioIdInFileName)
                    {
                        fileName = string.Format("ExportedLogRoutes_{0}.kml", radioId);
                    }
                    var serializer = new Serializer();
                    var filePath = Path.Combine(outputFolder, fileName);
                    // FileMode.Create overwrites an existing file. Without the radio id in the
                    // name, each export replaces the last "ExportedLogRoutes.kml" in that folder.
                    using (var stream = new FileStream(filePath, FileMode.Create))
                    {
                        serializer.Serialize(document, stream);
                    }
                    // This is set before the file is opened, so a failure in OpenAndFocus is
                    // logged but the method still returns true.
                    written = true;
                    WindowHelpers.OpenAndFocus(filePath);
                }
                catch (Exception ex2)
                {
                    DailyFileLog.WriteLog(string.Format("exportPointsToKmlFile() - 2 {0}", ex2.Message), Mode.Enabled);
                }
            }
            else
            {
                DailyFileLog.WriteLog(string.Format("exportPointsToKmlFile() - Nothing to output to .KML", new object[0]), Mode.Enabled);
            }
            return written;
        }

        /// <summary>
        /// The unchecked uint-to-int cast keeps the bit pattern, so large color constants become
        /// negative ints for Color32. The balloon text "$[description]" shows the placemark's
        /// description in its balloon. The line width is fixed at 3.
        /// </summary>
        private SharpKml.Dom.Style CreateLineStyle(uint color)
        {
            var style = new SharpKml.Dom.Style();
            style.Line = new LineStyle();
            style.Line.Color = new Color32?(new SharpKml.Base.Color32((int)color));
            style.Line.Width = 3.0;
            style.Balloon = new BalloonStyle();
            style.Balloon.Text = "$[description]";
            return style;
        }

        // End of class 'KmlExporter'.
    }
}
