/*
 * Models a straight line between two PointF values, with a color and a tolerance that is both the
 * matching slack and the pen width in Draw. Segments are classed as horizontal or vertical using
 * the 0.01 slack of AreEqual. Merge and TryIntersect give results only for such axis-aligned
 * segments. Equality ignores direction but requires equal colors, and two static comparers order
 * segments by a start coordinate with a secondary tie-break.
 */
using System.Drawing;

internal sealed class LineSegment : PointMarker
{
    private PointF start;

    private PointF end;

    private Color lineColor;

    /// <summary>
    /// This 0.01 default survives only in the point constructor; the path constructor replaces it.
    /// </summary>
    private float tolerance = 0.01f;

    /// <summary>
    /// Throws ArgumentException when path is null, __n58e5c020d12bff3e0e512c0a() returns null or
    /// __n64eb089132e564ee1e3fe61e() returns 0. Color is read only when ejpx().evpl() is 0,
    /// otherwise it stays Color.Empty. Endpoints are read only when the first child's first child
    /// is a BitmapElement with exactly two crsv points; otherwise both stay at (0,0).
    /// </summary>
    internal LineSegment(PathElement path)
    {
        if (path == null || path.__n58e5c020d12bff3e0e512c0a() == null || path.__n64eb089132e564ee1e3fe61e() == 0)
        {
            throw new System.ArgumentException();
        }
        if ((int)path.__n58e5c020d12bff3e0e512c0a().ejpx().evpl() == 0)
        {
            lineColor = ArgbColorMapper.ToColor(((ContextBinding)path.__n58e5c020d12bff3e0e512c0a().ejpx()).GetSource());
        }
        tolerance = path.__n58e5c020d12bff3e0e512c0a().ejpn();
        PathBuilder7 builder = path[0] as PathBuilder7;
        BitmapElement element = builder[0] as BitmapElement;
        if (element != null && element.crsv().Count == 2)
        {
            start = element.crsv()[0];
            end = element.crsv()[1];
        }
    }

    internal LineSegment(PointF start, PointF end)
    {
        this.start = start;
        this.end = end;
        lineColor = Color.Empty;
    }

    private static readonly System.Collections.Generic.IComparer<LineSegment> xOrderComparer = new XComparer();

    private static readonly System.Collections.Generic.IComparer<LineSegment> yOrderComparer = new YComparer();

    /// <summary>
    /// Uses the larger of the two tolerances and accepts the endpoints in either order, then also
    /// requires equal colors. Any object that is not a LineSegment, including null, gives false.
    /// </summary>
    public override bool Equals(object o)
    {
        LineSegment other = null;
        bool result = false;
        other = o as LineSegment;
        if (other != null)
        {
            float num = System.Math.Max(GetTolerance(), other.GetTolerance());
            if (ArePointsClose(GetStart(), other.GetStart(), num) && ArePointsClose(GetEnd(), other.GetEnd(), num))
            {
                result = true;
            }
            else if (ArePointsClose(GetEnd(), other.GetStart(), num) && ArePointsClose(GetStart(), other.GetEnd(), num))
            {
                result = true;
            }
            result &= GetLineColor() == other.GetLineColor();
        }
        return result;
    }

    /// <summary>
    /// Null on both sides is equal, and null on the left against an instance is not. Otherwise
    /// Equals decides, and it returns false for a null right side.
    /// </summary>
    public static bool operator ==(LineSegment item1, LineSegment item2)
    {
        if ((object)item1 != null)
        {
            return item1.Equals(item2);
        }
        return (object)item2 == null;
    }

    public static bool operator !=(LineSegment item1, LineSegment item2)
    {
        return !(item1 == item2);
    }

    /// <summary>
    /// XOR is order-independent, so a reversed segment hashes like the original, which matches the
    /// direction rule in Equals. Tolerance is not mixed in.
    /// </summary>
    public override int GetHashCode()
    {
        return start.GetHashCode() ^ end.GetHashCode() ^ lineColor.GetHashCode();
    }

    /// <summary>
    /// Both endpoints are shifted by subtracting offset, and the pen is disposed even if drawing
    /// throws.
    /// </summary>
    public override void Draw(Graphics graphics, PointF offset)
    {
        Pen pen = new Pen(GetLineColor(), GetTolerance());
        try
        {
            PointF p = GetStart();
            graphics.DrawLine(pen, new PointF(p.X - offset.X, p.Y - offset.Y), new PointF(GetEnd().X - offset.X, GetEnd().Y - offset.Y));
        }
        finally
        {
            ((System.IDisposable)pen).Dispose();
        }
    }

    internal bool Intersects(LineSegment item1)
    {
        return TryIntersect(item1, out var _);
    }

