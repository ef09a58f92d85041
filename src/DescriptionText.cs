/*
 * Holds one XML element's content for XmlSerializer: Role and Name strings, attributes that no
 * member matches in Attributes, and character data in Text. The constructor creates both lists up
 * front, so a new instance exposes empty collections instead of null ones.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace AliasEditor
{
    public partial class DescriptionText
    {
        private string roleField;
        private string nameField;
        private List<XmlAttribute> attributesField;
        private List<string> textField;

        public DescriptionText()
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
        /// On reading, any attribute without its own member is added here. On writing, each entry
        /// is emitted again as an attribute of the element.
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
        /// Text content is kept as a list of strings rather than a single value, so callers
        /// concatenate the entries to get the whole description.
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
