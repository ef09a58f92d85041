/*
 * Models a group node with text items, string notes and nested member nodes, each serialized as a
 * list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor {
    public class GroupElement: Node {
        public List<TextItem> Texts {
            get {
                return this.texts;
            }
            set {
                this.texts = value;
            }
        }

        public List<string> Notes {
            get {
                return this.notes;
            }
            set {
                this.notes = value;
            }
        }

        public List<Node> Members {
            get {
                return this.members;
            }
            set {
                this.members = value;
            }
        }

        /// <summary>
        /// Each list starts empty so items can be added right away. Assigning null through a setter
        /// replaces the list, and later Add calls on that property would then throw.
        /// </summary>
        public GroupElement() {
            this.members = new List<Node>();
            this.notes = new List<string>();
            this.texts = new List<TextItem>();
        }

        private List<TextItem> texts;
        private List<string> notes;
        private List<Node> members;
    }
}
