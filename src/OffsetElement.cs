/*
 * Describes an offset node with X and Y offsets and a skew as doubles, plus string tags and child
 * nodes. Each double has an XmlIgnore'd Specified flag that XmlSerializer checks before writing
 * the value and sets when it reads it, so the offsets are optional in the XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor {
    public class OffsetElement: Node {
        public double OffsetX {
            get {
                return this.offsetX;
            }
            set {
                this.offsetX = value;
            }
        }

        /// <summary>
        /// Setting OffsetX alone does not set this flag. For example, OffsetX = 3.5 with the flag
        /// left false is dropped on save and reads back as 0.
        /// </summary>
        [XmlIgnore]
        public bool OffsetXSpecified {
            get {
                return this.offsetXSpecified;
            }
            set {
                this.offsetXSpecified = value;
            }
        }

        public double OffsetY {
            get {
                return this.offsetY;
            }
            set {
                this.offsetY = value;
            }
        }

        [XmlIgnore]
        public bool OffsetYSpecified {
            get {
                return this.offsetYSpecified;
            }
            set {
                this.offsetYSpecified = value;
            }
        }

        public double Skew {
            get {
                return this.skew;
            }
            set {
                this.skew = value;
            }
        }

        [XmlIgnore]
        public bool SkewSpecified {
            get {
                return this.skewSpecified;
            }
            set {
                this.skewSpecified = value;
            }
        }

        public List<string> Tags {
            get {
                return this.tags;
            }
            set {
                this.tags = value;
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
        /// All three doubles start at 0, the same value a missing element leaves. An absent offset
        /// and an explicit 0 therefore read back alike and differ only in their Specified flags.
        /// </summary>
        public OffsetElement() {
            this.children = new List<Node>();
            this.tags = new List<string>();
            this.offsetX = 0d;
            this.offsetY = 0d;
            this.skew = 0d;
        }

        private double offsetX;

        private bool offsetXSpecified;

        private double offsetY;

        private bool offsetYSpecified;

        private double skew;

        private bool skewSpecified;

        private List<string> tags;

        private List<Node> children;
    }
}
