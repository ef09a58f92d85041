#pragma warning disable 1591

namespace AliasEditor {
    
    
    /// <summary>
    /// A named node with a descriptor, options, label, description and comment, plus two flags that
    /// are never serialized. Properties without a mapping attribute become child elements, so none
    /// of this class's properties is read from or written to an XML attribute.
    /// </summary>
    public class ElementNode {
        private string nameField;
        
        private ElementDescriptor descriptorField;
        
        /// <summary>
        /// Backs an XmlIgnore property, so a round trip through XML resets it to false unless code
        /// sets it again after reading.
        /// </summary>
        private bool isRequiredField;
        
        private ElementOptions optionsField;
        
        /// <summary>
        /// Follows the same in-memory-only rule as isRequiredField. A deserialized instance always
        /// starts with false here.
        /// </summary>
        private bool isUnboundedField;
        
        private string labelField;
        
        private string descriptionField;
        
        private string commentField;
        
        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributesField;
        
        private System.Collections.Generic.List<string> textValuesField;
        
        /// <summary>
        /// Creates both lists up front. When the serializer reads, it appends to the list it finds,
        /// so an element with no text or stray attributes leaves them empty rather than null.
        /// </summary>
        public ElementNode() {
            this.textValuesField = new System.Collections.Generic.List<string>();
            this.extraAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// Maps as a child element. When the element is absent on read, the property stays null,
        /// because the constructor does not create one.
        /// </summary>
        public ElementDescriptor Descriptor {
            get {
                return this.descriptorField;
            }
            set {
                this.descriptorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsRequired {
            get {
                return this.isRequiredField;
            }
            set {
                this.isRequiredField = value;
            }
        }
        
        public ElementOptions Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsUnbounded {
            get {
                return this.isUnboundedField;
            }
            set {
                this.isUnboundedField = value;
            }
        }
        
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        /// <summary>
        /// Receives each attribute that no property claims. Since this class maps nothing to
        /// attributes, that is effectively all of the element's ordinary attributes, and writing
        /// puts them back, so unknown attributes survive a round trip.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributesField;
            }
            set {
                this.extraAttributesField = value;
            }
        }
        
        /// <summary>
        /// XmlText on a List&lt;string&gt; stores each run of character content as its own entry.
        /// For example, text split by a child element arrives as two strings, and writing emits
        /// them in list order.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public System.Collections.Generic.List<string> TextValues {
            get {
                return this.textValuesField;
            }
            set {
                this.textValuesField = value;
            }
        }
    }
    
    /// <summary>
    /// Has the same shape as ElementNode's descriptive part, with Title in place of Name and
    /// without the descriptor, options or flags.
    /// </summary>
    public class NamedElement {
        private string titleField;
        
        private string descriptionField;
        
        private string commentField;
        
        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributesField;
        
        private System.Collections.Generic.List<string> textValuesField;
        
        /// <summary>
        /// Creates both lists before any read, for the same reason as in ElementNode: the
        /// serializer appends to what it finds, and callers need no null checks.
        /// </summary>
        public NamedElement() {
            this.textValuesField = new System.Collections.Generic.List<string>();
            this.extraAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
        }
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        /// <summary>
        /// Keeps attributes that no property maps, so they are written back unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributesField;
            }
            set {
                this.extraAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public System.Collections.Generic.List<string> TextValues {
            get {
                return this.textValuesField;
            }
            set {
                this.textValuesField = value;
            }
        }
    }
    
    /// <summary>
    /// Has the same layout as NamedElement but is keyed by Code. Its text and extra attributes are
    /// kept the same way.
    /// </summary>
    public class CodeElement {
        private string codeField;
        
        private string descriptionField;
        
        private string commentField;
        
        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributesField;
        
        private System.Collections.Generic.List<string> textValuesField;
        
        public CodeElement() {
            this.textValuesField = new System.Collections.Generic.List<string>();
            this.extraAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
        }
        
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributesField;
            }
            set {
                this.extraAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public System.Collections.Generic.List<string> TextValues {
            get {
                return this.textValuesField;
            }
            set {
                this.textValuesField = value;
            }
        }
    }
    
    /// <summary>
    /// Gathers several kinds of typed child elements in separate lists, plus one object-typed
    /// payload. Incoming children whose names match none of these go to AnyElements, and attributes
    /// go to ExtraAttributes, so unrecognised markup is kept rather than thrown away. There is no
    /// XmlText member, so character content directly inside this element is not stored.
    /// </summary>
    public class MixedContainer {
        private System.Collections.Generic.List<ChildNode> elementChoicesField;
        
