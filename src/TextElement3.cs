/*
 * Shapes one entry of ComplexType.Paragraphs. Like the single text parts, it keeps Role, Name,
 * unmatched attributes and text content, and it adds a separate Value string. The constructor
 * prepares empty lists for attributes and text, while all three strings start null.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace AliasEditor
{
    public partial class TextElement3
    {
        private string valueField;
        private string roleField;
        private string nameField;
        private List<XmlAttribute> attributesField;
        private List<string> textField;

        public TextElement3()
        {
            this.textField = new System.Collections.Generic.List<string>();
            this.attributesField = new System.Collections.Generic.List<XmlAttribute>();
        }

        /// <summary>
        /// Value is a plain string member kept apart from the character data in Text. Setting one
        /// never changes the other.
        /// </summary>
        public string Value
        {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public string Role
        {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
        
        public string Name
        {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// Attributes with no matching member are collected here and written back out with the
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<XmlAttribute> Attributes
        {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
            }
        }
        
        /// <summary>
        /// The paragraph's character data is stored as a list of strings, so callers join the
        /// entries to read the whole paragraph.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public System.Collections.Generic.List<string> Text
        {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
}
