// Stand-in for SharpKml.Core, written from this program's callers.
namespace SharpKml.Base
{
    /// <summary>A position. Built latitude first; written to KML as lon,lat[,alt].</summary>
    public sealed class Vector
    {
        public Vector(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public Vector(double latitude, double longitude, double altitude)
            : this(latitude, longitude)
        {
            Altitude = altitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        /// <summary>Null when the position was built without an altitude.</summary>
        public double? Altitude { get; set; }
    }
}
