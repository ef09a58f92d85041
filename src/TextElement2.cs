/*
 * Holds an XML element's Title and Name, written as child elements, together with any attributes
 * no member claims and the element's text nodes. The two lists are created in the constructor.
 * Both strings stay null until assigned, and a null string is left out on output.
 */
namespace AliasEditor
{
    public class TextElement2
    {
        private string title;
        private string name;
        private System.Collections.Generic.List<System.Xml.XmlAttribute> attributes;
        private System.Collections.Generic.List<string> texts;

        public TextElement2()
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
        /// Text nodes are stored as separate strings in the order they appear, and on output they
        /// are written as the element's text.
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