        private System.Collections.Generic.List<ValueElement3> valueElementsField;
        
        private System.Collections.Generic.List<TagElement> tagElementsField;
        
        /// <summary>
        /// Typed as object, so on write the serializer tags this element with an xsi:type that
        /// names the runtime type. Which class comes back on read therefore depends on that tag.
        /// </summary>
        private object payloadField;
        
        private System.Collections.Generic.List<System.Xml.XmlElement> anyElementsField;
        
        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributesField;
        
        /// <summary>
        /// Creates all five lists before any read. The order of creation has no effect, because
        /// none of them depends on another.
        /// </summary>
        public MixedContainer() {
            this.extraAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.anyElementsField = new System.Collections.Generic.List<System.Xml.XmlElement>();
            this.tagElementsField = new System.Collections.Generic.List<TagElement>();
            this.valueElementsField = new System.Collections.Generic.List<ValueElement3>();
            this.elementChoicesField = new System.Collections.Generic.List<ChildNode>();
        }
        
        /// <summary>
        /// A list member without mapping attributes serializes as a wrapper element holding one
        /// child per entry.
        /// </summary>
        public System.Collections.Generic.List<ChildNode> ElementChoices {
            get {
                return this.elementChoicesField;
            }
            set {
                this.elementChoicesField = value;
            }
        }
        
        public System.Collections.Generic.List<ValueElement3> ValueElements {
            get {
                return this.valueElementsField;
            }
            set {
                this.valueElementsField = value;
            }
        }
        
        public System.Collections.Generic.List<TagElement> TagElements {
            get {
                return this.tagElementsField;
            }
            set {
                this.tagElementsField = value;
            }
        }
        
        public object Payload {
            get {
                return this.payloadField;
            }
            set {
                this.payloadField = value;
            }
        }
        
