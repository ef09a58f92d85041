/*
 * Defines plain data classes that XmlSerializer maps to and from an XML document of sections,
 * containers and nodes. Each class is a set of public read/write properties over private fields
 * with no logic, so the XML shape follows only from property names, property types and the
 * serialization attributes. A Section owns two container objects of identical shape, each holding
 * lists of the item classes defined further down. ComplexNode gathers several more lists and
 * blocks and can point to another ComplexNode as Parent. Where a class declares catch-all members,
 * unmapped attributes, elements or text are kept and written back, while XmlIgnore flags live only
 * in memory.
 */
namespace AliasEditor {
    /// <summary>
    /// Holds one node: content, name, label, style, layout and value. Each is written as a child
    /// element named after its property, because none carries an element or attribute mapping.
    /// There is no catch-all for elements, so an unknown child element inside a ContentNode is
    /// dropped on read and lost on the next write.
    /// </summary>
    public class ContentNode {
        private NodeContent content;

        private bool isHidden;

        private string name;

        private string label;

        private NodeStyle style;

        private bool isStyleLocked;

        private Switch layout;

        private bool isLayoutFixed;

        private string value;

        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributes;

        private System.Collections.Generic.List<string> textParts;

        /// <summary>
        /// Both lists are created here, so a new or deserialized node starts with empty, non-null
        /// collections; only a caller assigning null through a setter can make them null.
        /// </summary>
        public ContentNode() {
            this.textParts = new System.Collections.Generic.List<string>();
            this.extraAttributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
        }

        public NodeContent Content {
            get {
                return this.content;
            }
            set {
                this.content = value;
            }
        }

