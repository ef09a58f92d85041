/*
 * Carries a simple XML element: a Name read as a child element, any attributes that match no
 * member, and the element's text nodes. The constructor creates both lists, so they are empty
 * rather than null on a new instance.
 */
namespace AliasEditor
{
    public class PlainTextElement
    {
        private string name;
        private System.Collections.Generic.List<System.Xml.XmlAttribute> attributes;
        private System.Collections.Generic.List<string> texts;

        public PlainTextElement()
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

        /// <summary>
        /// Every attribute of the element lands here, since no member is mapped to an XML
        /// attribute.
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
