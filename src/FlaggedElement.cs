/*
 * Represents a text-bearing XML element with Description, Kind and Name values, any unmatched
 * attributes and its text nodes. IsHidden is excluded from serialization, so it lives only in
 * memory: it reads false after deserialization and is never written out. Only the two lists are
 * created by the constructor; the other members keep their default values until set.
 */
namespace AliasEditor
{
    public class FlaggedElement
    {
        private string description;
        private ValueKind kind;
        private bool isHidden;
        private string name;
        private System.Collections.Generic.List<System.Xml.XmlAttribute> attributes;
        private System.Collections.Generic.List<string> texts;

        public FlaggedElement()
        {
            this.texts = new System.Collections.Generic.List<string>();
            this.attributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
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

        public ValueKind Kind
        {
            get
            {
                return this.kind;
            }
            set
            {
                this.kind = value;
            }
        }

        /// <summary>
        /// Marked ignored, so changing it has no effect on the XML produced for this element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsHidden
        {
            get
            {
                return this.isHidden;
            }
            set
            {
                this.isHidden = value;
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
        /// Each text node of the element is added here in document order, and serialization writes
        /// them back as the element's text.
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
