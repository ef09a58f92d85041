// Stand-in for SharpKml.Core, written from this program's callers.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using SharpKml.Dom;

namespace SharpKml.Base
{
    /// <summary>Writes an element tree as KML 2.2.</summary>
    public sealed class Serializer
    {
        /// <summary>
        /// Writes root as it is (a Document gives a Document root element, a Kml gives kml) as
        /// indented UTF-8 without a byte order mark. The stream is left open.
        /// </summary>
        public void Serialize(Element root, Stream stream)
        {
            if (root == null)
            {
                throw new ArgumentNullException(nameof(root));
            }
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            var settings = new XmlWriterSettings
            {
                Encoding = new UTF8Encoding(false),
                Indent = true,
                CloseOutput = false
            };
            using (var writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                root.Write(writer);
                writer.WriteEndDocument();
            }
        }
    }

    /// <summary>Names and value formats shared by the elements.</summary>
    internal static class Kml22
    {
        public const string Namespace = "http://www.opengis.net/kml/2.2";
        public const string GxNamespace = "http://www.google.com/kml/ext/2.2";

        public static void WriteValue(XmlWriter writer, string name, string value)
        {
            if (value != null)
            {
                writer.WriteElementString(name, Namespace, value);
            }
        }

        public static void WriteValue(XmlWriter writer, string name, bool? value)
        {
            if (value.HasValue)
            {
                writer.WriteElementString(name, Namespace, value.Value ? "true" : "false");
            }
        }

        public static void WriteValue(XmlWriter writer, string name, double? value)
        {
            if (value.HasValue)
            {
                writer.WriteElementString(name, Namespace, Format(value.Value));
            }
        }

        /// <summary>Utc as yyyy-MM-ddTHH:mm:ssZ; local and unspecified times with their offset.</summary>
        public static void WriteValue(XmlWriter writer, string name, DateTime? value)
        {
            if (value.HasValue)
            {
                var format = value.Value.Kind == DateTimeKind.Utc ? "yyyy-MM-dd'T'HH:mm:ss'Z'" : "yyyy-MM-dd'T'HH:mm:sszzz";
                writer.WriteElementString(name, Namespace, value.Value.ToString(format, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>Text that may hold markup goes out as CDATA, so it reads back as written.</summary>
        public static void WriteText(XmlWriter writer, string name, string text)
        {
            if (text == null)
            {
                return;
            }
            writer.WriteStartElement(name, Namespace);
            if (text.IndexOfAny(new[] { '&', '\'', '<', '>', '"' }) >= 0 && !text.Contains("]]>"))
            {
                writer.WriteCData(text);
            }
            else
            {
                writer.WriteString(text);
            }
            writer.WriteEndElement();
        }

        public static string Format(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static string Format(Vector vector)
        {
            var text = Format(vector.Longitude) + "," + Format(vector.Latitude);
            if (vector.Altitude.HasValue)
            {
                text += "," + Format(vector.Altitude.Value);
            }
            return text;
        }
    }
}
