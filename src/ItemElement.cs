/*
 * Describes a single item as an XML-serializable object with title, key and language strings, the
 * element's text content and a bucket for attributes no member maps. The constructor fills only
 * the two list members, so the string members start as null.
 */
namespace AliasEditor
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    public class ItemElement
    {
        
        private string titleField;
        
        private string keyField;
        
        private string languageField;
        
        private List<System.Xml.XmlAttribute> anyAttrField;
        
        private List<string> textField;
        
        public ItemElement() {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.textField = new System.Collections.Generic.List<string>();
        }
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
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
        /// Unmapped attributes land here on reading and are written again on output, so they
        /// survive a load and save even though no property names them.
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
        
        /// <summary>
        /// Collects the element's text nodes; an item with no text keeps the empty list made in the
        /// constructor.
        /// </summary>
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
