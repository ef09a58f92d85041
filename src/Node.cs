/*
 * Serves as the abstract base for every node kind in the model, giving each one a keywords list,
 * an id and a label. The XmlInclude list registers the derived types with XmlSerializer, so a
 * Node-typed member or list can hold any of them and is written with an xsi:type naming the
 * concrete class. Reading such XML back needs that type marker, since Node itself cannot be
 * instantiated.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace AliasEditor {
    // If a derived class is left off this list, it cannot be serialized through a Node reference,
    // because the serializer throws when it meets an unknown subtype.
    [XmlInclude(typeof(NodeVariant44))]
    [XmlInclude(typeof(Geometry))]
    [XmlInclude(typeof(NodeVariant39))]
    [XmlInclude(typeof(Panel2))]
    [XmlInclude(typeof(Region))]
    [XmlInclude(typeof(NodeVariant45))]
    [XmlInclude(typeof(NodeVariant34))]
    [XmlInclude(typeof(NodeVariant36))]
    [XmlInclude(typeof(BaseComponent))]
    [XmlInclude(typeof(ItemMetadata))]
    [XmlInclude(typeof(NodeVariant24))]
    [XmlInclude(typeof(Marker))]
    [XmlInclude(typeof(Reference2))]
    [XmlInclude(typeof(Metadata))]
    [XmlInclude(typeof(GroupElement))]
    [XmlInclude(typeof(NodeVariant46))]
    [XmlInclude(typeof(NodeVariant08))]
    [XmlInclude(typeof(NodeVariant28))]
    [XmlInclude(typeof(Outline))]
    [XmlInclude(typeof(ComplexItem))]
    [XmlInclude(typeof(NodeVariant41))]
    [XmlInclude(typeof(Container))]
    [XmlInclude(typeof(NodeVariant23))]
    [XmlInclude(typeof(MeasureElement))]
    [XmlInclude(typeof(NodeVariant17))]
    [XmlInclude(typeof(ItemBase))]
    [XmlInclude(typeof(LayerGroup))]
    [XmlInclude(typeof(NodeVariant32))]
    [XmlInclude(typeof(Border))]
    [XmlInclude(typeof(NodeVariant25))]
    [XmlInclude(typeof(NodeVariant22))]
    [XmlInclude(typeof(Layer))]
    [XmlInclude(typeof(Shape))]
    [XmlInclude(typeof(Note))]
    [XmlInclude(typeof(Project))]
    [XmlInclude(typeof(Options))]
    [XmlInclude(typeof(TextItem))]
    [XmlInclude(typeof(NumericItem))]
    [XmlInclude(typeof(Image2))]
    [XmlInclude(typeof(NodeVariant33))]
    [XmlInclude(typeof(OffsetElement))]
    [XmlInclude(typeof(Entity))]
    [XmlInclude(typeof(NodeVariant43))]
    [XmlInclude(typeof(Document2))]
    [XmlInclude(typeof(ScaleElement))]
    [XmlInclude(typeof(NodeVariant42))]
    [XmlInclude(typeof(NodeVariant35))]
    [XmlInclude(typeof(Feature2))]
    [XmlInclude(typeof(Placemark2))]
    [XmlInclude(typeof(Shape2))]
    [XmlInclude(typeof(BoxElement))]
    [XmlInclude(typeof(NodeVariant38))]
    public abstract class Node {
        // Runs before any derived constructor, so Keywords is already an empty list when
        // subclasses set their own defaults.
        public Node() {
            this.keywords = new List<string>();
        }

        public List<string> Keywords {
            get {
                return this.keywords;
            }
            set {
                this.keywords = value;
            }
        }

        // Id and Label start null, and XmlSerializer omits null strings, so they appear in the
        // output only once assigned.
        public string Id {
            get {
                return this.id;
            }
            set {
                this.id = value;
            }
        }

        public string Label {
            get {
                return this.label;
            }
            set {
                this.label = value;
            }
        }

        private List<string> keywords;

        private string id;

        private string label;
    }
}
