/*
 * Static 2-D and N-dimensional geometry helpers on raw doubles: direction angle, squared distance
 * from a point to a line or segment, intersections, circumcircle and squared triangle area. Values
 * beyond the return value go into a caller-supplied array, such as x, y and a parameter, or N
 * coordinates plus the parameter. Intersection outcomes come back as one of two shared marker
 * objects or null, which callers compare by reference.
 */
using System;

sealed class GeometryMath2
{
    private GeometryMath2()
    {
    }

    /// <summary>
    /// Returned when the cross product of the two directions is exactly zero, meaning parallel,
    /// collinear or zero-length input. Being private, outside callers can only tell it apart as
    /// neither IntersectMarker nor null.
    /// </summary>
    private static object ParallelMarker = new object();
    internal static readonly object IntersectMarker = new object();

    /// <summary>
    /// Returns the direction from (x1,y1) to (x2,y2) in [0, 2π), counterclockwise from the positive
    /// x-axis. Atan supplies the first-quadrant magnitude, and the branches below move it into the
    /// right quadrant. Example: from (0,0) to (-1,-1), Atan(1) = π/4, and since both coordinates
    /// fall the result is π + π/4 = 5π/4.
    /// </summary>
    public static double ComputeAngle(double x1, double y1, double x2, double y2)
    {
        double dx = x2 - x1;
        double dy = y2 - y1;
        double angle = 0D;
        // A vertical vector starts from π/2 instead of dividing by zero, and the quadrant step
        // turns straight down into 3π/2. Coincident points return 0.
        if (dx == 0D)
        {
            if (dy == 0D)
            {
                return 0D;
            }
            angle = System.Math.PI / 2;
        }
        else
        {
            angle = System.Math.Atan(dy / dx);
            if (angle < 0D)
            {
                angle = -angle;
            }
        }
        if (x2 >= x1)
        {
            if (y2 < y1)
            {
                angle = System.Math.PI * 2 - angle;
            }
        }
        else
        {
            if (y2 < y1)
            {
                angle = System.Math.PI + angle;
            }
            else
            {
                angle = System.Math.PI - angle;
            }
        }
        return angle;
    }

    /// <summary>
    /// t is the unclamped projection parameter along the infinite line, so the foot point can lie
    /// beyond either end. result, when given, needs three slots and gets foot x, foot y and t.
    /// Example: line (0,0)-(2,0) and point (1,3) give t = 0.5, foot (1,0), and a return of 9.
    /// </summary>
    public static double PointToLineDistanceSquared(double x1, double y1, double x2, double y2, double px, double py, double[] result)
    {
        double dx = x2 - x1;
        double dy = y2 - y1;
        double t = 0D;
        double lengthSquared = dx * dx + dy * dy;
        // For a zero-length line, t stays 0 and the point is measured against (x1,y1).
        if (lengthSquared != 0D)
        {
            t = ((dx * (px - x1)) + (dy * (py - y1))) / lengthSquared;
        }
        double projX = x1 + (t * dx);
        double projY = y1 + (t * dy);
        if (result != null)
        {
            result[0] = projX;
            result[1] = projY;
            result[2] = t;
        }
        double offsetX = px - projX;
        double offsetY = py - projY;
        return (offsetX * offsetX) + (offsetY * offsetY);
    }

    /// <summary>
    /// Same steps as PointToLineDistanceSquared, but t is clamped to [0,1] so the foot point stays
    /// on the segment. Example: segment (0,0)-(2,0) and point (3,1) give t = 1.5, which clamps to
    /// 1, foot (2,0), and a return of 2.
    /// </summary>
    public static double PointToSegmentDistanceSquared(double x1, double y1, double x2, double y2, double px, double py, double[] result)
    {
        double dx = x2 - x1;
        double dy = y2 - y1;
        double t = 0D;
        double lengthSquared = dx * dx + dy * dy;
        if (lengthSquared != 0D)
        {
            t = ((dx * (px - x1)) + (dy * (py - y1))) / lengthSquared;
        }

        if (t < 0D)
        {
            t = 0D;
        }
        else if (t > 1D)
        {
            t = 1D;
        }

        double projX = x1 + (t * dx);
        double projY = y1 + (t * dy);
        if (result != null)
        {
            result[0] = projX;
            result[1] = projY;
            result[2] = t;
        }
        double offsetX = px - projX;
        double offsetY = py - projY;
        return (offsetX * offsetX) + (offsetY * offsetY);
    }

