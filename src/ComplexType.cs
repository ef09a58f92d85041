/*
 * Describes the body that ComplexElement.Body holds. It has an ordered list of TextElement3
 * paragraphs and single text parts: Summary, Description, Note, Title, Label, Code and Value. It
 * also has a Reference target, a list of LinkItem links, a Role string, and catch-all Elements and
 * Attributes for XML that no typed member matches. Every single text part shares one shape (Role,
 * Name, captured attributes and a list of text), so the same handling applies to each.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace AliasEditor
{
    public partial class ComplexType
    {
        private List<TextElement3> paragraphsField;
        private AttributedText summaryField;
        private DescriptionText descriptionField;
        private NoteText noteField;
        private Reference targetField;
        private TitleText titleField;
        private LabelText labelField;
        private CodeText codeField;
        private ValueText valueField;
        private List<LinkItem> linksField;
        private List<XmlElement> elementsField;
        private string roleField;
        private List<XmlAttribute> attributesField;

        /// <summary>
        /// Every member except Role starts non-null: lists start empty and each single part starts
        /// as a new object. A fresh instance can therefore be walked down to, for example,
        /// Summary.Text without null checks. Setters accept any value, including null, so an
        /// instance received from elsewhere gives no such guarantee.
        /// </summary>
        public ComplexType()
        {
            this.attributesField = new System.Collections.Generic.List<XmlAttribute>();
            this.elementsField = new System.Collections.Generic.List<XmlElement>();
            this.linksField = new System.Collections.Generic.List<LinkItem>();
            this.valueField = new ValueText();
            this.codeField = new CodeText();
            this.labelField = new LabelText();
            this.titleField = new TitleText();
            this.targetField = new Reference();
            this.noteField = new NoteText();
            this.descriptionField = new DescriptionText();
            this.summaryField = new AttributedText();
            this.paragraphsField = new System.Collections.Generic.List<TextElement3>();
        }

        /// <summary>
        /// Paragraphs keeps its entries in list order, and each entry is a TextElement3 with its
        /// own Value as well as text.
        /// </summary>
        public List<TextElement3> Paragraphs
        {
            get {
                return this.paragraphsField;
            }
            set {
                this.paragraphsField = value;
            }
        }
        
        /// <summary>
        /// Summary uses AttributedText, while each other single part has a class of its own with
        /// the same members.
        /// </summary>
        public AttributedText Summary
        {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
            }
        }
        
        public DescriptionText Description
        {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public NoteText Note
        {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <summary>
        /// Reference carries only Role and Name. Unlike the other single parts, it has no text list
        /// and does not capture unknown attributes.
        /// </summary>
        public Reference Target
        {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
        
        public TitleText Title
        {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public LabelText Label
        {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public CodeText Code
        {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public ValueText Value
        {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public List<LinkItem> Links
        {
            get {
                return this.linksField;
            }
            set {
                this.linksField = value;
            }
        }
        
        /// <summary>
        /// Unknown child elements are kept apart from the typed members above, so editing
        /// Paragraphs or Links leaves them untouched.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Collections.Generic.List<XmlElement> Elements
        {
            get {
                return this.elementsField;
            }
            set {
                this.elementsField = value;
            }
        }
        
        /// <summary>
        /// Role is the only member the constructor leaves null.
        /// </summary>
        public string Role
        {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
        
        /// <summary>
        /// Attributes with no matching member are collected here and written back unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<XmlAttribute> Attributes
        {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
            }
        }
    }
}
