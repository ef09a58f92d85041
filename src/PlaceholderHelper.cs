/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
namespace AliasEditor
{
    class PlaceholderHelper
    {
        public PlaceholderHelper()
        {
        }
    }
}
