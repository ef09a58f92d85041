// Stand-in for System.Device.dll's GeoCoordinate, which Mono lacks. Only the members this program uses.

namespace System.Device.Location
{
    /// <summary>A latitude and longitude in degrees; unknown (NaN) until set.</summary>
    public class GeoCoordinate
    {
        /// <summary>Mean earth radius of the WGS84 ellipsoid, in metres.</summary>
        private const double EarthRadius = 6371008.8;

        private double latitude = double.NaN;
        private double longitude = double.NaN;

        public double Latitude
        {
            get { return latitude; }
            set
            {
                if (value > 90.0 || value < -90.0)
                {
                    throw new ArgumentOutOfRangeException(nameof(Latitude), "Latitude must be between -90 and 90.");
                }
                latitude = value;
            }
        }

        public double Longitude
        {
            get { return longitude; }
            set
            {
                if (value > 180.0 || value < -180.0)
                {
                    throw new ArgumentOutOfRangeException(nameof(Longitude), "Longitude must be between -180 and 180.");
                }
                longitude = value;
            }
        }

        /// <summary>Great-circle (haversine) distance to other, in metres.</summary>
        public double GetDistanceTo(GeoCoordinate other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }
            if (double.IsNaN(latitude) || double.IsNaN(longitude) || double.IsNaN(other.latitude) || double.IsNaN(other.longitude))
            {
                throw new ArgumentException("Both coordinates must be known.");
            }

            var lat1 = ToRadians(latitude);
            var lat2 = ToRadians(other.latitude);
            var sinHalfLat = Math.Sin((lat2 - lat1) / 2);
            var sinHalfLon = Math.Sin(ToRadians(other.longitude - longitude) / 2);
            var h = sinHalfLat * sinHalfLat + Math.Cos(lat1) * Math.Cos(lat2) * sinHalfLon * sinHalfLon;
            // This uses 6371008.8 m where System.Device's GetDistanceTo uses 6376500 m, so
            // distances here come out about 0.09% shorter.
            return 2 * EarthRadius * Math.Asin(Math.Min(1.0, Math.Sqrt(h)));
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
