/*
 * Models an axis-aligned rectangle as four double corner coordinates plus an emptiness flag. It
 * converts to and from System.Drawing rectangles, a comma-separated string and a four-number PDF
 * record, and it answers geometric queries such as containment and intersection. Those queries
 * read LLX/LLY/URX/URY and expect the lower-left values not to exceed the upper-right ones.
 * OrderCoords restores that order and is called by the normalizing constructor, SetIntersection
 * and ContainsRotated. The setters, MoveBy, both Rotate overloads and ClampCoordinates change the
 * instance in place, so changing a shared instance such as Empty affects every holder of it.
 */
using System;

namespace DraneZo;

public sealed partial class Rectangle : ICloneable
{
    private double _lowerLeftX;

    private double _lowerLeftY;

    private double _upperRightX;

    private double _upperRightY;

    /// <summary>
    /// Set only through the private constructor and read by IsEmpty; no setter, MoveBy or Rotate
    /// changes it.
    /// </summary>
    private bool _empty;

    private Rectangle(
        double lowerLeftX,
        double lowerLeftY,
        double upperRightX,
        double upperRightY,
        bool empty,
        bool normalize)
    {
        // Without normalization, reversed corners are rejected, while equal values (a zero-width
        // or zero-height rectangle) are accepted.
        if (!normalize)
        {
            if (lowerLeftX > upperRightX)
            {
                throw new ArgumentException(StringDecoder.Decode(-1297542700));
            }

            if (lowerLeftY > upperRightY)
            {
                throw new ArgumentException(StringDecoder.Decode(-1297542782));
            }
        }

        _lowerLeftX  = lowerLeftX;
        _lowerLeftY  = lowerLeftY;
        _upperRightX = upperRightX;
        _upperRightY = upperRightY;
        _empty       = empty;
        // Normalization runs after all four fields are stored, so reversed input such as (5, 0, 2,
        // 3) becomes (2, 0, 5, 3) and does not throw.
        if (normalize)
        {
            OrderCoords();
        }
    }

    static Rectangle()
    {
        Empty   = new Rectangle(0, 0, 0, 0, true, true);
    }

    /// <summary>
    /// Math.Abs keeps the result non-negative even after a setter leaves LLX above URX: LLX 5 and
    /// URX 2 still give width 3.
    /// </summary>
    public double Width => Math.Abs(URX - LLX);

    public double Height => Math.Abs(URY - LLY);

    public double LLX
    {
        get => _lowerLeftX;
        // No ordering is enforced here, so containment checks can fail until OrderCoords runs.
        set => _lowerLeftX = value;
    }

    public double LLY
    {
        get => _lowerLeftY;
        set => _lowerLeftY = value;
    }

    public double URX
    {
        get => _upperRightX;
        set => _upperRightX = value;
    }

    public double URY
    {
        get => _upperRightY;
        set => _upperRightY = value;
    }

    /// <summary>
    /// All four min/max values are computed before any field is written, so the swap never reads a
    /// coordinate that was already overwritten.
    /// </summary>
    private void OrderCoords()
    {
        var llx = Math.Min(_lowerLeftX, _upperRightX);
        var lly = Math.Min(_lowerLeftY, _upperRightY);
        var urx = Math.Max(_lowerLeftX, _upperRightX);
        var ury = Math.Max(_lowerLeftY, _upperRightY);
        _lowerLeftX  = llx;
        _lowerLeftY  = lly;
        _upperRightX = urx;
        _upperRightY = ury;
    }

    public global::System.Drawing.Rectangle ToRect()
    {
        // The casts truncate toward zero, so LLX 1.7 becomes 1 and width 2.9 becomes 2.
        return new global::System.Drawing.Rectangle((int)LLX, (int)LLY, (int)Width, (int)Height);
    }

    internal global::System.Drawing.RectangleF ToRectangleF()
    {
        return new global::System.Drawing.RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
    }

    public static Rectangle FromRect(global::System.Drawing.Rectangle src)
    {
        // Left and Top become the lower-left corner, and Left+Width and Top+Height become the
        // upper-right corner.
        return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
    }

    public static Rectangle FromRect(global::System.Drawing.RectangleF src)
    {
        return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
    }

    internal AnnotationChangeRecord ToPdfObject(INodeInfo src)
    {
        var src2 = src;
        // The array order is lower-left x, lower-left y, upper-right x, upper-right y, which Parse
        // and ToString also use.
        IPdfObject[] obj = {
            new NumberValue(_lowerLeftX),
            new NumberValue(_lowerLeftY),
            new NumberValue(_upperRightX),
            new NumberValue(_upperRightY)
        };
        return new AnnotationChangeRecord(src2, obj);
    }