        /// <summary>
        /// Catches child elements that match no declared property. Members are written in
        /// declaration order, so on output these come after the typed ones.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlElement> AnyElements {
            get {
                return this.anyElementsField;
            }
            set {
                this.anyElementsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributesField;
            }
            set {
                this.extraAttributesField = value;
            }
        }
    }
    
    /// <summary>
    /// A value with a comment, plus raw text and extra attributes, so any content beyond the two
    /// named strings is still kept.
    /// </summary>
    public class ValueElement3 {
        private string valueField;
        
        private string commentField;
        
        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributesField;
        
        private System.Collections.Generic.List<string> textValuesField;
        
        public ValueElement3() {
            this.textValuesField = new System.Collections.Generic.List<string>();
            this.extraAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
        }
        
        /// <summary>
        /// Despite its name, this maps to a child element, not to the text. The element's text goes
        /// to TextValues.
        /// </summary>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributesField;
            }
            set {
                this.extraAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public System.Collections.Generic.List<string> TextValues {
            get {
                return this.textValuesField;
            }
            set {
                this.textValuesField = value;
            }
        }
    }
    
    /// <summary>
    /// A description and comment with the same raw-text and extra-attribute capture as the other
    /// leaf types.
    /// </summary>
    public class TagElement {
        private string descriptionField;
        
        private string commentField;
        
        private System.Collections.Generic.List<System.Xml.XmlAttribute> extraAttributesField;
        
        private System.Collections.Generic.List<string> textValuesField;
        
        public TagElement() {
            this.textValuesField = new System.Collections.Generic.List<string>();
            this.extraAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributesField;
            }
            set {
                this.extraAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public System.Collections.Generic.List<string> TextValues {
            get {
                return this.textValuesField;
            }
            set {
                this.textValuesField = value;
            }
        }
    }
    
    /// <summary>
    /// Pairs a count with the element's text content. The constructor and DefaultValue both use 2,
    /// so the two must change together. Otherwise a document that omits Count would read back a
    /// different value than was written.
    /// </summary>
    public class CountedText {
        private int countField;
        
        private string textField;
        
        public CountedText() {
            // Sets the same value as the DefaultValue attribute below, so a missing Count
            // deserializes to 2.
            this.countField = 2;
        }
        
        /// <summary>
        /// The serializer leaves the member out when it equals this default. For example, Count = 2
        /// writes only the text, while Count = 3 writes a Count element before the text, and both
        /// read back unchanged.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(2)]
        public int Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
        
        /// <summary>
        /// XmlText on a single string takes all of the element's character content as one value.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
    
    /// <summary>
    /// Two typed lists plus a catch-all for other child elements. Unlike MixedContainer it has no
    /// XmlAnyAttribute member, so attributes on this element are not kept.
    /// </summary>
    public class ElementContainer2 {
        private System.Collections.Generic.List<Reference2> itemGroupsField;
        
        private System.Collections.Generic.List<Metadata> subGroupsField;
        
        private System.Collections.Generic.List<System.Xml.XmlElement> anyElementsField;
        
        /// <summary>
        /// Creates all three lists before any read, so a container with no children reads back with
        /// empty lists.
        /// </summary>
        public ElementContainer2() {
            this.anyElementsField = new System.Collections.Generic.List<System.Xml.XmlElement>();
            this.subGroupsField = new System.Collections.Generic.List<Metadata>();
            this.itemGroupsField = new System.Collections.Generic.List<Reference2>();
        }
        
        public System.Collections.Generic.List<Reference2> ItemGroups {
            get {
                return this.itemGroupsField;
            }
            set {
                this.itemGroupsField = value;
            }
        }
        
        public System.Collections.Generic.List<Metadata> SubGroups {
            get {
                return this.subGroupsField;
            }
            set {
                this.subGroupsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlElement> AnyElements {
            get {
                return this.anyElementsField;
            }
            set {
                this.anyElementsField = value;
            }
        }
    }
    
    /// <summary>
    /// Declares no typed members, so every child element is kept as a raw XmlElement in document
    /// order. Attributes and text on this element are not captured.
    /// </summary>
    public class AnyElementHolder {
        private System.Collections.Generic.List<System.Xml.XmlElement> anyElementsField;
        
        public AnyElementHolder() {
            this.anyElementsField = new System.Collections.Generic.List<System.Xml.XmlElement>();
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlElement> AnyElements {
            get {
                return this.anyElementsField;
            }
            set {
                this.anyElementsField = value;
            }
        }
    }
    
    /// <summary>
    /// The XmlInclude attributes name the derived types the serializer must know. A member typed as
    /// ItemBase is written with an xsi:type naming the concrete class, and on read that tag picks
    /// the class to build. A derived type left off this list fails when serialized through an
    /// ItemBase reference.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ComplexItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NodeVariant28))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NumericItem))]
    public abstract class ItemBase : BaseComponent {
        /// <summary>
        /// A byte array serializes as base64 text by default. It stays null unless set, because the
        /// constructor leaves it alone.
        /// </summary>
        private byte[] dataField;
        
        private int orderField;
        
        private bool isHiddenField;
        
        /// <summary>
        /// Created in the constructor, so a new item always has Metadata to write into. On read, it
        /// is replaced only when the matching element is present.
        /// </summary>
        private ItemMetadata metadataField;
        
        private System.Collections.Generic.List<string> tagsField;
        
        private System.Collections.Generic.List<Node> childrenField;
        
        /// <summary>
        /// Runs before each derived constructor, so derived types also start with empty Tags and
        /// Children and a fresh ItemMetadata. The explicit 0 for Order equals the default for int.
        /// </summary>
        public ItemBase() {
            this.childrenField = new System.Collections.Generic.List<Node>();
            this.tagsField = new System.Collections.Generic.List<string>();
            this.metadataField = new ItemMetadata();
            this.orderField = 0;
        }
        
        public byte[] Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public int Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this flag out of XML, so every deserialized item starts with IsHidden
        /// false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsHidden {
            get {
                return this.isHiddenField;
            }
            set {
                this.isHiddenField = value;
            }
        }
        
        public ItemMetadata Metadata {
            get {
                return this.metadataField;
            }
            set {
                this.metadataField = value;
            }
        }
        
        public System.Collections.Generic.List<string> Tags {
            get {
                return this.tagsField;
            }
            set {
                this.tagsField = value;
            }
        }
        
        /// <summary>
        /// Children lives on the base, while Subitems is declared separately in each derived class.
        /// The two are distinct lists, and nothing here copies between them.
        /// </summary>
        public System.Collections.Generic.List<Node> Children {
            get {
                return this.childrenField;
            }
            set {
                this.childrenField = value;
            }
        }
    }
    
    /// <summary>
    /// Adds Weight, IsDeprecated, Notes and Subitems. ComplexItem declares these again on its own
    /// instead of inheriting them, so code holding an ItemBase must cast to the concrete type to
    /// reach them.
    /// </summary>
    public class NumericItem : ItemBase {
        private double weightField;
        
        private bool isDeprecatedField;
        
        private MeasureElement rangeField;
        
        private BoxElement limitsField;
        
        private Layer constraintField;
        
        private ItemMode modeField;
        
        private bool isReadOnlyField;
        
        private System.Collections.Generic.List<string> notesField;
        
        private System.Collections.Generic.List<Node> subitemsField;
        
        /// <summary>
        /// Pre-creates Range, Limits and Constraint, so they are non-null on a fresh item. Weight
        /// starts at 0 and Mode at ItemMode.None.
        /// </summary>
        public NumericItem() {
            this.subitemsField = new System.Collections.Generic.List<Node>();
            this.notesField = new System.Collections.Generic.List<string>();
            this.constraintField = new Layer();
            this.limitsField = new BoxElement();
            this.rangeField = new MeasureElement();
            this.weightField = 0d;
            this.modeField = ItemMode.None;
        }
        
        public double Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        /// <summary>
        /// Not serialized, so a round trip resets it to false, as with the XmlIgnore flags on the
        /// base.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsDeprecated {
            get {
                return this.isDeprecatedField;
            }
            set {
                this.isDeprecatedField = value;
            }
        }
        
        public MeasureElement Range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }
        
        public BoxElement Limits {
            get {
                return this.limitsField;
            }
            set {
                this.limitsField = value;
            }
        }
        
        public Layer Constraint {
            get {
                return this.constraintField;
            }
            set {
                this.constraintField = value;
            }
        }
        
        public ItemMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        /// <summary>
        /// Also in memory only. A freshly read NumericItem has IsReadOnly false whatever the source
        /// document said.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsReadOnly {
            get {
                return this.isReadOnlyField;
            }
            set {
                this.isReadOnlyField = value;
            }
        }
        
        public System.Collections.Generic.List<string> Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        /// <summary>
        /// A list separate from the base Children and from ComplexItem.Subitems, even though it has
        /// the same element type.
        /// </summary>
        public System.Collections.Generic.List<Node> Subitems {
            get {
                return this.subitemsField;
            }
            set {
                this.subitemsField = value;
            }
        }
    }
    
    /// <summary>
    /// Carries four ScaleSettings bounds along with its own Weight, IsDeprecated, Notes and
    /// Subitems. It shares nothing with NumericItem except the ItemBase members.
    /// </summary>
    public class ComplexItem : ItemBase {
        private ScaleSettings lowerBoundField;
        
        private ScaleSettings upperBoundField;
        
        private ScaleSettings stepSizeField;
        
        private ScaleSettings initialValueField;
        
        private double weightField;
        
        private bool isDeprecatedField;
        
        private System.Collections.Generic.List<string> notesField;
        
        private System.Collections.Generic.List<Node> subitemsField;
        
        /// <summary>
        /// Gives each of the four bounds its own ScaleSettings instance, so changing LowerBound
        /// never changes UpperBound, StepSize or InitialValue.
        /// </summary>
        public ComplexItem() {
            this.subitemsField = new System.Collections.Generic.List<Node>();
            this.notesField = new System.Collections.Generic.List<string>();
            this.initialValueField = new ScaleSettings();
            this.stepSizeField = new ScaleSettings();
            this.upperBoundField = new ScaleSettings();
            this.lowerBoundField = new ScaleSettings();
            this.weightField = 0d;
        }
        
        public ScaleSettings LowerBound {
            get {
                return this.lowerBoundField;
            }
            set {
                this.lowerBoundField = value;
            }
        }
        
        public ScaleSettings UpperBound {
            get {
                return this.upperBoundField;
            }
            set {
                this.upperBoundField = value;
            }
        }
        
        public ScaleSettings StepSize {
            get {
                return this.stepSizeField;
            }
            set {
                this.stepSizeField = value;
            }
        }
        
        public ScaleSettings InitialValue {
            get {
                return this.initialValueField;
            }
            set {
                this.initialValueField = value;
            }
        }
        
        public double Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore again: the flag is never read from or written to the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsDeprecated {
            get {
                return this.isDeprecatedField;
            }
            set {
                this.isDeprecatedField = value;
            }
        }
        
        public System.Collections.Generic.List<string> Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        /// <summary>
        /// Filled from the Subitems element on read. It starts empty, never null, after
        /// construction.
        /// </summary>
        public System.Collections.Generic.List<Node> Subitems {
            get {
                return this.subitemsField;
            }
            set {
                this.subitemsField = value;
            }
        }
    }
}

#pragma warning restore 1591
