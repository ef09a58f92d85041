/*
 * Builds KML content for device positions with SharpKml. Format helpers fill StringTable templates
 * with a sanitized identifier and, for events and alerts, a time. AddStyles adds a fixed list of
 * StyleCatalog styles to a document. AddDevicePlacemark wraps a timestamped point in a
 * "placemarks" folder, puts that in a folder named by the time, and puts that in a per-device
 * folder at the document's top level. It reuses an existing device folder with the same name, so
 * repeated calls for one device collect under it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using SharpKml.Base;
using SharpKml.Dom;
using System.Collections.Generic;

namespace AliasEditor
{
    internal class KmlBuilder
    {
        /// <summary>
        /// The format helpers differ only in the StringTable entry used as the template; the
        /// sanitized data goes in as argument {0}.
        /// </summary>
        public static string FormatDeviceId(string data)
        {
            return string.Format(StringTable.ReadString(1), CreateKMLFragmentFromHTML(data));
        }

        public static string FormatDeviceName(string data)
        {
            return string.Format(StringTable.ReadString(14), CreateKMLFragmentFromHTML(data));
        }

        public static string FormatDeviceTag(string data)
        {
            return string.Format(StringTable.ReadString(31), CreateKMLFragmentFromHTML(data));
        }

        public static string FormatDeviceEvent(string data, DateTime theTime)
        {
            // The time goes in as argument {1} with a month/day/year, 12-hour pattern; the AM/PM
            // text follows the current culture.
            return string.Format(StringTable.ReadString(62), CreateKMLFragmentFromHTML(data), theTime.ToString("M/d/yyyy h:mm:ss tt"));
        }

        public static string FormatDeviceAlert(string data, DateTime theTime)
        {
            return string.Format(StringTable.ReadString(120), CreateKMLFragmentFromHTML(data), theTime.ToString("M/d/yyyy h:mm:ss tt"));
        }

        /// <summary>
        /// Replaces every character other than a letter, digit, underscore or hyphen with an
        /// underscore and keeps the length, so "dev 7/a" becomes "dev_7_a". Null or empty input
        /// gives an empty string.
        /// </summary>
        private static string CreateKMLFragmentFromHTML(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return "";
            }

            var theStringBuilder = new System.Text.StringBuilder(data.Length);

            foreach (var theChar in data)
            {
                if (char.IsLetterOrDigit(theChar) || theChar == '_' || theChar == '-')
                {
                    theStringBuilder.Append(theChar);
                }
                else
                {
                    theStringBuilder.Append('_');
                }
            }

            if (theStringBuilder.Length == 0)
            {
                theStringBuilder.Append("");
            }

            return theStringBuilder.ToString();
        }

        /// <summary>
        /// Adds 24 styles in this fixed order; each factory gets either 1.0 or 0.0 as its argument.
        /// </summary>
        public static void AddStyles(Document theDocument)
        {
            theDocument.AddStyle(StyleCatalog.CreateStyle32(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle31(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle30(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle28(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle29(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle34(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle35(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle33(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle07(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle10(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle11(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle12(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle08(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle13(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle14(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle09(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle20(0.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle23(0.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle24(1.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle25(0.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle21(0.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle26(0.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle27(0.0));
            theDocument.AddStyle(StyleCatalog.CreateStyle22(0.0));
        }

        /// <summary>
        /// atID becomes the placemark's name and, together with placemarkName, the key of the
        /// device folder. The three id parameters are optional and are set only when non-empty;
        /// atidname labels the ID in the description.
        /// </summary>
        public static void AddDevicePlacemark(Document theRootDocument, string atID, string placemarkName, DateTime theTime, string thedescription, Vector theCoordinate, List<string> theCurrentMeasurements, string stylename, string debugplacemarkid = null, string placemarkfoldid = null, string yearfoldid = null, string atidname = "IMEI")
        {
            // parse out some settings
            var atIDSafe = atID;
            var placemarkNameSafe = placemarkName;
            if (string.IsNullOrEmpty(stylename))
            {
                // An empty style name falls back to the catalog's Style01Id.
                stylename = StyleCatalog.Style01Id;
            }

            // begin creating elements
            var theKMLYearFolder = new Folder();

            theKMLYearFolder.Name = "placemarks";

            var theKMLPlacemark = new Placemark();
            if (!string.IsNullOrEmpty(debugplacemarkid))
            {
                theKMLPlacemark.Id = debugplacemarkid;
            }

            // The style name becomes a relative URI unchanged; no prefix is added.
            theKMLPlacemark.StyleUrl = new Uri(stylename, UriKind.Relative);
            var theKMLPoint = new SharpKml.Dom.Point
            { Coordinate = theCoordinate };
            theKMLPlacemark.Geometry = theKMLPoint;
            theKMLPlacemark.Name = atIDSafe;

            var theTimeStamp = new Timestamp();
            theTimeStamp.When = theTime;
            theKMLPlacemark.Time = theTimeStamp;

            // The description is HTML, so the device's own texts are encoded into it.
            theKMLPlacemark.Description = new Description();
            var theText = string.Empty;
            if (!string.IsNullOrEmpty(placemarkNameSafe))
            {
                // The name gets its own line only when the ID has no '.'. For ID 352 and name
                // Truck with the default label, the text starts "IMEI:<br>352<br>Truck<br><br>".
                // An ID with a dot, or no name at all, gives just the label and the ID.
                if (!atIDSafe.Contains("."))
                {
                    theText += string.Format("{0}:<br>{1}<br>{2}<br><br>", atidname, WebUtility.HtmlEncode(atIDSafe), WebUtility.HtmlEncode(placemarkNameSafe));
                }
                else
                {
                    theText += string.Format("{0}:<br>{1}<br><br>", atidname, WebUtility.HtmlEncode(atIDSafe));
                }
            }
            else
            {
                theText += string.Format("{0}:<br>{1}<br><br>", atidname, WebUtility.HtmlEncode(atIDSafe));
            }

            if (theCurrentMeasurements != null)
            {
                // Each measurement becomes one HTML-encoded line, in list order.
                foreach (var message in theCurrentMeasurements)
                {
                    theText += String.Format("{0}<br>", WebUtility.HtmlEncode(message));
                }
            }

            theKMLPlacemark.Description.Text = theText;

            theKMLYearFolder.AddFeature(theKMLPlacemark);

            // create outer folder
            var theOuterFolder = new Folder();
            if (!string.IsNullOrEmpty(yearfoldid))
            {
                theOuterFolder.Id = yearfoldid;
            }

            // The folder is named with the time's default string form, which depends on the
            // current culture.
            theOuterFolder.Name = theTime.ToString();
            theOuterFolder.AddFeature(theKMLYearFolder);

            // look for existing folders at placemark level
            Folder placemarkFolder = null;

            try
            {
                // Device folders are keyed by name: "atID|placemarkName" when a name is given,
                // else the ID alone, matching the names set below.
                if (!string.IsNullOrEmpty(placemarkNameSafe))
                {
                    // Only top-level features of the root are searched, and Find returns the first
                    // match. A match that is not a Folder becomes null, so a new folder is made.
                    placemarkFolder =
                    theRootDocument.Features.ToList().Find((Feature x) => x.Name == string.Format("{0}|{1}", atIDSafe, placemarkNameSafe))
                    as Folder;
                }
                else
                {
                    placemarkFolder =
                    theRootDocument.Features.ToList().Find((Feature x) => x.Name == string.Format("{0}", atIDSafe))
                    as Folder;
                }
            }
            catch (Exception ex)
            {
                // A failed lookup is written to the console and handled as not found.
                Console.WriteLine(ex);
            }

            var addplacemarkfolder = false;

            // add outer folder to placemark folder if exists
            if (placemarkFolder == null)
            {
                // Marks the new folder for adding to the root, so the next call for this device
                // finds it by name.
                addplacemarkfolder = true;
                placemarkFolder = new Folder();
                if (!string.IsNullOrEmpty(placemarkfoldid))
                {
                    placemarkFolder.Id = placemarkfoldid;
                }

                if (!string.IsNullOrEmpty(placemarkNameSafe))
                {
                    placemarkFolder.Name = string.Format("{0}|{1}", atIDSafe, placemarkNameSafe);
                }
                else
                {
                    placemarkFolder.Name = string.Format("{0}", atIDSafe);
                }
            }
            else
            {
                // An existing folder keeps any Id it has; placemarkfoldid fills only an empty one.
                if (!string.IsNullOrEmpty(placemarkfoldid))
                {
                    if (string.IsNullOrEmpty(placemarkFolder.Id))
                    {
                        placemarkFolder.Id = placemarkfoldid;
                    }
                }
            }
            // Each call appends one more time folder to the device folder.
            placemarkFolder.AddFeature(theOuterFolder);
            if (addplacemarkfolder)
            {
                // add new folder if one needed
                theRootDocument.AddFeature(placemarkFolder);
            }
        }
    }
}
