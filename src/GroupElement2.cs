namespace AliasEditor
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// A container that mixes child pages, items, values, references and free text. All five lists
    /// plus the attribute list are created in the constructor. A freshly loaded or new group never
    /// has null collections unless a caller assigns null.
    /// </summary>
    public class GroupElement2
    {
        
        private List<ChildNode> featureField;
        
        private List<ItemElement> categoryField;
        
        private List<ValueElement2> contentField;
        
        private List<ReferenceElement2> linkField;

        private List<string> textField;

        private string typeField;
        
        private List<System.Xml.XmlAttribute> anyAttrField;
        
        /// <summary>
        /// The lists must exist before reading, because the serializer appends into them through
        /// the getters. An empty list is written as no elements, so an empty group saves as an
        /// empty element.
        /// </summary>
        public GroupElement2() {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.textField = new System.Collections.Generic.List<string>();
            this.linkField = new System.Collections.Generic.List<ReferenceElement2>();
            this.contentField = new System.Collections.Generic.List<ValueElement2>();
            this.categoryField = new System.Collections.Generic.List<ItemElement>();
            this.featureField = new System.Collections.Generic.List<ChildNode>();
        }
        
        public List<ChildNode> Pages {
            get {
                return this.featureField;
            }
            set {
                this.featureField = value;
            }
        }
        
        public List<ItemElement> Items {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        public List<ValueElement2> Values {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        public List<ReferenceElement2> References {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }
        
        /// <summary>
        /// Text nodes interleaved with child elements land here in document order as separate
        /// strings. Their positions relative to the child elements are not recorded, so on save all
        /// text is written together.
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
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// Extra attributes on the group element are preserved through load and save.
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
