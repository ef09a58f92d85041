namespace AliasEditor
{
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Serializable data class for the document root. Every collection and most child objects are
    /// created in the constructor, so a new instance can be filled and saved without null checks.
    /// </summary>
    public class RootElement2
    {
        
        private List<ChildNode> featureField;
        
        private List<object> itemsField;
        
        private List<ItemElement> categoryField;
        
        private List<ReferenceElement2> linkField;
        
        private NameValue authorField;
        
        private CodeValue contributorField;
        
        private List<KeyValue> generatorField;
        
        private LabelValue iconField;
        
        private TagValue idField;
        
        private Section2 logoField;
        
        private object rightsField;
        
        private List<System.Xml.XmlElement> anyField;
        
        private string nameField;
        
        private Hyperlink openField;
        
        private bool openFieldSpecified;
        
        private string queryField;
        
        private string regionField;
        
        private string visibilityField;
        
        private List<System.Xml.XmlAttribute> anyAttrField;
        
        /// <summary>
        /// The lists are created before any deserialization. For list members with a getter,
        /// XmlSerializer adds the items it reads into the existing list. A replaced or null list is
        /// therefore what a later read appends to.
        /// </summary>
        public RootElement2() {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.anyField = new System.Collections.Generic.List<System.Xml.XmlElement>();
            this.logoField = new Section2();
            // Metadata, Footer, Options, Header and Config start as empty objects. They are
            // serialized as empty child elements unless a caller sets them to null before saving.
            this.idField = new TagValue();
            this.iconField = new LabelValue();
            this.generatorField = new System.Collections.Generic.List<KeyValue>();
            this.contributorField = new CodeValue();
            this.authorField = new NameValue();
            this.linkField = new System.Collections.Generic.List<ReferenceElement2>();
            this.categoryField = new System.Collections.Generic.List<ItemElement>();
            this.itemsField = new System.Collections.Generic.List<object>();
            // Payload, Key, Anchor, Caption, Url and Description are left null. XmlSerializer
            // omits null reference members, so these are written only once assigned.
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
        
        public List<object> Extras {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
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
        
        public List<ReferenceElement2> References {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }
        
        public NameValue Options {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
            }
        }
        
        public CodeValue Header {
            get {
                return this.contributorField;
            }
            set {
                this.contributorField = value;
            }
        }
        
        public List<KeyValue> Blocks {
            get {
                return this.generatorField;
            }
            set {
                this.generatorField = value;
            }
        }
        
        public LabelValue Footer {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
            }
        }
        
        public TagValue Metadata {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public Section2 Config {
            get {
                return this.logoField;
            }
            set {
                this.logoField = value;
            }
        }
        
        /// <summary>
        /// Typed as object, so the serializer must know the runtime type of any value assigned
        /// here. An unknown type makes serialization throw.
        /// </summary>
        public object Payload {
            get {
                return this.rightsField;
            }
            set {
                this.rightsField = value;
            }
        }
        
        /// <summary>
        /// Collects every child element that no other member claims when reading, and writes them
        /// back unchanged when saving. This keeps unknown markup through a load-save round trip.
        /// Clearing this list drops that markup on the next save.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public List<System.Xml.XmlElement> AnyElements {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        public string Key {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public Hyperlink Anchor {
            get {
                return this.openField;
            }
            set {
                this.openField = value;
            }
        }
        
        /// <summary>
        /// Marked XmlIgnore, so this flag is never read from or written to the file. It survives
        /// only in memory and resets to false after a load.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsHidden {
            get {
                return this.openFieldSpecified;
            }
            set {
                this.openFieldSpecified = value;
            }
        }
        
        public string Caption {
            get {
                return this.queryField;
            }
            set {
                this.queryField = value;
            }
        }
        
        public string Url {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        public string Description {
            get {
                return this.visibilityField;
            }
            set {
                this.visibilityField = value;
            }
        }
        
        /// <summary>
        /// Receives attributes on this element that match no other member, and writes them back on
        /// save. Unknown attributes therefore survive a round trip.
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
