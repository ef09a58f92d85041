/*
 * Declares an attribute whose constructor takes one string and keeps nothing.
 */
namespace AliasEditor
{
    internal class AssemblyInfoAttribute : global::System.Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
