/*
 * Describes a value entry as an XML-serializable object with unit, scale and render-mode settings,
 * key, label and language strings, the element's text nodes and a bucket for unmatched attributes.
 * Only the two lists are created in the constructor. IsFixed, IsLocked and IsRequired are excluded
 * from XML, so they live only in memory and read back as false after loading.
 */
namespace AliasEditor
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    public class ValueElement2
    {
        
        private UnitSize unitField;
        
        private bool isFixedField;
        
        private string keyField;
        
        private string labelField;
        
        private Ratio scaleField;
        
        private bool isLockedField;
        
        private RenderMode modeField;
        
        private bool isRequiredField;
        
        private string languageField;
        
        private List<System.Xml.XmlAttribute> anyAttrField;
        
        private List<string> textField;
        
        public ValueElement2() {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.textField = new System.Collections.Generic.List<string>();
        }
        
        public UnitSize Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        /// <summary>
        /// Skipped by the serializer, so a value fixed in memory loses that flag once it is saved
        /// and reloaded.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsFixed {
            get {
                return this.isFixedField;
            }
            set {
                this.isFixedField = value;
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
        
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public Ratio Scale {
            get {
                return this.scaleField;
            }
            set {
                this.scaleField = value;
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
        
        public RenderMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        /// <summary>
        /// Like IsFixed and IsLocked, this flag is not part of the XML mapping, so a document
        /// cannot mark a value as required.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsRequired {
            get {
                return this.isRequiredField;
            }
            set {
                this.isRequiredField = value;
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
        /// Attributes on the value element that no member maps are read into this list and written
        /// back unchanged.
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
        /// Gathers the element's character content; it starts empty from the constructor, so a
        /// value with no text leaves an empty list rather than null.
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
