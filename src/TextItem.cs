/*
 * Represents a text node with a caption, a hint, string aliases and child subitems. It is also the
 * item type held in a group's Texts list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor {
    public class TextItem: Node {
        public string Caption {
            get {
                return this.caption;
            }
            set {
                this.caption = value;
            }
        }

        public string Hint {
            get {
                return this.hint;
            }
            set {
                this.hint = value;
            }
        }

        public List<string> Aliases {
            get {
                return this.aliases;
            }
            set {
                this.aliases = value;
            }
        }

        public List<Node> Subitems {
            get {
                return this.subitems;
            }
            set {
                this.subitems = value;
            }
        }

        /// <summary>
        /// Caption and Hint are left null, so they are omitted from the XML until set, while both
        /// lists start empty.
        /// </summary>
        public TextItem() {
            this.subitems = new List<Node>();
            this.aliases = new List<string>();
        }

        private string caption;
        private string hint;
        private List<string> aliases;
        private List<Node> subitems;
    }
}
