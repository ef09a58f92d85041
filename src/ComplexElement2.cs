/*
 * Models a nested XML element with many repeated child groups, two fixed sub-blocks, an optional
 * recursive Child, four string values and catch-all lists for unknown elements and attributes. The
 * constructor creates every list and both blocks, so callers can add to them at once; only Child
 * stays null. Members without serializer attributes are read and written as child elements.
 * ExtraElements and Attributes gather whatever XML matches no declared member. No member checks or
 * converts values: each setter replaces the stored reference.
 */
namespace AliasEditor
{
    public class ComplexElement2
    {
        private System.Collections.Generic.List<ChildNode> nodes;
        private System.Collections.Generic.List<TypedElement> groups;
        private System.Collections.Generic.List<object> mixed;
        private System.Collections.Generic.List<ValueElement> options;
        private System.Collections.Generic.List<ListElement> rules;
        private System.Collections.Generic.List<FlaggedOption> notes;
        /// <summary>
        /// Like Mixed, this list is typed only as object, and nothing in this class restricts what
        /// its items may be.
        /// </summary>
        private System.Collections.Generic.List<object> fragments;
        private GroupBlock config;
        private ProfileBlock details;
        /// <summary>
        /// This has the same type as the enclosing class, so elements of this kind can nest to any
        /// depth. A null here means no nested element is written.
        /// </summary>
        private ComplexElement2 child;
        private System.Collections.Generic.List<System.Xml.XmlElement> extraElements;
        private string title;
        private string code;
        private string label;
        private string version;
        private System.Collections.Generic.List<System.Xml.XmlAttribute> attributes;

        /// <summary>
        /// Child is not created here, because doing so would call this constructor again for every
        /// new instance and never end. Details and Config are created, so their elements are
        /// written even when the caller never touches them.
        /// </summary>
        public ComplexElement2()
        {
            this.attributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.extraElements = new System.Collections.Generic.List<System.Xml.XmlElement>();
            this.details = new ProfileBlock();
            this.config = new GroupBlock();
            this.fragments = new System.Collections.Generic.List<object>();
            this.notes = new System.Collections.Generic.List<FlaggedOption>();
            this.rules = new System.Collections.Generic.List<ListElement>();
            this.options = new System.Collections.Generic.List<ValueElement>();
            this.mixed = new System.Collections.Generic.List<object>();
            this.groups = new System.Collections.Generic.List<TypedElement>();
            this.nodes = new System.Collections.Generic.List<ChildNode>();
        }

        public System.Collections.Generic.List<ChildNode> Nodes
        {
            get
            {
                return this.nodes;
            }
            // Setters accept any list, including null, and keep the caller's instance rather than
            // a copy. Later changes to that list show up here.
            set
            {
                this.nodes = value;
            }
        }

        public System.Collections.Generic.List<TypedElement> Groups
        {
            get
            {
                return this.groups;
            }
            set
            {
                this.groups = value;
            }
        }

        public System.Collections.Generic.List<object> Mixed
        {
            get
            {
                return this.mixed;
            }
            set
            {
                this.mixed = value;
            }
        }

        public System.Collections.Generic.List<ValueElement> Options
        {
            get
            {
                return this.options;
            }
            set
            {
                this.options = value;
            }
        }

        public System.Collections.Generic.List<ListElement> Rules
        {
            get
            {
                return this.rules;
            }
            set
            {
                this.rules = value;
            }
        }

        public System.Collections.Generic.List<FlaggedOption> Notes
        {
            get
            {
                return this.notes;
            }
            set
            {
                this.notes = value;
            }
        }

        public System.Collections.Generic.List<object> Fragments
        {
            get
            {
                return this.fragments;
            }
            set
            {
                this.fragments = value;
            }
        }

        public GroupBlock Config
        {
            get
            {
                return this.config;
            }
            set
            {
                this.config = value;
            }
        }

        public ProfileBlock Details
        {
            get
            {
                return this.details;
            }
            set
            {
                this.details = value;
            }
        }

        public ComplexElement2 Child
        {
            get
            {
                return this.child;
            }
            set
            {
                this.child = value;
            }
        }

        /// <summary>
        /// Receives each child element that no other member claims, keeping unknown content so it
        /// is written back out.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlElement> ExtraElements
        {
            get
            {
                return this.extraElements;
            }
            set
            {
                this.extraElements = value;
            }
        }

        /// <summary>
        /// Written as a child element, not an XML attribute, because it carries no XmlAttribute
        /// mapping. The same holds for Code, Label and Version.
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }

        public string Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
            }
        }

        /// <summary>
        /// Attributes found on the element end up here, since no other member of this class is
        /// mapped to an XML attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> Attributes
        {
            get
            {
                return this.attributes;
            }
            set
            {
                this.attributes = value;
            }
        }
    }
}
