/*
 * Represents a section as an XML-serializable object that nests a list of pages, a GroupElement2
 * and a Document3, along with border, placement and visibility settings, label, summary, key and
 * language strings, and three flags. The constructor creates the pages list, the group, the region
 * and the attribute bucket, so those start non-null while the strings start null. IsHidden,
 * IsLocked and IsCollapsed carry XmlIgnore, so they are not saved and read back as false after a
 * load.
 */
namespace AliasEditor
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    public class SectionElement2
    {
        
        private List<ChildNode> pagesField;
        
        private GroupElement2 groupField;
        
        private Document3 regionField;
        
        private BorderStyle3 borderField;
        
        private bool isHiddenField;
        
        private string labelField;
        
        private string summaryField;
        
        private Position placementField;
        
        private bool isLockedField;
        
        private VisibilityMode visibilityField;
        
        private bool isCollapsedField;
        
        private string keyField;
        
        private string languageField;
        
        private List<System.Xml.XmlAttribute> anyAttrField;
        
        /// <summary>
        /// Creates the nested Group and Region objects eagerly, so a new section already has an
        /// empty group with its own empty lists.
        /// </summary>
        public SectionElement2() {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.regionField = new Document3();
            this.groupField = new GroupElement2();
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
        
        /// <summary>
        /// Setting Group to null drops the nested group from the output, since the serializer omits
        /// null members by default.
        /// </summary>
        public GroupElement2 Group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
        
        public Document3 Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        public BorderStyle3 Border {
            get {
                return this.borderField;
            }
            set {
                this.borderField = value;
            }
        }
        
        /// <summary>
        /// Ignored by the serializer, like IsLocked and IsCollapsed below, so the value exists only
        /// while the object is in memory.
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
        
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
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
                return this.placementField;
            }
            set {
                this.placementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsLocked {
            get {
                return this.isLockedField;
            }
            set {
                this.isLockedField = value;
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCollapsed {
            get {
                return this.isCollapsedField;
            }
            set {
                this.isCollapsedField = value;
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
        /// Keeps attributes the section element carries beyond those mapped by members, so they
        /// come through a load and save unchanged.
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
