// Stand-in for SharpKml.Core, written from this program's callers.
using System;
using System.Xml;
using SharpKml.Base;

namespace SharpKml.Dom
{
    /// <summary>What Feature.AddStyle accepts.</summary>
    public abstract class StyleSelector : KmlObject
    {
    }

    /// <summary>A shared or inline style; its parts are written in KML order.</summary>
    public sealed class Style : StyleSelector
    {
        public IconStyle Icon { get; set; }

        public LabelStyle Label { get; set; }

        public LineStyle Line { get; set; }

        public BalloonStyle Balloon { get; set; }

        internal override string ElementName
        {
            get { return "Style"; }
        }

        internal override void WriteContent(XmlWriter writer)
        {
            Icon?.Write(writer);
            Label?.Write(writer);
            Line?.Write(writer);
            Balloon?.Write(writer);
        }
    }

    public sealed class IconStyle : KmlObject
    {
        public IconLink Icon { get; set; }

        internal override string ElementName
        {
            get { return "IconStyle"; }
        }

        internal override void WriteContent(XmlWriter writer)
        {
            if (Icon != null)
            {
                writer.WriteStartElement("Icon", Kml22.Namespace);
                Kml22.WriteValue(writer, "href", Icon.Href.IsAbsoluteUri ? Icon.Href.AbsoluteUri : Icon.Href.OriginalString);
                writer.WriteEndElement();
            }
        }

        /// <summary>The icon image's address.</summary>
        public sealed class IconLink
        {
            public IconLink(Uri href)
            {
                Href = href ?? throw new ArgumentNullException(nameof(href));
            }

            public Uri Href { get; }
        }
    }

    public sealed class LabelStyle : KmlObject
    {
        public double? Scale { get; set; }

        internal override string ElementName
        {
            get { return "LabelStyle"; }
        }

        internal override void WriteContent(XmlWriter writer)
        {
            Kml22.WriteValue(writer, "scale", Scale);
        }
    }

    public sealed class LineStyle : KmlObject
    {
        public Color32? Color { get; set; }

        public double? Width { get; set; }

        internal override string ElementName
        {
            get { return "LineStyle"; }
        }

        internal override void WriteContent(XmlWriter writer)
        {
            if (Color.HasValue)
            {
                Kml22.WriteValue(writer, "color", Color.Value.ToString());
            }
            Kml22.WriteValue(writer, "width", Width);
        }
    }

    public sealed class BalloonStyle : KmlObject
    {
        /// <summary>May hold markup and entities such as $[description].</summary>
        public string Text { get; set; }

        internal override string ElementName
        {
            get { return "BalloonStyle"; }
        }

        internal override void WriteContent(XmlWriter writer)
        {
            Kml22.WriteText(writer, "text", Text);
        }
    }
}
