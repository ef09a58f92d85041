// Stand-in for SharpKml.Core, written from this program's callers.
namespace SharpKml.Base
{
    /// <summary>A KML colour, held as the aabbggrr value KML itself uses.</summary>
    public struct Color32
    {
        private readonly int abgr;

        public Color32(int abgr)
        {
            this.abgr = abgr;
        }

        /// <summary>The value as eight lower-case hex digits, e.g. e000ffff.</summary>
        public override string ToString()
        {
            return ((uint)abgr).ToString("x8");
        }
    }
}
