/*
 * Pairs a list of string items with a list of Direction values. XmlSerializer maps Items, but
 * Choices is marked ignored, so it lives only in memory and is neither written nor read back.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor
{
    public partial class ChoiceContainer
    {
        private List<string> itemsField;
        private List<Direction> choicesField;

        public ChoiceContainer()
        {
            this.choicesField = new System.Collections.Generic.List<Direction>();
            this.itemsField = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// XmlSerializer reads the member named ItemsElementName to decide, item by item, which
        /// element name each string in Items is written and read under.
        /// </summary>
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public List<string> Items
        {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.List<Direction> Choices
        {
            get {
                return this.choicesField;
            }
            set {
                this.choicesField = value;
            }
        }
    }
}
