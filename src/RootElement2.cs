/*
 * Serves as the top-level XML-serializable object: it aggregates lists of pages, items,
 * references, blocks and untyped extras, single options, header, footer, metadata and config
 * objects, link and text fields, plus catch-all buckets for unknown child elements and attributes.
 * Every property is a plain get/set pair with no checks, so any member can be replaced, including
 * with null, by a caller. IsHidden is kept in memory only and is not part of the XML mapping.
 */
namespace AliasEditor
{
    using System.Collections.Generic;
    
    
    public class RootElement2
    {
        
        private List<ChildNode> pagesField;
        
        /// <summary>
        /// Entries are typed as object, so the XML form of each one depends on its runtime type
        /// rather than on this declaration.
        /// </summary>
        private List<object> extrasField;
        
        private List<ItemElement> itemsField;
        
        private List<ReferenceElement2> referencesField;
        
        private NameValue optionsField;
        
        private CodeValue headerField;
        
        private List<KeyValue> blocksField;
        
        private LabelValue footerField;
        
        private TagValue metadataField;
        
        private Section2 configField;
        
        /// <summary>
        /// Not created in the constructor, so Payload is null until assigned; being typed as
        /// object, its XML shape follows whatever runtime value it holds.
        /// </summary>
        private object payloadField;
        
        private List<System.Xml.XmlElement> anyField;
        
        private string keyField;
        
        /// <summary>
        /// Left null by the constructor, unlike the other single-object members, so code reading
        /// Anchor must allow for null.
        /// </summary>
        private Hyperlink anchorField;
        
        private bool isHiddenField;
        
        private string captionField;
        
        private string urlField;
        
        private string descriptionField;
        
        private List<System.Xml.XmlAttribute> anyAttrField;
        
        /// <summary>
        /// Builds every list and the Config, Metadata, Footer, Header and Options objects, so a
        /// fresh root can be filled in without null checks on those members; Payload, Anchor and
        /// the string fields are left unset.
        /// </summary>
        public RootElement2() {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.anyField = new System.Collections.Generic.List<System.Xml.XmlElement>();
            this.configField = new Section2();
            this.metadataField = new TagValue();
            this.footerField = new LabelValue();
            this.blocksField = new System.Collections.Generic.List<KeyValue>();
            this.headerField = new CodeValue();
            this.optionsField = new NameValue();
            this.referencesField = new System.Collections.Generic.List<ReferenceElement2>();
            this.itemsField = new System.Collections.Generic.List<ItemElement>();
            this.extrasField = new System.Collections.Generic.List<object>();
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
        
        public List<object> Extras {
            get {
                return this.extrasField;
            }
            set {
                this.extrasField = value;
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
        
        public List<ReferenceElement2> References {
            get {
                return this.referencesField;
            }
            set {
                this.referencesField = value;
            }
        }
        
        public NameValue Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        public CodeValue Header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        public List<KeyValue> Blocks {
            get {
                return this.blocksField;
            }
            set {
                this.blocksField = value;
            }
        }
        
        public LabelValue Footer {
            get {
                return this.footerField;
            }
            set {
                this.footerField = value;
            }
        }
        
        public TagValue Metadata {
            get {
                return this.metadataField;
            }
            set {
                this.metadataField = value;
            }
        }
        
        public Section2 Config {
            get {
                return this.configField;
            }
            set {
                this.configField = value;
            }
        }
        
        public object Payload {
            get {
                return this.payloadField;
            }
            set {
                this.payloadField = value;
            }
        }
        
        /// <summary>
        /// Gathers child elements that match no other member while reading and writes them back on
        /// output, so unrecognised content survives a load and save.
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
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        public Hyperlink Anchor {
            get {
                return this.anchorField;
            }
            set {
                this.anchorField = value;
            }
        }
        
        /// <summary>
        /// Excluded from serialization: a value set here is lost on save, and after loading it is
        /// false whatever the document held.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsHidden {
            get {
                return this.isHiddenField;
            }
            set {
                this.isHiddenField = value;
            }
        }
        
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// Receives attributes on the root element that no member maps, and writes them back on
        /// output.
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
