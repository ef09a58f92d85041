/*
 * Groups six descriptive strings (Name, Description, Version, Owner, Category and Identifier) into
 * one plain object. It has no constructor and no XML attributes of its own, so every member starts
 * null. If it is passed to XmlSerializer, it follows that serializer's default mapping of public
 * properties.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace AliasEditor
{
    public partial class Metadata2
    {
        /// <summary>
        /// None of these fields is checked or normalised. Null and an empty string stay distinct,
        /// so callers must handle both.
        /// </summary>
        private string nameField;
        private string descriptionField;
        private string versionField;
        private string ownerField;
        private string categoryField;
        private string identifierField;

        public string Name
        {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Description
        {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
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
        
        public string Owner
        {
            get {
                return this.ownerField;
            }
            set {
                this.ownerField = value;
            }
        }
        
        public string Category
        {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        /// <summary>
        /// Identifier is stored as free text, and nothing here enforces a format or uniqueness.
        /// </summary>
        public string Identifier
        {
            get {
                return this.identifierField;
            }
            set {
                this.identifierField = value;
            }
        }
    }
}
