/*
 * Computes distance, elapsed time and average speed for an ordered list of GPS fixes under a
 * title. Callers fill Points and then call Calculate. Calculate walks consecutive pairs, converts
 * the summed metres to kilometres and miles, and divides by elapsed hours. Its results go into the
 * public fields and stay there until the next call.
 */
using System;
using System.Collections.Generic;
using System.Device.Location;

namespace AliasEditor
{
    class TrackStatistics
    {
        public string RadioId;
        public string Title;
        public double DistanceKm;
        public double DistanceMiles;
        public double AverageKmh;
        public double AverageMph;
        public double TotalHours;
        public TimeSpan MovingTime;
        public List<GpsPosition> Points;

        public TrackStatistics(string title)
        {
            Title = title;
            Points =
                new List<GpsPosition>();
            MovingTime = new TimeSpan();
        }

        /// <summary>
        /// Sums great-circle distance between consecutive points and the time between their
        /// timestamps. Every output is reset first, so with fewer than two points all stay zero and a
        /// second call gives the same totals.
        /// </summary>
        public void Calculate()
        {
            // Two GeoCoordinate instances are reused for every pair; only their coordinates are
            // overwritten.
            GeoCoordinate from = new GeoCoordinate();
            GeoCoordinate to = new GeoCoordinate();

            DistanceKm = 0;
            DistanceMiles = 0;
            AverageKmh = 0;
            AverageMph = 0;
            TotalHours = 0;
            MovingTime = new TimeSpan();

            if (Points.Count > 1)
            {
                for (int i = 0; i < Points.Count - 1; i++)
                {
                    from.Latitude = Points[i].Latitude;
                    from.Longitude = Points[i].Longitude;
                    var start = Points[i].When;

                    to.Latitude = Points[i + 1].Latitude;
                    to.Longitude = Points[i + 1].Longitude;
                    var end = Points[i + 1].When;

                    // GetDistanceTo returns metres; the sum is converted to kilometres after the
                    // loop.
                    DistanceKm =
                        DistanceKm + from.GetDistanceTo(to);
                    // A pair adds time only when both of its timestamps exist, but its distance is
                    // still counted, so a pair without times adds distance and no time.
                    if (start.HasValue)
                    {
                        if (end.HasValue)
                        {
                            TimeSpan span = end.Value.Subtract(start.Value);
                            MovingTime =
                                MovingTime + span;
                        }
                    }
                }

                DistanceKm =
                    (Math.Round(DistanceKm / 1000, 3));
                // Miles come from the already rounded kilometres; for example, 5.0004 km becomes
                // 5.0 before conversion.
                DistanceMiles = (Math.Round(DistanceKm * AppConstants.KilometersToMiles, 3));
                // Guards the division: with no elapsed time both averages stay zero.
                if (MovingTime.TotalHours != 0)
                {
                    TotalHours = (Math.Round(MovingTime.TotalHours, 3));

                    // The averages divide the rounded distance by the unrounded hours; for
                    // example, 12.5 km over 1.5 h gives 8.333 km/h.
                    AverageKmh =
                        DistanceKm / MovingTime.TotalHours;
                    AverageKmh = (Math.Round(AverageKmh, 3));

                    AverageMph =
                        Math.Round(DistanceMiles / MovingTime.TotalHours, 3);
                }
            }
        }
    }
}
