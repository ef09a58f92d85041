/*
 * Holds a box node for XML serialization: an int width, top and spacing, a border style, string
 * classes and child nodes, on top of the keywords, id and label it inherits from Node. Each scalar
 * is paired with a Specified flag that XmlSerializer reads to decide whether that value is
 * written, and that it sets when it finds the value while reading. The constructor supplies
 * defaults and empty lists, so a value missing from the XML keeps its default.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor {
    public class BoxElement: Node {
        public int Width {
            get {
                return this.width;
            }
            set {
                this.width = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. It starts false, and setting Width does
        /// not change it, so Width is not written until a caller also sets this to true.
        /// </summary>
        [XmlIgnore]
        public bool WidthSpecified {
            get {
                return this.widthSpecified;
            }
            set {
                this.widthSpecified = value;
            }
        }

        public int Top {
            get {
                return this.top;
            }
            set {
                this.top = value;
            }
        }

        [XmlIgnore]
        public bool TopSpecified {
            get {
                return this.topSpecified;
            }
            set {
                this.topSpecified = value;
            }
        }

        public int Spacing {
            get {
                return this.spacing;
            }
            set {
                this.spacing = value;
            }
        }

        [XmlIgnore]
        public bool SpacingSpecified {
            get {
                return this.spacingSpecified;
            }
            set {
                this.spacingSpecified = value;
            }
        }

        public BorderStyle2 Style {
            get {
                return this.style;
            }
            set {
                this.style = value;
            }
        }

        [XmlIgnore]
        public bool StyleSpecified {
            get {
                return this.styleSpecified;
            }
            set {
                this.styleSpecified = value;
            }
        }

        public List<string> Classes {
            get {
                return this.classes;
            }
            set {
                this.classes = value;
            }
        }

        public List<Node> Children {
            get {
                return this.children;
            }
            set {
                this.children = value;
            }
        }

        /// <summary>
        /// Width starts at 256 and Top and Spacing at 0. With the Specified flags false, these
        /// defaults are not serialized, and reading XML that lacks those elements leaves them in
        /// place.
        /// </summary>
        public BoxElement() {
            this.children = new List<Node>();
            this.classes = new List<string>();
            this.width = 256;
            this.top = 0;
            this.spacing = 0;
            this.style = BorderStyle2.Default;
        }

        private int width;

        private bool widthSpecified;

        private int top;

        private bool topSpecified;

        private int spacing;

        private bool spacingSpecified;

        private BorderStyle2 style;

        private bool styleSpecified;

        private List<string> classes;

        private List<Node> children;
    }
}