    /// <summary>
    /// N-dimensional PointToLineDistanceSquared over the first dimension entries of each array.
    /// result needs dimension + 1 slots and must be a separate array from start and point. It first
    /// holds the direction end - start, then each slot is overwritten in place with the foot
    /// coordinate, and the last slot gets t.
    /// </summary>
    public static double ProjectPointOntoLineN(double[] start, double[] end, double[] point, double[] result, int dimension)
    {
        int diffIndex;
        for (diffIndex = 0; diffIndex < dimension; diffIndex++)
        {
            result[diffIndex] = end[diffIndex] - start[diffIndex];
        }
        int dotIndex, projIndex, lengthIndex, distIndex;
        double lengthSquared = 0D;
        for (lengthIndex = 0; lengthIndex < dimension; lengthIndex++)
        {
            lengthSquared += result[lengthIndex] * result[lengthIndex];
        }
        double t = 0D;
        if (lengthSquared != 0D)
        {
            double dot = 0D;
            for (dotIndex = 0; dotIndex < dimension; dotIndex++)
            {
                dot += result[dotIndex] * (point[dotIndex] - start[dotIndex]);
            }
            t = dot / lengthSquared;
        }
        for (projIndex = 0; projIndex < dimension; projIndex++)
        {
            result[projIndex] = start[projIndex] + (t * result[projIndex]);
        }
        result[dimension] = t;
        double distanceSquared = 0D;
        for (distIndex = 0; distIndex < dimension; distIndex++)
        {
            double offset = point[distIndex] - result[distIndex];
            distanceSquared += offset * offset;
        }
        return distanceSquared;
    }

    /// <summary>
    /// Segment form of ProjectPointOntoLineN: the same steps with t clamped to [0,1], so
    /// result[dimension] always lies in that range.
    /// </summary>
    public static double ProjectPointOntoSegmentN(double[] start, double[] end, double[] point, double[] result, int dimension)
    {
        double t;
        int diffIndex;
        for (diffIndex = 0; diffIndex < dimension; diffIndex++)
        {
            result[diffIndex] = end[diffIndex] - start[diffIndex];
        }
        int dotIndex, projIndex, lengthIndex, distIndex;
        double lengthSquared = 0D;
        for (lengthIndex = 0; lengthIndex < dimension; lengthIndex++)
        {
            lengthSquared += result[lengthIndex] * result[lengthIndex];
        }
        t = 0D;
        if (lengthSquared != 0D)
        {
            double dot = 0D;
            for (dotIndex = 0; dotIndex < dimension; dotIndex++)
            {
                dot += result[dotIndex] * (point[dotIndex] - start[dotIndex]);
            }
            t = dot / lengthSquared;
        }

        if (t < 0D)
        {
            t = 0D;
        }
        else if (t > 1D)
        {
            t = 1D;
        }

        for (projIndex = 0; projIndex < dimension; projIndex++)
        {
            result[projIndex] = start[projIndex] + (t * result[projIndex]);
        }
        result[dimension] = t;
        double distanceSquared = 0D;
        for (distIndex = 0; distIndex < dimension; distIndex++)
        {
            double offset = point[distIndex] - result[distIndex];
            distanceSquared += offset * offset;
        }
        return distanceSquared;
    }

    /// <summary>
    /// Intersects the infinite lines through A(x1,y1)-B(x2,y2) and C(x3,y3)-D(x4,y4). t is the
    /// parameter along AB and is never range-checked. Example: A(0,0), B(2,0), C(1,-1), D(1,1) give
    /// denominator 4, t = 0.5 and the point (1,0).
    /// </summary>
    public static object IntersectLines(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double[] result)
    {
        double t;
        double abX = x2 - x1;
        double abY = y2 - y1;
        double cdX = x4 - x3;
        double cdY = y4 - y3;
        double denominator = (abX * cdY) - (abY * cdX);
        // The comparison is exact, so nearly parallel lines pass and produce a very large t.
        if (denominator == 0D)
        {
            return ParallelMarker;
        }
        double acX = x3 - x1;
        double acY = y3 - y1;
        t = ((acX * cdY) - (acY * cdX)) / denominator;
        if (result != null)
        {
            result[0] = x1 + (t * abX);
            result[1] = y1 + (t * abY);
            result[2] = t;
        }
        return IntersectMarker;
    }

    public static object IntersectSegments(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double[] result)
    {
        double t;
        double abX = x2 - x1;
        double abY = y2 - y1;
        double cdX = x4 - x3;
        double cdY = y4 - y3;
        double denominator = (abX * cdY) - (abY * cdX);
        if (denominator == 0D)
        {
            return ParallelMarker;
        }
        double acX = x3 - x1;
        double acY = y3 - y1;
        // With the AB components in the numerator, this t is the parameter along CD, so the range
        // test bounds the crossing to CD's span and the point is computed on CD. The same example
        // as IntersectLines gives t = 0.5 and the point (1,0).
        t = ((acX * abY) - (acY * abX)) / denominator;

        // segments CD doesn't intersect AB
        if (t < 0 || t > 1)
        {
            // Returns null with result untouched; t exactly 0 or 1 still counts as a hit.
            return null;
        }

        if (result != null)
        {
            result[0] = x3 + (t * cdX);
            result[1] = y3 + (t * cdY);
            result[2] = t;
        }
        return IntersectMarker;
    }

