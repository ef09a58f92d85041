/*
 * Defines a tree of plain data classes for System.Xml.Serialization. DocumentElement holds a
 * SectionElement, several single-value elements and lists, and SectionElement in turn holds
 * SubsectionElement entries, headings, metadata and its own footer. Each class only exposes
 * read-write properties over private fields, so all behaviour comes from the serializer reading
 * the public members and their attributes. Unmarked properties map to child elements named after
 * the property, XmlText lists take the element's character content, XmlAnyElement lists take
 * unmatched child elements, and XmlAnyAttribute lists take attributes. Each constructor pre-fills
 * lists and nested objects so a new instance can be filled in without null checks.
 */
namespace AliasEditor {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// When serialized as the root, the element takes the class name unless the caller gives the
    /// serializer a root override; where a type is nested, the tag comes from the property name
    /// instead.
    /// </summary>
    public class DocumentElement {
        
        /// <summary>
        /// Written as an Items wrapper element with one ChildNode child per entry, because the list
        /// carries no XmlElement marker that would flatten it.
        /// </summary>
        private List<ChildNode> items;
        
        private SummaryElement summary;
        
        private CodeBlockElement detail;
        
        private CommentElement comment;
        
        private ReferenceElement reference;
        
        private SectionElement source;
        
        private ProfileBlock footer;
        
        private List<System.Xml.XmlElement> elements;
        
        /// <summary>
        /// Name and Version are the only members the constructor leaves null, and a null string is
        /// left out of the output rather than written as an empty element.
        /// </summary>
        private string name;
        
        private string version;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        /// <summary>
        /// Creates every list and nested object up front so getters return non-null values on a
        /// fresh instance. The assignments do not depend on each other, so their order carries no
        /// meaning. XmlSerializer needs this public parameterless constructor to build instances
        /// while reading.
        /// </summary>
        public DocumentElement() {
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
            this.elements = new List<XmlElement>();
            this.footer = new ProfileBlock();
            this.source = new SectionElement();
            this.reference = new ReferenceElement();
            this.comment = new CommentElement();
            this.detail = new CodeBlockElement();
            this.summary = new SummaryElement();
            this.items = new List<ChildNode>();
        }

        /// <summary>
        /// The setter accepts any list, null included, so code that reads Items after a caller
        /// assigns it cannot rely on the constructor's empty list still being there; the same holds
        /// for every setter in these classes.
        /// </summary>
        public List<ChildNode> Items {
            get {
                return this.items;
            }
            set {
                this.items = value;
            }
        }
        
        /// <summary>
        /// Serialized under the tag Summary, not SummaryElement, because the property name sets the
        /// tag; renaming this property changes the XML it reads and writes.
        /// </summary>
        public SummaryElement Summary {
            get {
                return this.summary;
            }
            set {
                this.summary = value;
            }
        }
        
        /// <summary>
        /// Because the constructor pre-creates this object, output contains a Detail element even
        /// when nothing was set on it.
        /// </summary>
        public CodeBlockElement Detail {
            get {
                return this.detail;
            }
            set {
                this.detail = value;
            }
        }
        
        public CommentElement Comment {
            get {
                return this.comment;
            }
            set {
                this.comment = value;
            }
        }
        
        public ReferenceElement Reference {
            get {
                return this.reference;
            }
            set {
                this.reference = value;
            }
        }
        
        /// <summary>
        /// The tag is Source although the type is SectionElement. Unmatched content inside the
        /// section is kept in the section's own Elements list, not in this object's.
        /// </summary>
        public SectionElement Source {
            get {
                return this.source;
            }
            set {
                this.source = value;
            }
        }
        
        /// <summary>
        /// A separate ProfileBlock instance from the one inside Source; setting one does not affect
        /// the other.
        /// </summary>
        public ProfileBlock Footer {
            get {
                return this.footer;
            }
            set {
                this.footer = value;
            }
        }
        
        /// <summary>
        /// Receives any child element that matches no other member while reading and writes those
        /// elements back, so unknown content survives a read followed by a write.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public List<System.Xml.XmlElement> Elements {
            get {
                return this.elements;
            }
            set {
                this.elements = value;
            }
        }
        
