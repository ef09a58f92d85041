// Stand-in for the obfuscator's hidden string table. Its data is not in this repository,
// so each id stands for itself: the same id always gives the same text, different ids differ.
namespace AliasEditor
{
    internal static class StringTable
    {
        public static string ReadString(int id)
        {
            return "str" + id;
        }
    }
}
