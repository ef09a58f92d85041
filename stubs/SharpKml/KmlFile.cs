// Stand-in for SharpKml.Core, written from this program's callers.
// The program imports SharpKml.Engine but uses nothing from it; this one type lets the import resolve.
namespace SharpKml.Engine
{
    public sealed class KmlFile
    {
        private KmlFile()
        {
        }
    }
}