        /// <summary>
        /// Maps to a child element, not an attribute, since it carries no XmlAttribute marker.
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
        /// Stored as free text; nothing here checks its format.
        /// </summary>
        public string Version {
            get {
                return this.version;
            }
            set {
                this.version = value;
            }
        }
        
        /// <summary>
        /// No member of this class is mapped to an XML attribute, so attributes read from the
        /// element are collected here and written back on output.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
    
    /// <summary>
    /// Text-bearing leaf with Name and Value child elements; it is the item type of
    /// ReportElement.Notes.
    /// </summary>
    public class CaptionElement {
        
        private List<string> text;
        
        private string name;
        
        private string value;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        /// <summary>
        /// Only the two lists are created; Name and Value stay null and are skipped on output until
        /// set.
        /// </summary>
        public CaptionElement() {
            this.text = new List<string>();
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
        }

        /// <summary>
        /// Each text node read from the element becomes one entry. On writing, entries are emitted
        /// back to back with no separator, so ["ab", "cd"] is written as abcd and reads back as the
        /// single entry "abcd".
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public List<string> Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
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
                // The this. prefix separates the field from the setter's implicit value parameter;
                // without it the line would assign the parameter to itself and the field would
                // stay null.
                this.value = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
    
    /// <summary>
    /// Same shape as CaptionElement without Name; ReportElement uses it for Header.
    /// </summary>
    public class TextElement {
        
        private List<string> text;
        
