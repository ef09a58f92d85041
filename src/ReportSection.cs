using System.Collections.Generic;

namespace AliasEditor
{
    /// <summary>
    /// One group of located entries that KmlExporter3.WriteDocument turns into a folder: its
    /// mode and type name the folder, each entry becomes a placemark.
    /// </summary>
    internal class ReportSection
    {
        public string Type;
        public string Mode;
        public List<ReportEntry> Entries = new List<ReportEntry>();
    }

    /// <summary>
    /// A located entry: its position (Detail), the label (a time when it parses as one), the
    /// description lines, and the value that may flag it for the highlight style.
    /// </summary>
    internal class ReportEntry
    {
        public GpsPosition Detail = new GpsPosition();
        public string Label = string.Empty;
        public List<string> Fields = new List<string>();
        public string Value = string.Empty;
    }
}
