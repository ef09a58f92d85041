// Stand-in for SharpKml.Core, written from this program's callers.
using System.Xml;
using SharpKml.Base;

namespace SharpKml.Dom
{
    /// <summary>Anything that can be written as KML.</summary>
    public abstract class Element
    {
        internal abstract void Write(XmlWriter writer);
    }

    /// <summary>An element with an optional id attribute.</summary>
    public abstract class KmlObject : Element
    {
        public string Id { get; set; }

        internal abstract string ElementName { get; }

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement(ElementName, Kml22.Namespace);
            if (Id != null)
            {
                writer.WriteAttributeString("id", Id);
            }
            WriteContent(writer);
            writer.WriteEndElement();
        }

        /// <summary>Writes the child elements, in KML schema order.</summary>
        internal abstract void WriteContent(XmlWriter writer);
    }

    /// <summary>The kml root element, holding one feature.</summary>
    public sealed class Kml : Element
    {
        public Feature Feature { get; set; }

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement("kml", Kml22.Namespace);
            Feature?.Write(writer);
            writer.WriteEndElement();
        }
    }

    /// <summary>A feature's description; text with markup is kept as written.</summary>
    public sealed class Description : Element
    {
        public string Text { get; set; }

        internal override void Write(XmlWriter writer)
        {
            Kml22.WriteText(writer, "description", Text);
        }
    }
}
