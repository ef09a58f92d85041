// Stand-in for SharpKml.Core, written from this program's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SharpKml.Base;

namespace SharpKml.Dom
{
    /// <summary>A placemark's shape: a Point or a LineString.</summary>
    public abstract class Geometry : KmlObject
    {
    }

    public sealed class Point : Geometry
    {
        public Vector Coordinate { get; set; }

        internal override string ElementName
        {
            get { return "Point"; }
        }

        internal override void WriteContent(XmlWriter writer)
        {
            if (Coordinate != null)
            {
                Kml22.WriteValue(writer, "coordinates", Kml22.Format(Coordinate));
            }
        }
    }

    public sealed class LineString : Geometry
    {
        public bool? Tessellate { get; set; }

        public CoordinateCollection Coordinates { get; set; }

        internal override string ElementName
        {
            get { return "LineString"; }
        }

        internal override void WriteContent(XmlWriter writer)
        {
            Kml22.WriteValue(writer, "tessellate", Tessellate);
            if (Coordinates != null)
            {
                Kml22.WriteValue(writer, "coordinates", Coordinates.ToString());
            }
        }
    }

    /// <summary>The positions of a line, in order.</summary>
    public sealed class CoordinateCollection : IEnumerable<Vector>
    {
        private readonly List<Vector> vectors = new List<Vector>();

        public int Count
        {
            get { return vectors.Count; }
        }

        public void Add(Vector vector)
        {
            if (vector == null)
            {
                throw new ArgumentNullException(nameof(vector));
            }
            vectors.Add(vector);
        }

        public IEnumerator<Vector> GetEnumerator()
        {
            return vectors.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The positions as lon,lat[,alt] tuples, one a line.</summary>
        public override string ToString()
        {
            return string.Join("\n", vectors.Select(Kml22.Format));
        }
    }
}
