/*
 * Holds the root list of polymorphic nodes for serialization, plus a list of extras that lives
 * only in memory.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor {
    public class ElementContainer {
        /// <summary>
        /// XmlChoiceIdentifier names the member, ItemsElementName, whose values the serializer uses
        /// to pick each item's element name.
        /// </summary>
        [XmlChoiceIdentifier("ItemsElementName")]
        public List<Node> Elements {
            get {
                return this.elements;
            }
            set {
                this.elements = value;
            }
        }

        [XmlIgnore]
        public List<ExtraItem> Extras {
            get {
                return this.extras;
            }
            set {
                this.extras = value;
            }
        }

        public ElementContainer() {
            this.extras = new List<ExtraItem>();
            this.elements = new List<Node>();
        }

        private List<Node> elements;

        private List<ExtraItem> extras;
    }
}
