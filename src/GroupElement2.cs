/*
 * Holds a group's content as an XML-serializable shape: lists of pages, items, values and
 * references, the element's text nodes, a language string and any attributes no member maps. Every
 * collection starts as an empty list in the constructor, so callers can add to it right away,
 * though a setter can still replace any list with null. A SectionElement2 holds one of these
 * through its Group property, and builds it when the section is constructed.
 */
namespace AliasEditor
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    public class GroupElement2
    {
        
        private List<ChildNode> pagesField;
        
        private List<ItemElement> itemsField;
        
        private List<ValueElement2> valuesField;
        
        private List<ReferenceElement2> referencesField;

        private List<string> textField;

        private string languageField;
        
        private List<System.Xml.XmlAttribute> anyAttrField;
        
        /// <summary>
        /// Creates each list up front so Pages, Items, Values, References, Text and AnyAttributes
        /// return an empty list rather than null until a caller assigns something else; Language is
        /// left null.
        /// </summary>
        public GroupElement2() {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.textField = new System.Collections.Generic.List<string>();
            this.referencesField = new System.Collections.Generic.List<ReferenceElement2>();
            this.valuesField = new System.Collections.Generic.List<ValueElement2>();
            this.itemsField = new System.Collections.Generic.List<ItemElement>();
            this.pagesField = new System.Collections.Generic.List<ChildNode>();
        }
        
        public List<ChildNode> Pages {
            get {
                return this.pagesField;
            }
            set {
                this.pagesField = value;
            }
        }
        
        public List<ItemElement> Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        public List<ValueElement2> Values {
            get {
                return this.valuesField;
            }
            set {
                this.valuesField = value;
            }
        }
        
        public List<ReferenceElement2> References {
            get {
                return this.referencesField;
            }
            set {
                this.referencesField = value;
            }
        }
        
        /// <summary>
        /// Marks Text as the element's character content: on reading, the text nodes of the element
        /// are gathered into this list, and on writing each entry is written out as text.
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
        
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        /// <summary>
        /// Catches attributes on the element that no other member maps, so they are read into this
        /// list and written back out when the group is saved.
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
    }
}