    /// <summary>
    /// RectangleF.Intersect yields an empty rectangle when there is no overlap. An overlap with a
    /// non-zero width or height counts, so a rectangle touching along an edge still returns true.
    /// </summary>
    internal bool IntersectsBounds(System.Drawing.RectangleF rect)
    {
        System.Drawing.RectangleF rectangleF = System.Drawing.RectangleF.Intersect(rect, GetBounds());
        if (rectangleF.Width != 0f || !(rectangleF.Height == 0f))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Widens the endpoint box by half the tolerance on every side. For (0,0)-(10,0) with tolerance
    /// 2, the bounds are left -1, top -1, right 11, bottom 1.
    /// </summary>
    internal System.Drawing.RectangleF GetBounds()
    {
        float num = GetTolerance() / 2f;
        PointF pointF = GetLeftPoint();
        PointF pointF2 = GetTopPoint();
        return System.Drawing.RectangleF.FromLTRB(pointF.X - num, pointF2.Y - num, GetRightPoint().X + num, GetBottomPoint().Y + num);
    }

    /// <summary>
    /// Tests only the coordinate across the segment: Y against the end point for any non-vertical
    /// segment, X for a vertical one. Position along the segment is not checked.
    /// </summary>
    internal bool IsNearPoint(PointF aPos)
    {
        if (!IsVertical())
        {
            return AreEqualWithin(aPos.Y, GetEnd().Y, tolerance);
        }
        return AreEqualWithin(aPos.X, GetEnd().X, tolerance);
    }

    internal void Swap()
    {
        PointF pointF = start;
        start = end;
        end = pointF;
    }

    /// <summary>
    /// Returns null if either side is null, and throws ArgumentException unless both segments are
    /// vertical or both are horizontal. The shared coordinate comes from item1 alone, and the span
    /// runs from the smaller to the larger extreme, so (0,5)-(4,5) and (3,5)-(9,5) give
    /// (0,5)-(9,5). The result takes the larger tolerance, the smaller size and item1's color.
    /// </summary>
    internal static LineSegment Merge(LineSegment item1, LineSegment item2)
    {
        if (item1 == null || item2 == null)
        {
            return null;
        }
        LineSegment merged;
        if (item1.IsVertical() && item2.IsVertical())
        {
            float num = System.Math.Min(item1.GetTopPoint().Y, item2.GetTopPoint().Y);
            float num2 = System.Math.Max(item1.GetBottomPoint().Y, item2.GetBottomPoint().Y);
            merged = new LineSegment(new System.Drawing.PointF(item1.GetStart().X, num), new System.Drawing.PointF(item1.GetStart().X, num2));
        }
        else
        {
            if (!item1.IsHorizontal() || !item2.IsHorizontal())
            {
                throw new System.ArgumentException(StringTable5.Lookup(-844710103));
            }
            float num3 = System.Math.Min(item1.GetLeftPoint().X, item2.GetLeftPoint().X);
            float num4 = System.Math.Max(item1.GetRightPoint().X, item2.GetRightPoint().X);
            merged = new LineSegment(new System.Drawing.PointF(num3, item1.GetStart().Y), new System.Drawing.PointF(num4, item1.GetStart().Y));
        }
        merged.SetTolerance(System.Math.Max(item1.GetTolerance(), item2.GetTolerance()));
        merged.SetSize(System.Math.Min(item1.GetSize(), item2.GetSize()));
        merged.SetLineColor(item1.GetLineColor());
        return merged;
    }

    /// <summary>
    /// The slack is the sum of both tolerances. A horizontal and a vertical segment intersect when
    /// each one's fixed coordinate lies within the other's span plus slack, and p is the crossing
    /// point. Two parallel segments match only end to end. For example, (0,5)-(10,5) and
    /// (4,0)-(4,8), each with tolerance 0.01, give slack 0.02 and p = (4,5). Any other pairing
    /// returns false with p left Empty.
    /// </summary>
    internal bool TryIntersect(LineSegment item1, out PointF p)
    {
        bool result = false;
        p = PointF.Empty;
        float num = GetTolerance() + item1.GetTolerance();
        if (IsHorizontal())
        {
            if (item1.IsVertical())
            {
                result = GetStart().Y >= item1.GetTopPoint().Y - num && GetStart().Y <= item1.GetBottomPoint().Y + num && item1.GetStart().X >= GetLeftPoint().X - num && item1.GetStart().X <= GetRightPoint().X + num;
                if (result)
                {
                    p = new System.Drawing.PointF(item1.GetStart().X, GetStart().Y);
                }
            }
            else if (item1.IsHorizontal())
            {
                result = (TextBlockGeometry.Distance(GetLeftPoint(), item1.GetRightPoint()) <= num);
                if (result)
                {
                    p = GetLeftPoint();
                }
                else
                {
                    // p is set to the right point even when this second test fails, so callers
                    // should read p only when the result is true.
                    result = (TextBlockGeometry.Distance(GetRightPoint(), item1.GetLeftPoint()) <= num);
                    p = GetRightPoint();
                }
            }
        }
        else if (IsVertical())
        {
            if (item1.IsHorizontal())
            {
                result = item1.GetStart().Y >= GetTopPoint().Y - num && item1.GetStart().Y <= GetBottomPoint().Y + num && GetStart().X >= item1.GetLeftPoint().X - num && GetStart().X <= item1.GetRightPoint().X + num;
                if (result)
                {
                    p = new System.Drawing.PointF(GetStart().X, item1.GetStart().Y);
                }
            }
            else if (item1.IsVertical())
            {
                result = (TextBlockGeometry.Distance(GetTopPoint(), item1.GetBottomPoint()) <= num);
                if (result)
                {
                    p = GetTopPoint();
                }
                else
                {
                    result = (TextBlockGeometry.Distance(GetBottomPoint(), item1.GetTopPoint()) <= num);
                    p = GetBottomPoint();
                }
            }
        }
        return result;
    }

    internal static bool ArePointsClose(PointF p1, PointF p2, float tol)
    {
        if (AreEqualWithin(p1.X, p2.X, tol))
        {
            return AreEqualWithin(p1.Y, p2.Y, tol);
        }
        return false;
    }

    /// <summary>
    /// 0.009999999776482582 is 0.01f widened to double, the same slack as the tolerance field
    /// default.
    /// </summary>
    internal static bool AreEqual(double leftPoint, double rightPoint)
    {
        return AreEqualWithin(leftPoint, rightPoint, 0.009999999776482582);
    }

    internal static bool AreEqualWithin(double leftPoint, double rightPoint, double tol)
    {
        return TextBlockGeometry.WithinTolerance(leftPoint, rightPoint, tol);
    }

    /// <summary>
    /// A zero-length segment passes neither this test nor the horizontal one, so it counts as
    /// neither vertical nor horizontal.
    /// </summary>
    internal static bool IsVerticalPair(PointF item1, PointF item2)
    {
        if (AreEqual(item1.X, item2.X))
        {
            return !AreEqual(item1.Y, item2.Y);
        }
        return false;
    }

    internal static bool IsHorizontalPair(PointF item1, PointF item2)
    {
        if (AreEqual(item1.Y, item2.Y))
        {
            return !AreEqual(item1.X, item2.X);
        }
        return false;
    }

    /// <summary>
    /// On ties, PickTop and PickRight return item2, while PickBottom and PickLeft return item1. A
    /// flat segment therefore reports end as its top and start as its bottom.
    /// </summary>
    internal static PointF PickTop(PointF item1, PointF item2)
    {
        if (!(item1.Y < item2.Y))
        {
            return item2;
        }
        return item1;
    }

    internal static PointF PickBottom(PointF item1, PointF item2)
    {
        if (!(item2.Y > item1.Y))
        {
            return item1;
        }
        return item2;
    }

    internal static PointF PickLeft(PointF item1, PointF item2)
    {
        if (!(item2.X < item1.X))
        {
            return item1;
        }
        return item2;
    }

    internal static PointF PickRight(PointF item1, PointF item2)
    {
        if (!(item1.X > item2.X))
        {
            return item2;
        }
        return item1;
    }

    internal System.Drawing.Color GetLineColor()
    {
        return lineColor;
    }

    internal void SetLineColor(System.Drawing.Color value)
    {
        lineColor = value;
    }

    internal PointF GetStart()
    {
        return start;
    }

    internal PointF GetEnd()
    {
        return end;
    }

    internal bool IsVertical()
    {
        return IsVerticalPair(start, end);
    }

    internal bool IsHorizontal()
    {
        return IsHorizontalPair(start, end);
    }

    internal PointF GetTopPoint()
    {
        return PickTop(start, end);
    }

    internal PointF GetBottomPoint()
    {
        return PickBottom(start, end);
    }

    internal PointF GetLeftPoint()
    {
        return PickLeft(start, end);
    }

    internal PointF GetRightPoint()
    {
        return PickRight(start, end);
    }

    internal static System.Collections.Generic.IComparer<LineSegment> GetXOrderComparer()
    {
        return xOrderComparer;
    }

    internal static System.Collections.Generic.IComparer<LineSegment> GetYOrderComparer()
    {
        return yOrderComparer;
    }

    internal float GetTolerance()
    {
        return tolerance;
    }

    internal void SetTolerance(float newVal)
    {
        tolerance = newVal;
    }

    /// <summary>
    /// Falls back to the second pair only when the first values are exactly equal, with no
    /// tolerance. For example, (3,3,1,2) gives -1 and (3,2,0,9) gives 1.
    /// </summary>
    public static int CompareLexicographic(float _x1, float _x2, float _y1, float _y2)
    {
        if (_x1.Equals(_x2))
        {
            if (_y1 < _y2)
            {
                return -1;
            }
            if (_y1 > _y2)
            {
                return 1;
            }
            return 0;
        }
        if (_x1 < _x2)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Orders by start X, then by top Y. Start depends on direction, so Swap can change a segment's
    /// position in the order.
    /// </summary>
    private sealed class XComparer : System.Collections.Generic.IComparer<LineSegment>
    {
        public int Compare(LineSegment x, LineSegment y)
        {
            return CompareLexicographic(x.GetStart().X, y.GetStart().X, x.GetTopPoint().Y, y.GetTopPoint().Y);
        }
    }

    internal sealed class YComparer : System.Collections.Generic.IComparer<LineSegment>
    {
        public int Compare(LineSegment x, LineSegment y)
        {
            return CompareLexicographic(x.GetStart().Y, y.GetStart().Y, x.GetLeftPoint().X, y.GetLeftPoint().X);
        }
    }
}
