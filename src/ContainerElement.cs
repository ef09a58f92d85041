/*
 * Describes an XML element that holds repeated ChildNode entries, an open-typed Mixed list, one
 * Summary block and a Title. It also has catch-all lists for unknown child elements and
 * attributes. The constructor fills every collection and the Summary object, so a new instance can
 * be populated or serialized without null checks. Unlisted XML is kept in ExtraElements and
 * Attributes, so it is not dropped when the document is read and written back.
 */
namespace AliasEditor
{
    public class ContainerElement
    {
        private System.Collections.Generic.List<ChildNode> nodes;
        private System.Collections.Generic.List<object> mixed;
        private DocumentElement summary;
        private System.Collections.Generic.List<System.Xml.XmlElement> extraElements;
        private string title;
        private System.Collections.Generic.List<System.Xml.XmlAttribute> attributes;

        /// <summary>
        /// Summary is created eagerly, so a Summary element is written even for an otherwise empty
        /// container unless the caller sets it to null.
        /// </summary>
        public ContainerElement()
        {
            this.attributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.extraElements = new System.Collections.Generic.List<System.Xml.XmlElement>();
            this.summary = new DocumentElement();
            this.mixed = new System.Collections.Generic.List<object>();
            this.nodes = new System.Collections.Generic.List<ChildNode>();
        }

        public System.Collections.Generic.List<ChildNode> Nodes
        {
            get
            {
                return this.nodes;
            }
            set
            {
                this.nodes = value;
            }
        }

        public System.Collections.Generic.List<object> Mixed
        {
            get
            {
                return this.mixed;
            }
            set
            {
                this.mixed = value;
            }
        }

        public DocumentElement Summary
        {
            get
            {
                return this.summary;
            }
            set
            {
                this.summary = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlElement> ExtraElements
        {
            get
            {
                return this.extraElements;
            }
            set
            {
                this.extraElements = value;
            }
        }

        /// <summary>
        /// Serialized as a child element, since no attribute mapping is declared.
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> Attributes
        {
            get
            {
                return this.attributes;
            }
            set
            {
                this.attributes = value;
            }
        }
    }
}
