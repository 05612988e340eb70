/*
 * A mutable value-type rectangle that wraps a RectangleF and offers get/set methods, conversions
 * to and from point and size types, and geometry operations that hand off to RectangleF. Because
 * it is a struct, the setters and the instance Inflate, Intersect and Offset change only the copy
 * they are called on, while the static forms return new values.
 */
using System.Drawing;

internal struct FloatRect
{
    private RectangleF rect;

    internal FloatRect(RectangleF a)
    {
        rect = a;
    }

    public FloatRect(float a, float b, float c, float d)
    {
        rect = new RectangleF(a, b, c, d);
    }

    public FloatRect(PointValue4 a, FloatSize b)
    {
        rect = new RectangleF(a.cepb(), b.dnxr());
    }

    /// <summary>
    /// The default value, with X, Y, Width and Height all zero.
    /// </summary>
    public static readonly FloatRect Empty = default;

    internal RectangleF ToRectangleF()
    {
        return rect;
    }

    public static FloatRect FromLTRB(float a, float b, float c, float d)
    {
        // Takes edges, not a size: FromLTRB(1, 2, 5, 7) gives X 1, Y 2, Width 4 and Height 5.
        FloatRect result = new FloatRect(RectangleF.FromLTRB(a, b, c, d));
        return result;
    }

    public PointValue4 GetLocation()
    {
        PointValue4 result = new PointValue4(rect.Location);
        return result;
    }

    public void SetLocation(PointValue4 a)
    {
        rect.X = a.cepe();
        rect.Y = a.cepg();
    }

    public FloatSize GetSize()
    {
        FloatSize result = new FloatSize(rect.Width, rect.Height);
        return result;
    }

    public void SetSize(FloatSize a)
    {
        rect.Width = a.dnxu();
        rect.Height = a.dnxw();
    }

    public float GetX()
    {
        float x = rect.X;
        return x;
    }

    public void SetX(float a)
    {
        rect.X = a;
    }

    public float GetY()
    {
        float y = rect.Y;
        return y;
    }

    public void SetY(float a)
    {
        rect.Y = a;
    }

    public float GetWidth()
    {
        float width = rect.Width;
        return width;
    }

    public void SetWidth(float a)
    {
        rect.Width = a;
    }

    public float GetHeight()
    {
        float height = rect.Height;
        return height;
    }

    public void SetHeight(float a)
    {
        rect.Height = a;
    }

    public float GetLeft()
    {
        float x = rect.X;
        return x;
    }

    public float GetTop()
    {
        float y = rect.Y;
        return y;
    }

    public float GetRight()
    {
        // The right edge is X plus Width, so X 3 and Width 4 give 7, and a negative width puts it
        // left of X.
        float result = rect.X + rect.Width;
        return result;
    }

    public float GetBottom()
    {
        float result = rect.Y + rect.Height;
        return result;
    }

    public bool IsEmpty()
    {
        bool isEmpty = rect.IsEmpty;
        return isEmpty;
    }

    public override bool Equals(object a)
    {
        bool result;
        if (a is FloatRect other)
        {
            // Compares the four floats exactly, with no tolerance, so rectangles built by separate
            // arithmetic can differ only by rounding and still be unequal.
            result = (other.ToRectangleF().X == rect.X && other.ToRectangleF().Y == rect.Y && other.ToRectangleF().Width == rect.Width && other.ToRectangleF().Height == rect.Height);
        }
        else
        {
            result = false;
        }
        return result;
    }

    public static bool operator ==(FloatRect a, FloatRect b)
    {
        return a.ToRectangleF() == b.ToRectangleF();
    }

    public static bool operator !=(FloatRect a, FloatRect b)
    {
        return !(a == b);
    }

    /// <summary>
    /// Returns the copy boxed as object, so callers must cast it back to FloatRect.
    /// </summary>
    public object Clone()
    {
        return new FloatRect(rect);
    }

    public bool Contains(float a, float b)
    {
        // RectangleF.Contains counts the right and bottom edges as outside, so a point at exactly
        // X plus Width is not contained.
        return rect.Contains(a, b);
    }

    public bool Contains(PointValue4 a)
    {
        return Contains(a.cepe(), a.cepg());
    }

    public bool Contains(FloatRect a)
    {
        return rect.Contains(a.ToRectangleF());
    }

    public override int GetHashCode()
    {
        int hashCode = rect.GetHashCode();
        return hashCode;
    }

    public void Inflate(float a, float b)
    {
        // Grows each side by the given amount, so the width grows by twice a: a rectangle 10 wide
        // inflated by 2 becomes 14 wide, with X moved 2 to the left.
        rect.Inflate(a, b);
    }

    public void Inflate(FloatSize a)
    {
        Inflate(a.dnxu(), a.dnxw());
    }

    public static FloatRect Inflate(FloatRect a, float b, float c)
    {
        FloatRect result = new FloatRect(RectangleF.Inflate(a.ToRectangleF(), b, c));
        return result;
    }

    public void Intersect(FloatRect a)
    {
        // Replaces this rectangle with the overlap, and when there is no overlap the result is
        // empty.
        rect.Intersect(a.ToRectangleF());
    }

    public static FloatRect Intersect(FloatRect a, FloatRect b)
    {
        FloatRect result = new FloatRect(RectangleF.Intersect(a.ToRectangleF(), b.ToRectangleF()));
        return result;
    }

    public bool IntersectsWith(FloatRect a)
    {
        bool result = rect.IntersectsWith(a.ToRectangleF());
        return result;
    }

    public static FloatRect Union(FloatRect a, FloatRect b)
    {
        // Gives the smallest rectangle that covers both inputs, including any gap between them.
        FloatRect result = new FloatRect(RectangleF.Union(a.ToRectangleF(), b.ToRectangleF()));
        return result;
    }

    public void Offset(PointValue4 a)
    {
        // Reads the coordinates through cepb(), while SetLocation and Contains read them through
        // cepe() and cepg().
        Offset(a.cepb().X, a.cepb().Y);
    }

    public void Offset(float a, float b)
    {
        rect.Offset(a, b);
    }

    public override string ToString()
    {
        string result = rect.ToString();
        return result;
    }
}