    /// <summary>
    /// Accepts only a crossing that lies on both segments, endpoints included. t runs along AB and
    /// u along CD, each must be in [0,1], and the point is computed on AB. u is computed only after
    /// t passes.
    /// </summary>
    public static object IntersectSegmentsStrict(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double[] result)
    {
        double t;
        double abX = x2 - x1;
        double abY = y2 - y1;
        double denominator;
        double cdX = x4 - x3;
        double cdY = y4 - y3;
        denominator = (abX * cdY) - (abY * cdX);
        if (denominator == 0D)
        {
            return ParallelMarker;
        }
        double acX = x3 - x1;
        double acY = y3 - y1;
        t = ((acX * cdY) - (acY * cdX)) / denominator;

        // segments CD doesn't intersect AB
        if (t < 0 || t > 1)
        {
            return null;
        }
        double u = ((acX * abY) - (acY * abX)) / denominator;

        // segments AB doesn't intersect CD
        if (u < 0 || u > 1)
        {
            return null;
        }

        if (result != null)
        {
            result[0] = x1 + (t * abX);
            result[1] = y1 + (t * abY);
            result[2] = t;
        }
        return IntersectMarker;
    }

    /// <summary>
    /// Finds the circle through three points. cross is twice the signed triangle area, and zero
    /// means collinear or coincident points, which return false with result untouched. The centre
    /// is AB's midpoint moved along AB's perpendicular (-abY, abX) by ratio/2. Example: (0,0),
    /// (2,0), (0,2) give cross -4, dot -4, ratio 1, centre (1,1) and squared radius 2.
    /// </summary>
    public static bool TryComputeCircumcircle(double x1, double y1, double x2, double y2, double x3, double y3, double[] result)
    {
        double abX = x2 - x1;
        double abY = y2 - y1;
        double caX = x1 - x3;
        double caY = y1 - y3;
        double cross = (abX * caY) - (abY * caX);
        if (cross == 0D)
        {
            return false;
        }
        double bcX = x3 - x2;
        double bcY = y3 - y2;
        double dot = (bcX * caX) + (bcY * caY);
        double ratio = dot / cross;
        double centerX = x1 + ((abX - (ratio * abY)) / 2D);
        double centerY = y1 + ((abY + (ratio * abX)) / 2D);
        double offsetX = x1 - centerX;
        double offsetY = y1 - centerY;
        double radiusSquared = (offsetX * offsetX) + (offsetY * offsetY);

        if (result != null)
        {
            result[0] = centerX;
            result[1] = centerY;
            result[2] = radiusSquared;
        }

        return true;
    }

    /// <summary>
    /// Returns the square of the area. With s, m and l as half the squared side lengths, s*m - ((s
    /// + m - l)/2)² equals the squared area whatever their order. The swaps only put the smallest
    /// value first. Example: (0,0), (2,0), (0,2) give 2, 4 and 2, so the result is 2*4 - 2² = 4,
    /// the square of area 2.
    /// </summary>
    public static double TriangleAreaFromPoints(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        double abX = x1 - x2;
        double abY = y1 - y2;
        double bcX = x2 - x3;
        double bcY = y2 - y3;
        double caX = x3 - x1;
        double caY = y3 - y1;

        double smallest = 0.5D * ((abX * abX) + (abY * abY));
        double middle = 0.5D * ((bcX * bcX) + (bcY * bcY));
        double largest = 0.5D * ((caX * caX) + (caY * caY));
        if (middle < smallest)
        {
            double swap = smallest;
            smallest = middle;
            middle = swap;
        }
        if (largest < smallest)
        {
            double swap2 = smallest;
            smallest = largest;
            largest = swap2;
        }
        double half = 0.5D * (smallest + (middle - largest));
        return smallest * middle - half * half;
    }

    /// <summary>
    /// Returns the squared area from three side lengths. It throws ArgumentException for a negative
    /// side or for a side longer than the other two combined. Equality passes, and a degenerate
    /// triangle returns 0.
    /// </summary>
    public static double TriangleAreaFromSides(double a, double b, double c)
    {
        if (a < 0)
        {
            throw new ArgumentException(StringTable.GetString2(-231465824));
        }
        if (b < 0)
        {
            throw new ArgumentException(StringTable.GetString2(-231465842));
        }
        if (c < 0)
        {
            throw new ArgumentException(StringTable.GetString2(-231465836));
        }
        if (a > (b + c))
        {
            throw new ArgumentException(StringTable.GetString2(-231466142));
        }
        if (b > (a + c))
        {
            throw new ArgumentException(StringTable.GetString2(-231466172));
        }
        if (c > (a + b))
        {
            throw new ArgumentException(StringTable.GetString2(-231466194));
        }
        double swapA;
        // The three swaps sort the sides so that a >= b >= c, which keeps every parenthesised
        // factor below non-negative. Example: 3, 4, 5 become a=5, b=4, c=3, giving 12*2*4*6/16 =
        // 36, the square of area 6.
        if (a < c)
        {
            swapA = c;
            c = a;
            a = swapA;
        }
        double swapB;
        if (b < c)
        {
            swapB = c;
            c = b;
            b = swapB;
        }
        double swapC;
        if (a < b)
        {
            swapC = b;
            b = a;
            a = swapC;
        }
        return (a + (b + c)) * (c - (a - b)) * (c + (a - b)) * (a + (b - c)) / 16D;
    }
}
