namespace AliasEditor
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// A section node holding child pages, a group, a region and several optional settings. Group
    /// and Region are created in the constructor and therefore appear as empty elements on save
    /// unless set to null.
    /// </summary>
    public class SectionElement2
    {
        
        private List<ChildNode> featureField;
        
        private GroupElement2 contentsField;
        
        private Document3 descriptionField;
        
        private BorderStyle3 extendeddataField;
        
        private bool extendeddataFieldSpecified;
        
        private string nameField;
        
        private string summaryField;
        
        private Position openField;
        
        private bool openFieldSpecified;
        
        private VisibilityMode visibilityField;
        
        private bool visibilityFieldSpecified;
        
        private string idField;
        
        private string targetidField;
        
        private List<System.Xml.XmlAttribute> anyAttrField;
        
        /// <summary>
        /// Pages is created here so items read from XML can be appended to it. Border, Placement
        /// and Visibility are left at their default values.
        /// </summary>
        public SectionElement2() {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.descriptionField = new Document3();
            this.contentsField = new GroupElement2();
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
        
        public GroupElement2 Group {
            get {
                return this.contentsField;
            }
            set {
                this.contentsField = value;
            }
        }
        
        public Document3 Region {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public BorderStyle3 Border {
            get {
                return this.extendeddataField;
            }
            set {
                this.extendeddataField = value;
            }
        }
        
        /// <summary>
        /// This flag and the two below are XmlIgnore members, so none of them is round-tripped
        /// through the file. After a load they are all false whatever the document held.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsHidden {
            get {
                return this.extendeddataFieldSpecified;
            }
            set {
                this.extendeddataFieldSpecified = value;
            }
        }
        
        public string Label {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Summary {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
            }
        }
        
        public Position Placement {
            get {
                return this.openField;
            }
            set {
                this.openField = value;
            }
        }
        
        /// <summary>
        /// In-memory only. The serializer never sets or writes it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsLocked {
            get {
                return this.openFieldSpecified;
            }
            set {
                this.openFieldSpecified = value;
            }
        }
        
        public VisibilityMode Visibility {
            get {
                return this.visibilityField;
            }
            set {
                this.visibilityField = value;
            }
        }
        
        /// <summary>
        /// In-memory only, like IsHidden and IsLocked. Code that reads a file must set it again if
        /// it is needed.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCollapsed {
            get {
                return this.visibilityFieldSpecified;
            }
            set {
                this.visibilityFieldSpecified = value;
            }
        }
        
        public string Key {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Language {
            get {
                return this.targetidField;
            }
            set {
                this.targetidField = value;
            }
        }
        
        /// <summary>
        /// Unmatched attributes on the section element are collected here and written back on save.
        /// Unlike the root, this class has no catch-all for elements, so unknown child elements are
        /// not kept here.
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
