/*
 * Models a scale node with an overall scale and separate X and Y factors, plus string names and
 * child entries. Each factor has an XmlIgnore'd Specified flag that XmlSerializer uses to decide
 * whether to write it, and that it sets when it reads the factor.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AliasEditor {
    public class ScaleElement: Node {
        public double Scale {
            get {
                return this.scale;
            }
            set {
                this.scale = value;
            }
        }

        [XmlIgnore]
        public bool ScaleSpecified {
            get {
                return this.scaleSpecified;
            }
            set {
                this.scaleSpecified = value;
            }
        }

        public double ScaleX {
            get {
                return this.scaleX;
            }
            set {
                this.scaleX = value;
            }
        }

        [XmlIgnore]
        public bool ScaleXSpecified {
            get {
                return this.scaleXSpecified;
            }
            set {
                this.scaleXSpecified = value;
            }
        }

        public double ScaleY {
            get {
                return this.scaleY;
            }
            set {
                this.scaleY = value;
            }
        }

        [XmlIgnore]
        public bool ScaleYSpecified {
            get {
                return this.scaleYSpecified;
            }
            set {
                this.scaleYSpecified = value;
            }
        }

        public List<string> Names {
            get {
                return this.names;
            }
            set {
                this.names = value;
            }
        }

        /// <summary>
        /// Entries holds child nodes of any subtype registered on Node.
        /// </summary>
        public List<Node> Entries {
            get {
                return this.entries;
            }
            set {
                this.entries = value;
            }
        }

        /// <summary>
        /// The three factors default to 1 rather than 0, so an instance read from XML that lacks
        /// them keeps an identity scale. The Specified flags still start false, so these 1 values
        /// are not written back unless flagged.
        /// </summary>
        public ScaleElement() {
            this.entries = new List<Node>();
            this.names = new List<string>();
            this.scale = 1d;
            this.scaleX = 1d;
            this.scaleY = 1d;
        }

        private double scale;

        private bool scaleSpecified;

        private double scaleX;

        private bool scaleXSpecified;

        private double scaleY;

        private bool scaleYSpecified;

        private List<string> names;

        private List<Node> entries;
    }
}
