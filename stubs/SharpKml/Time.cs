// Stand-in for SharpKml.Core, written from this program's callers.
using System;
using System.Xml;
using SharpKml.Base;

namespace SharpKml.Dom
{
    /// <summary>A feature's time: a Timestamp or a TimeSpan.</summary>
    public abstract class TimePrimitive : KmlObject
    {
    }

    /// <summary>TimeStamp: one moment.</summary>
    public sealed class Timestamp : TimePrimitive
    {
        public DateTime? When { get; set; }

        internal override string ElementName
        {
            get { return "TimeStamp"; }
        }

        internal override void WriteContent(XmlWriter writer)
        {
            Kml22.WriteValue(writer, "when", When);
        }
    }

    /// <summary>TimeSpan: a period; either end may be left open.</summary>
    public sealed class TimeSpan : TimePrimitive
    {
        public DateTime? Begin { get; set; }

        public DateTime? End { get; set; }

        internal override string ElementName
        {
            get { return "TimeSpan"; }
        }

        internal override void WriteContent(XmlWriter writer)
        {
            Kml22.WriteValue(writer, "begin", Begin);
            Kml22.WriteValue(writer, "end", End);
        }
    }
}
