// Stand-in for SharpKml.Core, written from this program's callers.
using System;
using System.Collections.Generic;
using System.Xml;
using SharpKml.Base;

namespace SharpKml.Dom
{
    /// <summary>The common part of Document, Folder and Placemark.</summary>
    public abstract class Feature : KmlObject
    {
        private readonly List<StyleSelector> styles = new List<StyleSelector>();

        public string Name { get; set; }

        public bool? Visibility { get; set; }

        public Description Description { get; set; }

        public TimePrimitive Time { get; set; }

        /// <summary>Written as given, e.g. a relative style id.</summary>
        public Uri StyleUrl { get; set; }

        /// <summary>gx:balloonVisibility.</summary>
        public bool? GXBalloonVisibility { get; set; }

        /// <summary>Styles are written before any child features, whatever the order of adding.</summary>
        public void AddStyle(StyleSelector style)
        {
            if (style == null)
            {
                throw new ArgumentNullException(nameof(style));
            }
            styles.Add(style);
        }

        internal override void WriteContent(XmlWriter writer)
        {
            Kml22.WriteValue(writer, "name", Name);
            Kml22.WriteValue(writer, "visibility", Visibility);
            Description?.Write(writer);
            Time?.Write(writer);
            if (StyleUrl != null)
            {
                Kml22.WriteValue(writer, "styleUrl", StyleUrl.OriginalString);
            }
            foreach (var style in styles)
            {
                style.Write(writer);
            }
            if (GXBalloonVisibility.HasValue)
            {
                writer.WriteElementString("gx", "balloonVisibility", Kml22.GxNamespace, GXBalloonVisibility.Value ? "true" : "false");
            }
            WriteFeatureBody(writer);
        }

        /// <summary>Writes what follows the common part: geometry or child features.</summary>
        internal abstract void WriteFeatureBody(XmlWriter writer);
    }

    /// <summary>A feature that holds other features.</summary>
    public abstract class Container : Feature
    {
        private readonly List<Feature> features = new List<Feature>();

        /// <summary>The child features, in the order they were added.</summary>
        public IEnumerable<Feature> Features
        {
            get { return features; }
        }

        public void AddFeature(Feature feature)
        {
            if (feature == null)
            {
                throw new ArgumentNullException(nameof(feature));
            }
            // A feature may be added to several containers here. SharpKml throws
            // InvalidOperationException for a feature that already has a parent.
            features.Add(feature);
        }

        internal override void WriteFeatureBody(XmlWriter writer)
        {
            foreach (var feature in features)
            {
                feature.Write(writer);
            }
        }
    }

    public sealed class Document : Container
    {
        internal override string ElementName
        {
            get { return "Document"; }
        }
    }

    public sealed class Folder : Container
    {
        internal override string ElementName
        {
            get { return "Folder"; }
        }
    }

    public sealed class Placemark : Feature
    {
        public Geometry Geometry { get; set; }

        internal override string ElementName
        {
            get { return "Placemark"; }
        }

        internal override void WriteFeatureBody(XmlWriter writer)
        {
            Geometry?.Write(writer);
        }
    }
}