        /// <summary>
        /// XmlSerializer neither writes nor reads this flag, so after deserialization it is always
        /// false, whatever it was when the node was saved.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsHidden {
            get {
                return this.isHidden;
            }
            set {
                this.isHidden = value;
            }
        }

        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }

        public string Label {
            get {
                return this.label;
            }
            set {
                this.label = value;
            }
        }

        public NodeStyle Style {
            get {
                return this.style;
            }
            set {
                this.style = value;
            }
        }

        /// <summary>
        /// Kept only in memory like IsHidden; setting it does not stop Style from being serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsStyleLocked {
            get {
                return this.isStyleLocked;
            }
            set {
                this.isStyleLocked = value;
            }
        }

        public Switch Layout {
            get {
                return this.layout;
            }
            set {
                this.layout = value;
            }
        }

        /// <summary>
        /// Also excluded from XML; Layout is still written whenever it is non-null, regardless of
        /// this flag.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsLayoutFixed {
            get {
                return this.isLayoutFixed;
            }
            set {
                this.isLayoutFixed = value;
            }
        }

        public string Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }

        /// <summary>
        /// No property of this class maps to an XML attribute, so every attribute on the node's
        /// element lands here. For example, &lt;ContentNode id="n1" x="2"&gt; yields two entries,
        /// which are written back as attributes on save.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }

        /// <summary>
        /// Gathers the character data mixed between child elements, one string per text run. Text
        /// before and after a &lt;Name&gt; child therefore gives two entries, which are emitted
        /// again as text content when the node is written.
        /// </summary>
        [System.Xml.Serialization.XmlText()]
        public System.Collections.Generic.List<string> TextParts {
            get {
                return this.textParts;
            }
            set {
                this.textParts = value;
            }
        }
    }

    /// <summary>
    /// One document section. Title, Label, Subtitle and Name are child elements, Header and Footer
    /// are nested objects, and Containers and Collections hold items of the same four kinds. The
    /// two hidden flags are in-memory only, so hiding a header or footer does not remove it from
    /// the serialized output.
    /// </summary>
    public class Section {
        private ContainerBundle containers;

        private ContainerSet collections;

        private string title;

        private string label;

        private string subtitle;

        private string name;

        private HeaderPart header;

        private bool isHeaderHidden;

        private FooterPart footer;

        private bool isFooterHidden;

        /// <summary>
        /// Both containers are created up front so callers can add items without null checks.
        /// Header and Footer stay null until assigned, and XmlSerializer writes no element for a
        /// null reference, so a section without them has no Header or Footer element.
        /// </summary>
        public Section() {
            this.collections = new ContainerSet();
            this.containers = new ContainerBundle();
        }

        public ContainerBundle Containers {
            get {
                return this.containers;
            }
            set {
                this.containers = value;
            }
        }

        public ContainerSet Collections {
            get {
                return this.collections;
            }
            set {
                this.collections = value;
            }
        }

        public string Title {
            get {
                return this.title;
            }
            set {
                this.title = value;
            }
        }

        public string Label {
            get {
                return this.label;
            }
            set {
                this.label = value;
            }
        }

        public string Subtitle {
            get {
                return this.subtitle;
            }
            set {
                this.subtitle = value;
            }
        }

        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }

        public HeaderPart Header {
            get {
                return this.header;
            }
            set {
                this.header = value;
            }
        }

        /// <summary>
        /// Only an in-memory marker; nothing here consults it, and it reads back as false after
        /// loading.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsHeaderHidden {
            get {
                return this.isHeaderHidden;
            }
            set {
                this.isHeaderHidden = value;
            }
        }

        public FooterPart Footer {
            get {
                return this.footer;
            }
            set {
                this.footer = value;
            }
        }

        /// <summary>
        /// Same rule as IsHeaderHidden: excluded from XML and false after deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsFooterHidden {
            get {
                return this.isFooterHidden;
            }
            set {
                this.isFooterHidden = value;
            }
        }
    }

    /// <summary>
    /// Holds four typed lists. Each list is written as a wrapper element named after the property,
    /// with one child per item named after the item's type. For example, two ContentNode items in
    /// Nodes become &lt;Nodes&gt;&lt;ContentNode/&gt;&lt;ContentNode/&gt;&lt;/Nodes&gt;.
    /// </summary>
    public class ContainerBundle {
        private System.Collections.Generic.List<ChildNode> pageItems;

        private System.Collections.Generic.List<ValueElement> textBlocks;

        private System.Collections.Generic.List<ContentNode> nodes;

        private System.Collections.Generic.List<ListElement> groups;

        /// <summary>
        /// Every list starts empty rather than null. A setter can still replace a list with null,
        /// and code reading these lists then has to handle that case.
        /// </summary>
        public ContainerBundle() {
            this.groups = new System.Collections.Generic.List<ListElement>();
            this.nodes = new System.Collections.Generic.List<ContentNode>();
            this.textBlocks = new System.Collections.Generic.List<ValueElement>();
            this.pageItems = new System.Collections.Generic.List<ChildNode>();
        }

        public System.Collections.Generic.List<ChildNode> PageItems {
            get {
                return this.pageItems;
            }
            set {
                this.pageItems = value;
            }
        }

        public System.Collections.Generic.List<ValueElement> TextBlocks {
            get {
                return this.textBlocks;
            }
            set {
                this.textBlocks = value;
            }
        }

        public System.Collections.Generic.List<ContentNode> Nodes {
            get {
                return this.nodes;
            }
            set {
                this.nodes = value;
            }
        }

        public System.Collections.Generic.List<ListElement> Groups {
            get {
                return this.groups;
            }
            set {
                this.groups = value;
            }
        }
    }

    /// <summary>
    /// A single named value with a prefix. Prefix, Name and Value are child elements. Unlike
    /// ContentNode, its text content maps to one string rather than a list of runs.
    /// </summary>
    public class ValueElement {
        private string prefix;

        private string name;

        private string value;

        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributes;

        private string text;

        /// <summary>
        /// Only the attribute list needs creating, because every other member is a string that may
        /// stay null and is then simply omitted from the XML.
        /// </summary>
        public ValueElement() {
            this.extraAttributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
        }

        public string Prefix {
            get {
                return this.prefix;
            }
            set {
                this.prefix = value;
            }
        }

        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }

        public string Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }

        /// <summary>
        /// Collects every attribute on the element, since no property here is mapped to an
        /// attribute; they are written back unchanged on save.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }

        /// <summary>
        /// Receives the element's text content as a single string; it stays null when the element
        /// has no text.
        /// </summary>
        [System.Xml.Serialization.XmlText()]
        public string Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
            }
        }
    }

    /// <summary>
    /// A keyed entry whose Key, Name and Value are child elements. It has the same catch-all pair
    /// as ContentNode, so unmapped attributes and text runs round-trip while unknown child elements
    /// do not.
    /// </summary>
    public class ListElement {
        private string key;

        private string name;

        private string value;

        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributes;

        private System.Collections.Generic.List<string> textParts;

        /// <summary>
        /// The two collections are created so that deserialization and callers can append to them
        /// directly.
        /// </summary>
        public ListElement() {
            this.textParts = new System.Collections.Generic.List<string>();
            this.extraAttributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
        }

        public string Key {
            get {
                return this.key;
            }
            set {
                this.key = value;
            }
        }

        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }

        public string Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }

        /// <summary>
        /// All attributes of the element end up here, for the same reason as in ContentNode.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }

        /// <summary>
        /// One string per text run between child elements, in document order.
        /// </summary>
        [System.Xml.Serialization.XmlText()]
        public System.Collections.Generic.List<string> TextParts {
            get {
                return this.textParts;
            }
            set {
                this.textParts = value;
            }
        }
    }

    /// <summary>
    /// Has exactly the same four lists as ContainerBundle. A Section's Containers and Collections
    /// therefore serialize to the same inner shape and differ only in the wrapper element name
    /// taken from the Section property.
    /// </summary>
    public class ContainerSet {
        private System.Collections.Generic.List<ChildNode> pageItems;

        private System.Collections.Generic.List<ValueElement> textBlocks;

        private System.Collections.Generic.List<ContentNode> nodes;

        private System.Collections.Generic.List<ListElement> groups;

        /// <summary>
        /// Lists are created in the same way as in ContainerBundle, so both containers of a new
        /// Section are immediately usable.
        /// </summary>
        public ContainerSet() {
            this.groups = new System.Collections.Generic.List<ListElement>();
            this.nodes = new System.Collections.Generic.List<ContentNode>();
            this.textBlocks = new System.Collections.Generic.List<ValueElement>();
            this.pageItems = new System.Collections.Generic.List<ChildNode>();
        }

        public System.Collections.Generic.List<ChildNode> PageItems {
            get {
                return this.pageItems;
            }
            set {
                this.pageItems = value;
            }
        }

        public System.Collections.Generic.List<ValueElement> TextBlocks {
            get {
                return this.textBlocks;
            }
            set {
                this.textBlocks = value;
            }
        }

        public System.Collections.Generic.List<ContentNode> Nodes {
            get {
                return this.nodes;
            }
            set {
                this.nodes = value;
            }
        }

        public System.Collections.Generic.List<ListElement> Groups {
            get {
                return this.groups;
            }
            set {
                this.groups = value;
            }
        }
    }

    /// <summary>
    /// An aggregate node with six lists, three nested blocks, a name, a Parent of its own type, and
    /// catch-alls for unmapped child elements and attributes. It has no text member, so text
    /// content inside its element is not kept.
    /// </summary>
    public class ComplexNode {
        private System.Collections.Generic.List<ChildNode> pageItems;

        private System.Collections.Generic.List<NamedElement2> namedElements;

        private System.Collections.Generic.List<object> objects;

        private System.Collections.Generic.List<NamedElement> entries;

        private System.Collections.Generic.List<CodeElement> items;

        private System.Collections.Generic.List<FlaggedOption> tags;

        private SectionElement primary;

        private GroupBlock secondary;

        private ProfileBlock tertiary;

        private ComplexNode parent;

        private System.Collections.Generic.List<System.Xml.XmlElement> elements;

        private string name;

        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributes;

        /// <summary>
        /// Creates every list and the three blocks Primary, Secondary and Tertiary, so a fresh
        /// instance writes an element for each block even when it is empty. Parent is the one
        /// reference member left null, so a node with no parent writes no Parent element.
        /// </summary>
        public ComplexNode() {
            this.extraAttributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.elements = new System.Collections.Generic.List<System.Xml.XmlElement>();
            this.tertiary = new ProfileBlock();
            this.secondary = new GroupBlock();
            this.primary = new SectionElement();
            this.tags = new System.Collections.Generic.List<FlaggedOption>();
            this.items = new System.Collections.Generic.List<CodeElement>();
            this.entries = new System.Collections.Generic.List<NamedElement>();
            this.objects = new System.Collections.Generic.List<object>();
            this.namedElements = new System.Collections.Generic.List<NamedElement2>();
            this.pageItems = new System.Collections.Generic.List<ChildNode>();
        }

        public System.Collections.Generic.List<ChildNode> PageItems {
            get {
                return this.pageItems;
            }
            set {
                this.pageItems = value;
            }
        }

        public System.Collections.Generic.List<NamedElement2> NamedElements {
            get {
                return this.namedElements;
            }
            set {
                this.namedElements = value;
            }
        }

        /// <summary>
        /// Items are typed only as object, and no XmlInclude or XmlElement attribute is given here.
        /// The runtime type of each item must therefore be one the serializer already knows for the
        /// list to be written.
        /// </summary>
        public System.Collections.Generic.List<object> Objects {
            get {
                return this.objects;
            }
            set {
                this.objects = value;
            }
        }

        public System.Collections.Generic.List<NamedElement> Entries {
            get {
                return this.entries;
            }
            set {
                this.entries = value;
            }
        }

        public System.Collections.Generic.List<CodeElement> Items {
            get {
                return this.items;
            }
            set {
                this.items = value;
            }
        }

        public System.Collections.Generic.List<FlaggedOption> Tags {
            get {
                return this.tags;
            }
            set {
                this.tags = value;
            }
        }

        /// <summary>
        /// Pre-created by the constructor; assigning null removes the Primary element from the
        /// output.
        /// </summary>
        public SectionElement Primary {
            get {
                return this.primary;
            }
            set {
                this.primary = value;
            }
        }

        public GroupBlock Secondary {
            get {
                return this.secondary;
            }
            set {
                this.secondary = value;
            }
        }

        public ProfileBlock Tertiary {
            get {
                return this.tertiary;
            }
            set {
                this.tertiary = value;
            }
        }

        /// <summary>
        /// An ordinary read/write property, so XmlSerializer writes it as a nested element carrying
        /// a full ComplexNode. It is never filled in from the enclosing element; after loading it
        /// holds only what a nested Parent element described, or null.
        /// </summary>
        public ComplexNode Parent {
            get {
                return this.parent;
            }
            set {
                this.parent = value;
            }
        }

        /// <summary>
        /// Receives each child element that matches no other property. An unrecognized &lt;Note&gt;
        /// child, for instance, is stored here as an XmlElement and written back on save.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElement()]
        public System.Collections.Generic.List<System.Xml.XmlElement> Elements {
            get {
                return this.elements;
            }
            set {
                this.elements = value;
            }
        }

        /// <summary>
        /// Written as a child element named Name, not as an attribute, because it carries no
        /// attribute mapping.
        /// </summary>
        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }

        /// <summary>
        /// Since no member is mapped to an attribute, every attribute on the node's element is
        /// collected here.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }

    /// <summary>
    /// A named entry whose Name, Kind and Value are child elements. IsSealed is excluded from XML,
    /// so it never survives a save and reload.
    /// </summary>
    public class NamedElement2 {
        private string name;

        private ElementKind kind;

        private bool isSealed;

        private string value;

        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributes;

        private System.Collections.Generic.List<string> textParts;

        /// <summary>
        /// Only the two catch-all collections are created; Name, Kind and Value keep their defaults
        /// until set or read.
        /// </summary>
        public NamedElement2() {
            this.textParts = new System.Collections.Generic.List<string>();
            this.extraAttributes = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
        }

        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }

        public ElementKind Kind {
            get {
                return this.kind;
            }
            set {
                this.kind = value;
            }
        }

        /// <summary>
        /// Not serialized, so it is always false on a deserialized instance.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsSealed {
            get {
                return this.isSealed;
            }
            set {
                this.isSealed = value;
            }
        }

        public string Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }

        /// <summary>
        /// Every attribute on the element is stored here and re-emitted on write.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }

        /// <summary>
        /// Text runs mixed with the child elements, one string each.
        /// </summary>
        [System.Xml.Serialization.XmlText()]
        public System.Collections.Generic.List<string> TextParts {
            get {
                return this.textParts;
            }
            set {
                this.textParts = value;
            }
        }
    }

    /// <summary>
    /// The smallest text holder: Value is a child element and the remaining text runs go to
    /// TextParts. It has no attribute catch-all, so attributes on its element are ignored on read
    /// and absent after a write.
    /// </summary>
    public class TextValue {
        private string value;

        private System.Collections.Generic.List<string> textParts;

        /// <summary>
        /// The text list is created here; Value stays null until assigned, and a null Value is
        /// omitted from the XML.
        /// </summary>
        public TextValue() {
            this.textParts = new System.Collections.Generic.List<string>();
        }

        public string Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }

        /// <summary>
        /// Holds each text run separately, so text split by a &lt;Value&gt; child yields two
        /// strings.
        /// </summary>
        [System.Xml.Serialization.XmlText()]
        public System.Collections.Generic.List<string> TextParts {
            get {
                return this.textParts;
            }
            set {
                this.textParts = value;
            }
        }
    }
}
