/*
 * Carries a measure node with left, top, right, bottom and angle as doubles, plus string tokens
 * and nested nodes. Each double has a Specified companion that XmlSerializer consults, so a
 * coordinate is written only when its flag is true, and reading a coordinate from XML sets its
 * flag. Values are stored exactly as given, with no ordering between the edges and no range on the
 * angle enforced here.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor {
    public class MeasureElement: Node {
        public double Left {
            get {
                return this.left;
            }
            set {
                this.left = value;
            }
        }

        /// <summary>
        /// Left and LeftSpecified change independently. For example, a caller that sets Left to 5.0
        /// but leaves this false gets a file without Left, and reading that file back yields 0.
        /// </summary>
        [XmlIgnore]
        public bool LeftSpecified {
            get {
                return this.leftSpecified;
            }
            set {
                this.leftSpecified = value;
            }
        }

        public double Top {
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

        public double Right {
            get {
                return this.right;
            }
            set {
                this.right = value;
            }
        }

        [XmlIgnore]
        public bool RightSpecified {
            get {
                return this.rightSpecified;
            }
            set {
                this.rightSpecified = value;
            }
        }

        public double Bottom {
            get {
                return this.bottom;
            }
            set {
                this.bottom = value;
            }
        }

        [XmlIgnore]
        public bool BottomSpecified {
            get {
                return this.bottomSpecified;
            }
            set {
                this.bottomSpecified = value;
            }
        }

        public double Angle {
            get {
                return this.angle;
            }
            set {
                this.angle = value;
            }
        }

        [XmlIgnore]
        public bool AngleSpecified {
            get {
                return this.angleSpecified;
            }
            set {
                this.angleSpecified = value;
            }
        }

        public List<string> Tokens {
            get {
                return this.tokens;
            }
            set {
                this.tokens = value;
            }
        }

        public List<Node> Nested {
            get {
                return this.nested;
            }
            set {
                this.nested = value;
            }
        }

        /// <summary>
        /// All five doubles start at 0 and both lists start empty. The Specified flags keep their
        /// default of false, so a fresh instance writes none of the five coordinates.
        /// </summary>
        public MeasureElement() {
            this.nested = new List<Node>();
            this.tokens = new List<string>();
            this.left = 0d;
            this.top = 0d;
            this.right = 0d;
            this.bottom = 0d;
            this.angle = 0d;
        }

        private double left;

        private bool leftSpecified;

        private double top;

        private bool topSpecified;

        private double right;

        private bool rightSpecified;

        private double bottom;

        private bool bottomSpecified;

        private double angle;

        private bool angleSpecified;

        private List<string> tokens;

        /// <summary>
        /// Nested holds child nodes of any type registered on Node. Each child is written with its
        /// concrete type so it can be read back as that type.
        /// </summary>
        private List<Node> nested;
    }
}
