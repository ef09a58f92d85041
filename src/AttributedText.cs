/*
 * Holds one XML element's content for XmlSerializer. Role and Name are plain string members, any
 * attributes the serializer cannot bind to another member go into Attributes, and the element's
 * character data goes into Text. The constructor creates both lists, so a fresh instance starts
 * with empty collections rather than null.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace AliasEditor
{
    public partial class AttributedText
    {
        private string roleField;
        private string nameField;
        private List<XmlAttribute> attributesField;
        private List<string> textField;

        public AttributedText()
        {
            this.textField = new System.Collections.Generic.List<string>();
            this.attributesField = new System.Collections.Generic.List<XmlAttribute>();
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
        /// When reading, XmlSerializer adds each attribute with no matching member to this list.
        /// When writing, it emits every entry back as an attribute.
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
        /// The element's character data is gathered into a list rather than one string, so a caller
        /// joins the entries to get the full text.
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
