/*
 * Finds the point at a given fraction of the total length of the polyline series in a GeomValue.
 * It can be limited to one series and can shift the point sideways. Totals come from each series'
 * Scale, while the walk inside a series measures its segments directly. Fractions below 0 or above
 * 1 extend along the start or end direction instead of being clamped.
 */
using System;

internal static class PolylineMath
{

    public static Point2D2 GetPointAtDistance(GeomValue geom, double fraction)
    {
        return GetPointAtDistanceWithOffset(geom, fraction, 0, 0.0);
    }

    /// <summary>
    /// A seriesIndex of 0 uses every series; a positive value selects the series at seriesIndex -
    /// 1, clamped into range. An empty abfk gives (0, 0).
    /// </summary>
    public static Point2D2 GetPointAtDistanceWithOffset(GeomValue geom, double fraction, int seriesIndex, double offset)
    {
        if (geom.abfk.Count == 0)
        {
            return new Point2D2(0.0, 0.0);
        }
        Point2D2 result;
        var first = 0;
        var last = geom.abfk.Count - 1;
        if (seriesIndex > 0)
        {
            first = Clamp(seriesIndex - 1, 0, last);
            last = first;
        }
        double totalLength = 0.0;
        for (var j = first; j <= last; j++)
        {
            totalLength += geom.abfk[j].Scale;
        }
        var firstSeries = FindFirstSeries(geom, first, last);
        // With no length to walk, the first point of the first positive-Scale series (or of the
        // first series in range) is returned, and offset is ignored.
        if (totalLength <= 0.0)
        {
            return firstSeries.Items[0];
        }
        var direction = GetEndDirection(firstSeries);
        var distance = fraction * totalLength;
        result = firstSeries.Items[0];
        // A negative distance steps backward from the first point along the first series' end
        // direction. For example, fraction -0.1 of a total length of 50 moves 5 units back.
        if (distance <= 0.0)
        {
            result = result.Add(direction.Scale(distance));
        }
        else
        {
            var covered = 0.0;
            var found = false;
            for (var k = first; k <= last; k++)
            {
                var series = geom.abfk[k];
                if (series.Scale <= 0.0)
                {
                    continue;
                }
                // Series with a Scale of 0 or less are skipped, and the first series whose running
                // total reaches the distance is sampled at the remainder. For example, Scales of 4
                // and 6 with distance 7 sample the second series at 3.
                if (distance <= covered + series.Scale)
                {
                    var sample = SamplePolyline(series, distance - covered);
                    result = sample.Point;
                    direction = sample.Tangent;
                    found = true;
                    break;
                }
                covered += series.Scale;
            }
            // This is reached only when the distance exceeds the total length. The point is
            // extended from the last point of the last positive series, along its end direction,
            // by the excess.
            if (!found)
            {
                var lastSeries = FindLastSeries(geom, first, last);
                direction = GetEndDirection(lastSeries);
                var endPoint = lastSeries.Items[lastSeries.Items.Count - 1];
                result = endPoint.Add(direction.Scale(distance - totalLength));
            }
        }
        // The point is shifted along (-y, x), which is the direction rotated by +90 degrees,
        // scaled by offset.
        if (offset != 0.0)
        {
            result = result.Add(new Point2D2(0.0 - direction.Y, direction.X).Scale(offset));
        }
        return result;
    }

    private static int Clamp(int value, int min, int max)
    {
        if (value < min)
        {
            return min;
        }
        if (value > max)
        {
            return max;
        }
        return value;
    }

    private static DataSeriesHolder FindFirstSeries(GeomValue geom, int first, int last)
    {
        for (var j = first; j <= last; j++)
        {
            if (geom.abfk[j].Scale > 0.0)
            {
                return geom.abfk[j];
            }
        }
        return geom.abfk[first];
    }

    private static DataSeriesHolder FindLastSeries(GeomValue geom, int first, int last)
    {
        for (var index = last; index >= first; index--)
        {
            if (geom.abfk[index].Scale > 0.0)
            {
                return geom.abfk[index];
            }
        }
        return geom.abfk[last];
    }

    /// <summary>
    /// Skips zero-length segments and interpolates linearly inside the segment that holds the
    /// distance; the tangent is that segment's unit vector. If the measured segments run out first,
    /// as when Scale exceeds their sum, the last point and the end direction are returned.
    /// </summary>
    private static PathSample SamplePolyline(DataSeriesHolder series, double distance)
    {
        double covered = 0.0;
        for (var i = 1; i < series.Items.Count; i++)
        {
            var start = series.Items[i - 1];
            var end = series.Items[i];
            var length = Math.Sqrt((end.X - start.X) * (end.X - start.X) + (end.Y - start.Y) * (end.Y - start.Y));
            if (length <= 0.0)
            {
                continue;
            }
            if (distance <= covered + length)
            {
                var ratio = (distance - covered) / length;
                var sample = new PathSample();
                sample.Point = new Point2D2(start.X + (end.X - start.X) * ratio, start.Y + (end.Y - start.Y) * ratio);
                sample.Tangent = new Point2D2((end.X - start.X) / length, (end.Y - start.Y) / length);
                return sample;
            }
            covered += length;
        }
        var lastSample = new PathSample();
        lastSample.Point = series.Items[series.Items.Count - 1];
        lastSample.Tangent = GetEndDirection(series);
        return lastSample;
    }

    /// <summary>
    /// Searches backward for the last segment longer than 1E-12 and returns its unit vector. If
    /// there is no such segment, it falls back to (1, 0).
    /// </summary>
    private static Point2D2 GetEndDirection(DataSeriesHolder series)
    {
        for (var index = series.Items.Count - 1; index > 0; index--)
        {
            var delta = series.Items[index].Subtract(series.Items[index - 1]);
            var length = Math.Sqrt(delta.X * delta.X + delta.Y * delta.Y);
            if (length > 1E-12)
            {
                return new Point2D2(delta.X / length, delta.Y / length);
            }
        }
        return new Point2D2(1.0, 0.0);
    }

    public sealed class PathSample
    {
        public Point2D2 Point;
        public Point2D2 Tangent;
    }
}
