/*
 * Holds one XML element's content for XmlSerializer. Name and Title are read from child elements,
 * any attribute that matches no member is kept in Attributes, and the element's text nodes go into
 * Texts. An instance is built by the constructor and then filled member by member during
 * deserialization.
 */
namespace AliasEditor
{
    public class AttributedTextElement
    {
        private string title;
        private string name;
        private System.Collections.Generic.List<System.Xml.XmlAttribute> attributes;
        private System.Collections.Generic.List<string> texts;

        /// <summary>
        /// Both lists start empty, so a new instance never exposes null collections. The two
        /// strings stay null until they are set.
        /// </summary>
        public AttributedTextElement()
        {
            this.texts = new System.Collections.Generic.List<string>();
            this.attributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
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

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Catches each attribute that maps to no other member, so it survives a read and write
        /// cycle.
        /// </summary>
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

        [System.Xml.Serialization.XmlTextAttribute()]
        public System.Collections.Generic.List<string> Texts
        {
            get
            {
                return this.texts;
            }
            set
            {
                this.texts = value;
            }
        }
    }
}