    public override string ToString()
    {
        // Invariant culture keeps '.' as the decimal separator whatever the thread culture is.
        return string.Format(global::System.Globalization.CultureInfo.InvariantCulture,
            StringDecoder.Decode(-1297967500), _lowerLeftX, _lowerLeftY, _upperRightX,
            _upperRightY);
    }

    public static Rectangle Parse(string value)
    {
        var invariantCulture = global::System.Globalization.CultureInfo.InvariantCulture;

        try
        {
            // Input such as "1.5,2,10,20" yields four invariant-culture numbers. Parts after the
            // fourth are ignored. A null value, fewer than four parts or any unparsable part ends
            // in the catch below.
            var strArray    = value.Split(',');
            var s           = strArray[0];
            var lowerLeftX  = double.Parse(s, invariantCulture);
            var s1          = strArray[1];
            var lowerLeftY  = double.Parse(s1, invariantCulture);
            var s2          = strArray[2];
            var upperRightX = double.Parse(s2, invariantCulture);
            var s3          = strArray[3];
            var upperRightY = double.Parse(s3, invariantCulture);
            return new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true);
        }
        catch (Exception)
        {
            throw new PdfException(StringDecoder.Decode(-1297542808));
        }
    }

    public static Rectangle Empty { get; }

    public static Rectangle Trivial => new Rectangle(0, 0, 0, 0, true);

    /// <summary>
    /// Compares exactly with zero and ignores the empty flag, so Empty, which is built from zeros,
    /// is also trivial.
    /// </summary>
    public bool IsTrivial => LLX == 0.0 && LLY == 0.0 && URX == 0.0 && URY == 0.0;

    public bool IsEmpty => _empty;

    public bool IsPoint => AnnotationFactory.NearlyEqual(LLX, URX) && AnnotationFactory.NearlyEqual(LLY, URY);

    public bool Equals(Rectangle other)
    {
        // Exact comparison of the four coordinates that ignores the empty flag; other must be
        // non-null.
        return LLX == other.LLX && LLY == other.LLY && URX == other.URX && URY == other.URY;
    }

    public bool NearEquals(Rectangle other, double delta)
    {
        // Uses strict less-than, so a delta of 0 always returns false.
        return Math.Abs(LLX - other.LLX) < delta && Math.Abs(LLY - other.LLY) < delta &&
               Math.Abs(URX - other.URX) < delta && Math.Abs(URY - other.URY) < delta;
    }

    /// <summary>
    /// Overlaps two closed ranges: (0, 5) with (3, 8) gives [3, 5], and (0, 2) with (3, 8) gives
    /// null.
    /// </summary>
    private double[] Overlaps(double firstMin, double firstMax, double secondMin, double secondMax)
    {
        var num = Math.Max(firstMin, secondMin);
        var num2 = Math.Min(firstMax, secondMax);
        if (num > num2)
        {
            return null;
        }

        return new[]
        {
            num, num2
        };
    }

    public Rectangle Intersect(Rectangle otherRect)
    {
        double lowerLeftX;
        var llx = lowerLeftX =  LLX > otherRect.LLX ? LLX : otherRect.LLX;
        double upperRightX;
        var urx = upperRightX =  URX < otherRect.URX ? URX : otherRect.URX;
        // X is checked first and Y is computed only if X overlaps. Touching edges give a
        // zero-width or zero-height result, not null. For example, [0,10]x[0,10] with
        // [5,15]x[5,15] gives [5,10]x[5,10].
        if (llx <= urx)
        {
            double lowerLeftY;
            var lly = lowerLeftY =  LLY > otherRect.LLY ? LLY : otherRect.LLY;
            double upperRightY;
            var ury = upperRightY =  URY < otherRect.URY ? URY : otherRect.URY;
            if (lly <= ury)
            {
                return new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true);
            }
        }

        return null;
    }

    public Rectangle Join(Rectangle otherRect)
    {
        double lowerLeftY;
        double upperRightX;
        if (otherRect == null)
        {
            // Returns this same instance, not a copy.
            return this;
        }

        // Reorders the argument's own coordinates in place before taking min/max; this rectangle
        // is not reordered.
        otherRect.OrderCoords();
        var llx = Math.Min(LLX, otherRect.LLX);
        var urx = upperRightX = Math.Max(URX, otherRect.URX);
        var num = Math.Min(LLY, otherRect.LLY);
        var lly = lowerLeftY = num;
        var ury = Math.Max(URY, otherRect.URY);
        return new Rectangle(llx, lly, urx, ury, true);
    }

    internal void SetIntersection(Rectangle otherRect)
    {
        {
            // Disjoint inputs give no null here. With X ranges [0,2] and [5,8], LLX becomes 5 and
            // URX becomes 2, and OrderCoords then turns that into [2,5], the gap between them.
            _lowerLeftX  = Math.Max(LLX, otherRect.LLX);
            _upperRightX = Math.Min(URX, otherRect.URX);
            _lowerLeftY  = Math.Max(LLY, otherRect.LLY);
            _upperRightY = Math.Min(URY, otherRect.URY);
            OrderCoords();
            return;
        }
    }

    public bool IsIntersect(Rectangle otherRect)
    {
        {
            // Uses closed comparisons, so rectangles that only share an edge or corner count as
            // intersecting.
            if (!(LLX > otherRect.URX) && !(URX < otherRect.LLX))
            {
                if (!(LLY > otherRect.URY) && !(URY < otherRect.LLY))
                {
                    return true;
                }
            }

            return false;
        }
    }

    public bool Contains(Point point, bool inclusive = false)
    {
        // Inclusive mode accepts points on the border; the other mode requires the point to be
        // strictly inside on all four sides.
        if (inclusive)
        {
            var x = point.X;
            double lowerLeftX;
            if (x >= (lowerLeftX = LLX) && point.X <= URX && point.Y >= LLY)
            {
                return point.Y <= URY;
            }

            return false;
        }

        return point.X > LLX && point.X < URX && point.Y > LLY && point.Y < URY;
    }

    public bool ContainsLine(double x1, double y1, double x2, double y2)
    {
        // A rectangle is convex, so if both endpoints are strictly inside, the whole segment is
        // too.
        if (ContainsPoint(x1, y1))
        {
            return ContainsPoint(x2, y2);
        }

        return false;
    }

    public bool ContainsPoint(double x, double y)
    {
        double lowerLeftX;
        if (x > (lowerLeftX = LLX) && x < URX)
        {
            double lowerLeftY;
            if (y > (lowerLeftY = LLY))
            {
                return y < URY;
            }

            return false;
        }

        return false;
    }

    public Point Center()
    {
        var num = (LLX + URX) / 2.0;
        var num3 = (LLY + URY) / 2.0;
        return new Point(num, num3);
    }

    internal bool ContainsRotated(Rectangle rect2, double angle)
    {
        // Orders this rectangle's corners in place first, because IncludesPoint assumes LLX <= URX
        // and LLY <= URY.
        OrderCoords();
        // The angle is in radians. A non-zero angle tests the four corners of rect2 after rotating
        // it about its lower-left corner: the anchor, the opposite corner, the end of the width
        // edge and the end of the height edge.
        if (!ByteMatcher.NearlyEqual(angle, 0, 0.0001))
        {
            if (IncludesPoint(rect2.LLX, rect2.LLY))
            {
                var lLX = rect2.LLX;
                var lLY = rect2.LLY;
                var llx = lLX + rect2.Width * Math.Cos(angle) - (rect2.Height * Math.Sin(angle));
                var lly1 = lLY + (rect2.Width * Math.Sin(angle)) + (rect2.Height * Math.Cos(angle));
                if (IncludesPoint(llx, lly1))
                {
                    llx  = lLX + rect2.Width * Math.Cos(angle);
                    lly1 = lLY + rect2.Width * Math.Sin(angle);
                    if (IncludesPoint(llx, lly1))
                    {
                        llx  = lLX - (rect2.Height * Math.Sin(angle));
                        lly1 = lLY + (rect2.Height * Math.Cos(angle));
                        if (IncludesPoint(llx, lly1))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        return ContainsRectangle(rect2);
    }

    internal bool ContainsRectangle(Rectangle rect2)
    {
        var num = rect2.URX;
        // IncludesPoint excludes the right and top edges, so with this as [0,10]x[0,10],
        // [0,5]x[0,5] is contained but [0,10]x[0,5] is not, because its corner (10,0) lies on the
        // excluded edge.
        if (IncludesPoint(num, rect2.URY) && IncludesPoint(rect2.URX, rect2.LLY) &&
            IncludesPoint(rect2.LLX, rect2.URY))
        {
            return IncludesPoint(rect2.LLX, rect2.LLY);
        }

        return false;
    }

    private bool IncludesPoint(double x, double y)
    {
        double lowerLeftX;
        // Half-open test: the left and bottom edges are inside, the right and top edges are
        // outside.
        if (x >= (lowerLeftX = LLX) && x < URX)
        {
            double lowerLeftY;
            if (y >= (lowerLeftY = LLY))
            {
                return y < URY;
            }

            return false;
        }

        return false;
    }

    public void Rotate(Rotation angle)
    {
        // For 90 and 270 the x and y of each corner are swapped (a transpose, not a rotation about
        // the center); any other value leaves the rectangle unchanged.
        if (angle == Rotation.on90 || angle == Rotation.on270)
        {
            var lowerLeftY  = _lowerLeftX;
            var llx         = _lowerLeftY;
            _lowerLeftX = llx;
            _lowerLeftY = lowerLeftY;
            var upperRightY = _upperRightX;
            var urx         = _upperRightY;
            _upperRightX = urx;
            _upperRightY = upperRightY;
        }
    }

    public void Rotate(int angle)
    {
        if (angle < 0 || angle > 360)
        {
            throw new ArgumentOutOfRangeException(StringDecoder.Decode(-1297542842), StringDecoder.Decode(-1297542835));
        }

        // Degrees are converted to radians, and the center and each new corner are rounded to 2
        // decimals. For [0,4]x[0,2] at 90 degrees, the center is (2,1) and the corners become LLX
        // 3, LLY 3, URX 1, URY -1, left unordered. At 0 degrees the same rectangle comes out with
        // LLX 4 and URX 0.
        var num    = angle * Math.PI / 180;
        var num2   = Math.Round((_lowerLeftX + _upperRightX) / 2.0, 2);
        var num3   = Math.Round((_lowerLeftY + _upperRightY) / 2.0, 2);
        var height = Height;
        var width  = Width;
        _lowerLeftX  = Math.Round(num2 + (width / 2.0 * Math.Cos(num)) + (height / 2.0 * Math.Sin(num)), 2);
        _lowerLeftY  = Math.Round(num3 - (height / 2.0 * Math.Cos(num)) + (width / 2.0 * Math.Sin(num)), 2);
        _upperRightX = Math.Round(num2 - (width / 2.0 * Math.Cos(num)) - (height / 2.0 * Math.Sin(num)), 2);
        _upperRightY = Math.Round(num3 + (height / 2.0 * Math.Cos(num)) - (width / 2.0 * Math.Sin(num)), 2);
    }

    public object Clone()
    {
        return new Rectangle(LLX, LLY, URX, URY, true);
    }

    public Point[] ToPoints()
    {
        // The corners go lower-left, upper-left, upper-right, lower-right.
        return new[]
        {
            new Point(LLX, LLY),
            new Point(LLX, URY),
            new Point(URX, URY),
            new Point(URX, LLY)
        };
    }

    internal static Rectangle FromBoundingBoxes(ICurveSet[] obj)
    {
        ICurveSet result = null;
        // Only the first non-null entry is used; later curve sets do not widen the box. An empty
        // array, or one with only nulls, gives Trivial.
        foreach (var p in obj)
        {
            if (p != null)
            {
                result = p;
                break;
            }
        }

        if (result == null)
        {
            return Trivial;
        }

        var llx = result.GetLeft();
        var lly = result.GetTop();
        var urx = result.GetRight();
        var ury = result.GetBottom();
        // Min/max put the corners in order whichever of top and bottom is the larger value.
        return new Rectangle(Math.Min(llx, urx), Math.Min(lly, ury), Math.Max(llx, urx), Math.Max(lly, ury), true);
    }

    internal static Rectangle FromPoints(Point[] points)
    {
        if (points.Length == 0)
        {
            return Trivial;
        }

        // Starts as a zero-size box at the first point and widens it point by point: (3,1) then
        // (0,4) gives [0,3]x[1,4].
        var num = new Rectangle(points[0].X, points[0].Y, points[0].X, points[0].Y, true);
        for (var i = 1; i < points.Length; i++)
        {
            if (points[i].X < num.LLX)
            {
                num.LLX = points[i].X;
            }

            if (points[i].X > num.URX)
            {
                num.URX = points[i].X;
            }

            if (points[i].Y < num.LLY)
            {
                num.LLY = points[i].Y;
            }

            if (points[i].Y > num.URY)
            {
                num.URY = points[i].Y;
            }

            continue;
        }

        return num;
    }

    internal double GetArea()
    {
        // Non-negative because Width and Height take absolute values.
        return Width * Height;
    }

    public void MoveBy(double dx, double dy)
    {
        _lowerLeftX  = LLX + dx;
        _lowerLeftY  = LLY + dy;
        _upperRightX = URX + dx;
        _upperRightY = URY + dy;
    }

    /// <summary>
    /// Clamps each coordinate into the signed 16-bit range, so 40000 becomes 32767. NaN passes
    /// unchanged because both comparisons are false for it.
    /// </summary>
    internal void ClampCoordinates()
    {
        _lowerLeftX  = ClampCoordinate(_lowerLeftX);
        _lowerLeftY  = ClampCoordinate(_lowerLeftY);
        _upperRightX = ClampCoordinate(_upperRightX);
        _upperRightY = ClampCoordinate(_upperRightY);
    }

    private double ClampCoordinate(double val)
    {
        if (val < -32768.0)
        {
            return -32768;
        }

        if (val > 32767.0)
        {
            return 32767;
        }

        return val;
    }
}
