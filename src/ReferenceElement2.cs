/*
 * Models a reference as an XML-serializable object carrying a target, a key and a language, along
 * with the element's text nodes and any attributes not otherwise mapped. Only AnyAttributes and
 * Text are created in the constructor, so Target, Key and Language stay null until set or read
 * from XML.
 */
namespace AliasEditor
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    public class ReferenceElement2
    {
        
        private string targetField;
        
        private string keyField;
        
        private string languageField;

        private List<System.Xml.XmlAttribute> anyAttrField;

        private List<string> textField;
        
        public ReferenceElement2() {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.textField = new System.Collections.Generic.List<string>();
        }
        
        /// <summary>
        /// With no serialization attribute, Target is mapped by the XML serializer as a child
        /// element named after the property, and a null value is left out when writing.
        /// </summary>
        public string Target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
        
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        /// <summary>
        /// Attributes that no member claims are gathered here on reading and emitted again on
        /// writing.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> AnyAttributes {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public List<string> Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
}
