/*
 * Holds only a Role and a Name string. It has no text content, no attribute capture and no
 * constructor, so both members start null.
 */
using System.Xml.Serialization;

namespace AliasEditor
{
    public partial class Reference
    {
        private string roleField;
        private string nameField;

        public string Role
        {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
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
    }
}
