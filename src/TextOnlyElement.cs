/*
 * Stores a name-and-text XML element: Name as a child element, unmatched attributes in Attributes,
 * and the text content in Texts. Both lists start empty, so readers and callers can add to them
 * without first creating them.
 */
namespace AliasEditor
{
    public class TextOnlyElement
    {
        private string name;
        private System.Collections.Generic.List<System.Xml.XmlAttribute> attributes;
        private System.Collections.Generic.List<string> texts;

        public TextOnlyElement()
        {
            this.texts = new System.Collections.Generic.List<string>();
            this.attributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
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

        /// <summary>
        /// Holds the text content as a list of strings rather than one string, so multiple text
        /// nodes are kept apart.
        /// </summary>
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
