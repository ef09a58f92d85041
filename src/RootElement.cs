/*
 * Models a top-level XML element that combines repeated ChildNode entries, an open-typed Mixed
 * list, a ContainerElement header, a DocumentElement summary and a ProfileBlock, plus Title and
 * Description values. The constructor builds every collection and all three sub-objects, so a new
 * root already has a full, empty tree below it. Header is a ContainerElement, so it brings its own
 * Summary and catch-all lists. ExtraElements and Attributes keep any XML not matched by a declared
 * member.
 */
namespace AliasEditor
{
    public class RootElement
    {
        private System.Collections.Generic.List<ChildNode> nodes;
        private System.Collections.Generic.List<object> mixed;
        private ContainerElement header;
        private DocumentElement summary;
        private ProfileBlock details;
        private System.Collections.Generic.List<System.Xml.XmlElement> extraElements;
        private string title;
        private string description;
        private System.Collections.Generic.List<System.Xml.XmlAttribute> attributes;

        /// <summary>
        /// Creating Header also creates that container's own Summary, so a new root holds two
        /// separate DocumentElement instances: this.summary and header.Summary. All three
        /// sub-objects are written as elements unless they are replaced with null.
        /// </summary>
        public RootElement()
        {
            this.attributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.extraElements = new System.Collections.Generic.List<System.Xml.XmlElement>();
            this.details = new ProfileBlock();
            this.summary = new DocumentElement();
            this.header = new ContainerElement();
            this.mixed = new System.Collections.Generic.List<object>();
            this.nodes = new System.Collections.Generic.List<ChildNode>();
        }

        public System.Collections.Generic.List<ChildNode> Nodes
        {
            get
            {
                return this.nodes;
            }
            // Replaces the list reference directly. Code holding the old list keeps it, but that
            // list no longer belongs to this root.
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

        public ContainerElement Header
        {
            get
            {
                return this.header;
            }
            set
            {
                this.header = value;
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

        public ProfileBlock Details
        {
            get
            {
                return this.details;
            }
            set
            {
                this.details = value;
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

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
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
