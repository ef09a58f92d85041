/*
 * Models an XML element that carries a ComplexType body, an untyped Any value, several string
 * members (Id, Kind, Label, Uri, Version, Name, Title) and two catch-all collections. Elements
 * gathers child elements and Attributes gathers attributes that XmlSerializer cannot bind to
 * another member. With these, content this class has no member for can still be read and written
 * back. The constructor creates Body and both lists but leaves Any and every string null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace AliasEditor
{
    public partial class ComplexElement
    {
        private ComplexType bodyField;
        private object anyField;
        private List<XmlElement> elementsField;
        private string idField;
        private string kindField;
        private string labelField;
        private string uriField;
        private string versionField;
        private string nameField;
        private string titleField;
        private List<XmlAttribute> attributesField;

        /// <summary>
        /// Body gets a fresh ComplexType, and that ComplexType creates its own children in turn. A
        /// new ComplexElement therefore already holds a full tree of empty objects. Setters can
        /// later replace any of them, including with null.
        /// </summary>
        public ComplexElement()
        {
            this.attributesField = new System.Collections.Generic.List<XmlAttribute>();
            this.elementsField = new System.Collections.Generic.List<XmlElement>();
            this.bodyField = new ComplexType();
        }

        public ComplexType Body
        {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
        
        /// <summary>
        /// Typed as object, so what it holds and how it is written depend on whatever value is
        /// assigned. It starts null.
        /// </summary>
        public object Any
        {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <summary>
        /// Child elements that match no typed member are collected here on reading and written back
        /// on writing.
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
        
        public string Id
        {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Kind
        {
            get {
                return this.kindField;
            }
            set {
                this.kindField = value;
            }
        }
        
        public string Label
        {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public string Uri
        {
            get {
                return this.uriField;
            }
            set {
                this.uriField = value;
            }
        }
        
        public string Version
        {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string Name
        {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Title
        {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <summary>
        /// Captures attributes with no matching member, so they are kept when the element is
        /// written out again.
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