        private string value;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        public TextElement() {
            this.text = new List<string>();
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public List<string> Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
    
    /// <summary>
    /// Same member layout as TextElement, kept as its own type to fill DocumentElement.Summary.
    /// </summary>
    public class SummaryElement {
        
        private List<string> text;
        
        private string value;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        public SummaryElement() {
            this.text = new List<string>();
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public List<string> Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
    
    /// <summary>
    /// Adds a Code string beside Value. Both are child elements, so Text collects only the
    /// character content around them.
    /// </summary>
    public class CodeBlockElement {
        
        private List<string> text;
        
        /// <summary>
        /// Serialized as a Code child element; left null by the constructor, so it is omitted until
        /// assigned.
        /// </summary>
        private string code;
        
        private string value;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        public CodeBlockElement() {
            this.text = new List<string>();
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public List<string> Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
            }
        }
        
        public string Code {
            get {
                return this.code;
            }
            set {
                this.code = value;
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
    
    /// <summary>
    /// Like the other text leaves, but its second string is Title rather than Name.
    /// </summary>
    public class CommentElement {
        
        private List<string> text;
        
        private string title;
        
        private string value;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        /// <summary>
        /// Title and Value stay null here and appear in output only once assigned.
        /// </summary>
        public CommentElement() {
            this.text = new List<string>();
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public List<string> Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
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
        
        public string Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
    
    /// <summary>
    /// Unlike its siblings it has no Value member, only Kind next to the text and attributes.
    /// </summary>
    public class ReferenceElement {
        
        private List<string> text;
        
        private string kind;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        /// <summary>
        /// Kind stays null here, so a fresh instance writes no Kind element.
        /// </summary>
        public ReferenceElement() {
            this.text = new List<string>();
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public List<string> Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
            }
        }
        
        public string Kind {
            get {
                return this.kind;
            }
            set {
                this.kind = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
    
    /// <summary>
    /// Container used for DocumentElement.Source. It repeats the pattern of items, footer,
    /// unmatched elements and extra attributes, but holds lists of SubsectionElement and
    /// SectionBlock and a GroupBlock instead of the single-value elements.
    /// </summary>
    public class SectionElement {
        
        private List<ChildNode> items;
        
        private List<SubsectionElement> sections;
        
        private List<SectionBlock> headings;
        
        private GroupBlock metadata;
        
        private ProfileBlock footer;
        
        private List<System.Xml.XmlElement> elements;
        
        private string name;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        /// <summary>
        /// Creates everything except Name, mirroring DocumentElement's constructor, so a serialized
        /// fresh section already contains an empty Footer and Metadata.
        /// </summary>
        public SectionElement() {
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
            this.elements = new List<XmlElement>();
            this.footer = new ProfileBlock();
            this.metadata = new GroupBlock();
            this.headings = new List<SectionBlock>();
            this.sections = new List<SubsectionElement>();
            this.items = new List<ChildNode>();
        }

        public List<ChildNode> Items {
            get {
                return this.items;
            }
            set {
                this.items = value;
            }
        }
        
        /// <summary>
        /// Written as a Sections wrapper whose children take the item type's name,
        /// SubsectionElement, not the property name.
        /// </summary>
        public List<SubsectionElement> Sections {
            get {
                return this.sections;
            }
            set {
                this.sections = value;
            }
        }
        
        /// <summary>
        /// Same wrapper rule: a Headings element holding one SectionBlock child per entry.
        /// </summary>
        public List<SectionBlock> Headings {
            get {
                return this.headings;
            }
            set {
                this.headings = value;
            }
        }
        
        /// <summary>
        /// Pre-created by the constructor, so it is written even when empty; assigning null removes
        /// it from the output.
        /// </summary>
        public GroupBlock Metadata {
            get {
                return this.metadata;
            }
            set {
                this.metadata = value;
            }
        }
        
        public ProfileBlock Footer {
            get {
                return this.footer;
            }
            set {
                this.footer = value;
            }
        }
        
        /// <summary>
        /// Catches unmatched children of the section itself; unknown elements that sit in
        /// DocumentElement outside the section go to DocumentElement.Elements instead.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public List<System.Xml.XmlElement> Elements {
            get {
                return this.elements;
            }
            set {
                this.elements = value;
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
    
    /// <summary>
    /// Leaf entry of SectionElement.Sections, carrying text plus Name and Value child elements.
    /// </summary>
    public class SubsectionElement {
        
        private List<string> text;
        
        private string name;
        
        private string value;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        /// <summary>
        /// Name and Value stay null until a caller or the serializer fills them.
        /// </summary>
        public SubsectionElement() {
            this.text = new List<string>();
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public List<string> Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
    
    /// <summary>
    /// Pairs a TextElement header with CaptionElement notes and ChildNode items. It has no
    /// XmlAnyElement list, so unknown child elements met while reading are not kept on this object,
    /// though ExtraAttributes still keeps attributes.
    /// </summary>
    public class ReportElement {
        
        private List<ChildNode> items;
        
        private List<CaptionElement> notes;
        
        private TextElement header;
        
        private string name;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        /// <summary>
        /// Name stays null; the header and both lists exist from construction.
        /// </summary>
        public ReportElement() {
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
            this.header = new TextElement();
            this.notes = new List<CaptionElement>();
            this.items = new List<ChildNode>();
        }

        public List<ChildNode> Items {
            get {
                return this.items;
            }
            set {
                this.items = value;
            }
        }
        
        /// <summary>
        /// Written as a Notes wrapper with one CaptionElement child per entry.
        /// </summary>
        public List<CaptionElement> Notes {
            get {
                return this.notes;
            }
            set {
                this.notes = value;
            }
        }
        
        /// <summary>
        /// Pre-created, so a Header element is written even when its text list is empty.
        /// </summary>
        public TextElement Header {
            get {
                return this.header;
            }
            set {
                this.header = value;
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
    
    /// <summary>
    /// Leaf with the most string members: Name, Kind and Value as child elements next to its text.
    /// </summary>
    public class NoteElement {
        
        private List<string> text;
        
        private string name;
        
        private string kind;
        
        private string value;
        
        private List<System.Xml.XmlAttribute> extraAttributes;
        
        /// <summary>
        /// All three strings stay null here, and each is omitted from output until assigned.
        /// </summary>
        public NoteElement() {
            this.text = new List<string>();
            this.extraAttributes = new List<System.Xml.XmlAttribute>(
                );
        }

        /// <summary>
        /// Entries follow the same rule as CaptionElement.Text: adjacent entries merge into one
        /// after a write and a read.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public List<string> Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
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
        
        public string Kind {
            get {
                return this.kind;
            }
            set {
                this.kind = value;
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
        /// Since Name, Kind and Value are elements, any attribute on a NoteElement lands in this
        /// list.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public List<System.Xml.XmlAttribute> ExtraAttributes {
            get {
                return this.extraAttributes;
            }
            set {
                this.extraAttributes = value;
            }
        }
    }
}
