/*
 * Models an axis-aligned line segment with a color and a stroke width, built either from a
 * two-point path or directly from two points. It supplies the tolerant geometry used to compare,
 * merge and intersect such segments. Equality, intersection and nearness tests treat stroke width
 * as the tolerance, while the horizontal and vertical checks use a fixed 0.01 tolerance. Union
 * merges two parallel segments into one spanning both. The two static comparers sort segments by a
 * start coordinate, with a secondary key for ties. Draw renders the segment shifted by an offset.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class LineSegment6 : DrawableElement2
{
    private System.Drawing.PointF start;
    private System.Drawing.PointF end;
    private System.Drawing.Color color;
    /// <summary>
    /// Default stroke width, kept when the point-pair constructor is used; it also serves as the
    /// tolerance in Equals and IsNearPoint.
    /// </summary>
    private float width = 0.01f;

    /// <summary>
    /// Shared comparer instances handed out by GetXComparer and GetYComparer, so callers receive
    /// the same object on every call.
    /// </summary>
    private static readonly System.Collections.Generic.IComparer<LineSegment6> xThenYComparer = new LineSegment6.XThenYComparer();
    private static readonly System.Collections.Generic.IComparer<LineSegment6> yThenXComparer = new LineSegment6.YThenXComparer();

    /// <summary>
    /// Throws ArgumentException for a null path, a null style or a path with no children. Color is
    /// read only when the fill source kind is 0, treating the fill as a solid brush; otherwise it
    /// stays default. Start and end are set only if the first child's first item is a point path of
    /// exactly two points; otherwise both stay at the origin.
    /// </summary>
    internal LineSegment6(GraphicsPath2 path)
    {
        if (path == null || path.__n667b7d698a93aeaba841b06a() == null || path.GetChildCount() == 0)
        {
            throw new System.ArgumentException();
        }
        if ((int)path.__n667b7d698a93aeaba841b06a().eypx().GetSource() == 0)
        {
            this.color = ArgbColorConverter.ToColor(((SolidFillBrush)path.__n667b7d698a93aeaba841b06a().eypx()).GetSource3());
        }
        this.width = path.__n667b7d698a93aeaba841b06a().eypn();
        PointPath points = (path[0] as ClosedPath)[0] as PointPath;
        if (points != null && points.GetPoints().Count == 2)
        {
            this.start = points.GetPoints()[0];
            this.end = points.GetPoints()[1];
        }
    }

    /// <summary>
    /// Color is set to Color.Empty, and the width stays at the 0.01 default.
    /// </summary>
    internal LineSegment6(System.Drawing.PointF start, System.Drawing.PointF end)
    {
        this.start = start;
        this.end = end;
        this.color = System.Drawing.Color.Empty;
    }

    /// <summary>
    /// Two segments are equal when their ends match in either direction, within the larger of the
    /// two widths, and their colors are identical. Example: (0,0)-(10,0) and (10,0)-(0,0) with the
    /// same color are equal through the reversed-direction test.
    /// </summary>
    public override bool Equals(object obj)
    {
        bool result = false;
        LineSegment6 other = obj as LineSegment6;
        if (other != null)
        {
            float tolerance = System.Math.Max(this.GetWidth(), other.GetWidth());
            bool sameEnds;
            if (LineSegment6.ApproximatelyEqual(this.GetStart(), other.GetStart(), tolerance) &&
                LineSegment6.ApproximatelyEqual(this.GetEnd(), other.GetEnd(), tolerance))
            {
                sameEnds = true;
            }
            else
            {
                // Reversed direction: this segment's end is tested against the other's start, and
                // this start against the other's end.
                sameEnds = LineSegment6.ApproximatelyEqual(this.GetEnd(), other.GetStart(), tolerance) &&
                           LineSegment6.ApproximatelyEqual(this.GetStart(), other.GetEnd(), tolerance);
            }

            result = sameEnds;
            // Color compares exactly, with no tolerance.
            result &= this.GetColor() == other.GetColor();
        }

        return result;
    }

    /// <summary>
    /// A null left side equals only a null right side; otherwise Equals decides, and it returns
    /// false for a null right.
    /// </summary>
    public static bool operator ==(LineSegment6 left, LineSegment6 right)
    {
        if ((object)left == null)
        {
            return (object)right == null;
        }

        return left.Equals(right);
    }

    public static bool operator !=(LineSegment6 left, LineSegment6 right)
    {
        return !(left == right);
    }

    /// <summary>
    /// XOR of the endpoint and color hashes does not depend on order, so a reversed segment hashes
    /// the same as the original.
    /// </summary>
    public override int GetHashCode() { return ((this.start.GetHashCode() ^ this.end.GetHashCode()) ^ this.color.GetHashCode()); }

    /// <summary>
    /// Subtracts the offset from both ends before drawing; the pen is disposed in finally even if
    /// DrawLine throws.
    /// </summary>
    public override void Draw(System.Drawing.Graphics graphics, System.Drawing.PointF offset)
    {
        System.Drawing.Pen pen = new System.Drawing.Pen(this.GetColor(), this.GetWidth());
        try
        {
            PointF from = new PointF(this.GetStart().X - offset.X, this.GetStart().Y - offset.Y);
            PointF to = new PointF(this.GetEnd().X - offset.X, this.GetEnd().Y - offset.Y);
            graphics.DrawLine(pen, from, to);
        }
        finally
        {
            ((System.IDisposable)pen).Dispose();
        }
    }

    /// <summary>
    /// Discards the intersection point and keeps only TryIntersect's yes or no.
    /// </summary>
    internal bool Intersects(LineSegment6 other)
    {
        System.Drawing.PointF point;
        return this.TryIntersect(other, out point);
    }

    /// <summary>
    /// Any overlap with a nonzero width or height counts; RectangleF.Intersect yields an empty
    /// rectangle when the two do not meet.
    /// </summary>
    internal bool IntersectsBounds(System.Drawing.RectangleF bounds)
    {
        System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect(bounds, this.GetBounds());
        return overlap.Width != 0f || overlap.Height != 0f;
    }

    /// <summary>
    /// Bounds grow by half the stroke width on every side. Example: (0,5)-(10,5) with width 2 gives
    /// left -1, top 4, right 11, bottom 6.
    /// </summary>
    internal System.Drawing.RectangleF GetBounds()
    {
        float halfWidth = this.GetWidth() / 2f;
        return System.Drawing.RectangleF.FromLTRB(
            this.GetLeftEnd().X - halfWidth,
            this.GetTopEnd().Y - halfWidth,
            this.GetRightEnd().X + halfWidth,
            this.GetBottomEnd().Y + halfWidth);
    }

    /// <summary>
    /// Non-vertical segments are tested against the end's Y, and vertical ones against the end's X,
    /// with the stroke width as tolerance. The other coordinate is not tested, so a point past
    /// either end along the line still counts as near.
    /// </summary>
    internal bool IsNearPoint(System.Drawing.PointF point)
    {
        if (!this.IsVerticalSegment())
        {
            return LineSegment6.AreCloseWithin(point.Y, (double)this.GetEnd().Y, (double)this.width);
        }

        return LineSegment6.AreCloseWithin(point.X, (double)this.GetEnd().X, (double)this.width);
    }

    /// <summary>
    /// Swaps start and end in place; the bounds and the top, bottom, left and right ends are
    /// unaffected apart from tie cases.
    /// </summary>
    internal void Reverse()
    {
        System.Drawing.PointF previousStart = this.start;
        this.start = this.end;
        this.end = previousStart;
    }

    /// <summary>
    /// Returns null if either argument is null. Two vertical segments merge into the span from the
    /// smallest top to the largest bottom, at the first segment's X. Two horizontal segments merge
    /// the same way along X, at the first segment's Y. Mixed or diagonal pairs throw
    /// ArgumentException. The result takes the larger width, the lower layer and the first
    /// segment's color. Example: (0,2)-(4,2) and (3,2)-(9,2) give (0,2)-(9,2).
    /// </summary>
    internal static LineSegment6 Union(LineSegment6 first, LineSegment6 second)
    {
        if (first == null || second == null)
        {
            return null;
        }

        LineSegment6 result;
        if (first.IsVerticalSegment() && second.IsVerticalSegment())
        {
            float top = System.Math.Min(first.GetTopEnd().Y, second.GetTopEnd().Y);
            float bottom = System.Math.Max(first.GetBottomEnd().Y, second.GetBottomEnd().Y);
            float x = first.GetStart().X;
            result = new LineSegment6(new PointF(x, top), new PointF(x, bottom));
        }
        else if (first.IsHorizontalSegment() && second.IsHorizontalSegment())
        {
            float left = System.Math.Min(first.GetLeftEnd().X, second.GetLeftEnd().X);
            float right = System.Math.Max(first.GetRightEnd().X, second.GetRightEnd().X);
            float y = first.GetStart().Y;
            result = new LineSegment6(new PointF(left, y), new PointF(right, y));
        }
        else
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580670703));
        }

        result.SetWidth(System.Math.Max(first.GetWidth(), second.GetWidth()));
        result.SetLayer(System.Math.Min(first.GetLayer(), second.GetLayer()));
        result.SetColor(first.GetColor());
        return result;
    }

    /// <summary>
    /// Tolerance is the sum of both widths. A horizontal and a vertical segment intersect when each
    /// one's fixed coordinate lies within the other's range widened by the tolerance, and the point
    /// is where the two lines cross. Two horizontal or two vertical segments count only if they
    /// touch end to end within the tolerance, tested first at this segment's left or top end. Any
    /// other pairing returns false with an empty point.
    /// </summary>
    internal bool TryIntersect(LineSegment6 other, out System.Drawing.PointF point)
    {
        bool result = false;
        point = System.Drawing.PointF.Empty;
        float tolerance = this.GetWidth() + other.GetWidth();

        if (this.IsHorizontalSegment())
        {
            if (other.IsVerticalSegment())
            {
                // Example: this (0,5)-(10,5) and other (4,0)-(4,3), each width 1, give tolerance
                // 2. Since 5 <= 3+2 and 4 lies in [-2,12], the result is true at (4,5).
                result = this.GetStart().Y >= other.GetTopEnd().Y - tolerance
                         && this.GetStart().Y <= other.GetBottomEnd().Y + tolerance
                         && other.GetStart().X >= this.GetLeftEnd().X - tolerance
                         && other.GetStart().X <= this.GetRightEnd().X + tolerance;
                if (result)
                {
                    point = new System.Drawing.PointF(other.GetStart().X, this.GetStart().Y);
                }
            }
            else if (other.IsHorizontalSegment())
            {
                result = LayoutMath.Distance(this.GetLeftEnd(), other.GetRightEnd()) <= tolerance;
                if (result)
                {
                    point = this.GetLeftEnd();
                }
                else
                {
                    // The point is assigned here even when this second test fails, so callers must
                    // check the return value before using it.
                    result = LayoutMath.Distance(this.GetRightEnd(), other.GetLeftEnd()) <= tolerance;
                    point = this.GetRightEnd();
                }
            }
        }
        else if (this.IsVerticalSegment())
        {
            if (other.IsHorizontalSegment())
            {
                result = other.GetStart().Y >= this.GetTopEnd().Y - tolerance
                         && other.GetStart().Y <= this.GetBottomEnd().Y + tolerance
                         && this.GetStart().X >= other.GetLeftEnd().X - tolerance
                         && this.GetStart().X <= other.GetRightEnd().X + tolerance;
                if (result)
                {
                    point = new System.Drawing.PointF(this.GetStart().X, other.GetStart().Y);
                }
            }
            else if (other.IsVerticalSegment())
            {
                result = LayoutMath.Distance(this.GetTopEnd(), other.GetBottomEnd()) <= tolerance;
                if (result)
                {
                    point = this.GetTopEnd();
                }
                else
                {
                    result = LayoutMath.Distance(this.GetBottomEnd(), other.GetTopEnd()) <= tolerance;
                    point = this.GetBottomEnd();
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Compares X and Y separately, so the tolerance forms a square around the point rather than a
    /// circle.
    /// </summary>
    internal static bool ApproximatelyEqual(System.Drawing.PointF first, System.Drawing.PointF second, float tolerance)
    {
        return LineSegment6.AreCloseWithin(first.X, (double)second.X, (double)tolerance) && LineSegment6.AreCloseWithin(first.Y, (double)second.Y, (double)tolerance);
    }

    /// <summary>
    /// Fixed 0.01 tolerance used by the orientation tests.
    /// </summary>
    internal static bool AreClose(double first, double second)
    {
        return LineSegment6.AreCloseWithin(first, second, 0.01f);
    }

    internal static bool AreCloseWithin(double first, double second, double tolerance)
    {
        return LayoutMath.WithinTolerance(first, second, tolerance);
    }

    /// <summary>
    /// A segment is vertical when X matches within 0.01 and Y does not, so a zero-length or
    /// diagonal segment is neither vertical nor horizontal.
    /// </summary>
    internal static bool IsVertical(System.Drawing.PointF first, System.Drawing.PointF second) { return LineSegment6.AreClose((double)first.X, (double)second.X) && !LineSegment6.AreClose((double)first.Y, (double)second.Y); }

    internal static bool IsHorizontal(System.Drawing.PointF first, System.Drawing.PointF second) { return LineSegment6.AreClose((double)first.Y, (double)second.Y) && !LineSegment6.AreClose((double)first.X, (double)second.X); }

    /// <summary>
    /// Ties break differently. MinByY and MaxByX return the second point on equal coordinates,
    /// while MaxByY and MinByX return the first. For a horizontal segment, this makes GetTopEnd
    /// give end and GetBottomEnd give start.
    /// </summary>
    internal static System.Drawing.PointF MinByY(System.Drawing.PointF first, System.Drawing.PointF second) { return first.Y < second.Y ? first : second; }

    internal static System.Drawing.PointF MaxByY(System.Drawing.PointF first, System.Drawing.PointF second) { return second.Y > first.Y ? second : first; }

    internal static System.Drawing.PointF MinByX(System.Drawing.PointF first, System.Drawing.PointF second) { return second.X < first.X ? second : first; }

    internal static System.Drawing.PointF MaxByX(System.Drawing.PointF first, System.Drawing.PointF second) { return first.X > second.X ? first : second; }

    internal System.Drawing.Color GetColor()
    {
        return this.color;
    }

    internal void SetColor(System.Drawing.Color value)
    {
        this.color = value;
    }

    internal System.Drawing.PointF GetStart()
    {
        return this.start;
    }

    internal System.Drawing.PointF GetEnd()
    {
        return this.end;
    }

    internal bool IsVerticalSegment()
    {
        return LineSegment6.IsVertical(this.start, this.end);
    }

    internal bool IsHorizontalSegment()
    {
        return LineSegment6.IsHorizontal(this.start, this.end);
    }

    internal System.Drawing.PointF GetTopEnd()
    {
        return LineSegment6.MinByY(this.start, this.end);
    }

    internal System.Drawing.PointF GetBottomEnd()
    {
        return LineSegment6.MaxByY(this.start, this.end);
    }

    internal System.Drawing.PointF GetLeftEnd()
    {
        return LineSegment6.MinByX(this.start, this.end);
    }

    internal System.Drawing.PointF GetRightEnd()
    {
        return LineSegment6.MaxByX(this.start, this.end);
    }

    internal static System.Collections.Generic.IComparer<LineSegment6> GetXComparer()
    {
        return LineSegment6.xThenYComparer;
    }

    internal static System.Collections.Generic.IComparer<LineSegment6> GetYComparer()
    {
        return LineSegment6.yThenXComparer;
    }

    internal float GetWidth()
    {
        return this.width;
    }

    internal void SetWidth(float value)
    {
        this.width = value;
    }

    /// <summary>
    /// Compares the primary values with exact float equality and consults the secondary values only
    /// on a tie, returning -1, 0 or 1. Example: primaries 3 and 3 with secondaries 1 and 2 return
    /// -1.
    /// </summary>
    public static int CompareLexicographic(float primaryFirst, float primarySecond, float secondaryFirst, float secondarySecond)
    {
        if (primaryFirst.Equals(primarySecond))
        {
            if (secondaryFirst < secondarySecond)
            {
                return -1;
            }

            return secondaryFirst > secondarySecond ? 1 : 0;
        }

        if (primaryFirst < primarySecond)
        {
            return -1;
        }

        return 1;
    }

    /// <summary>
    /// Orders segments by start X, then by the upper end's Y.
    /// </summary>
    private sealed class XThenYComparer : System.Collections.Generic.IComparer<LineSegment6>
    {
        public int Compare(LineSegment6 first, LineSegment6 second)
        {
            return LineSegment6.CompareLexicographic(first.GetStart().X, second.GetStart().X, first.GetTopEnd().Y, second.GetTopEnd().Y);
        }
    }

    /// <summary>
    /// Orders segments by start Y, then by the left end's X.
    /// </summary>
    internal sealed class YThenXComparer : System.Collections.Generic.IComparer<LineSegment6>
    {
        public int Compare(LineSegment6 first, LineSegment6 second)
        {
            return LineSegment6.CompareLexicographic(first.GetStart().Y, second.GetStart().Y, first.GetLeftEnd().X, second.GetLeftEnd().X);
        }
    }
}
