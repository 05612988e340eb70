/*
 * Mutable integer rectangle stored as left, top, width and height. The edge setters move one side
 * while the opposite side stays fixed. The containment tests treat right and bottom as exclusive,
 * and equality compares all four fields by value.
 */
using System.Globalization;
using System.Reflection.Emit;

internal struct IntRect
{
    private int height, width, left, top;
    public IntRect(int a, int b, int c, int d)
    {
        left = a;
        top = b;
        width = c;
        height = d;
    }

    internal static readonly string FormatString = StringDecoder2.GetString(1580339712);
    internal static IntRect CreateEmpty()
    {
        IntRect a;
        // The default constructor leaves every field zero, so the result satisfies IsZeroOrigin.
        a = new IntRect();
        return a;
    }

    internal int GetLeft()
    {
        return left;
    }

    internal void SetLeft(int a)
    {
        left = a;
    }

    internal int GetTop()
    {
        return top;
    }

    internal void SetTop(int a)
    {
        top = a;
    }

    internal int GetWidth()
    {
        return width;
    }

    internal void SetWidth(int a)
    {
        width = a;
    }

    internal int GetHeight()
    {
        return height;
    }

    internal void SetHeight(int a)
    {
        height = a;
    }

    internal int GetLeftEdge()
    {
        return left;
    }

    internal void SetLeftEdge(int a)
    {
        // Moving the left edge keeps the right edge fixed. With left 10, width 30 and a of 15, b
        // is 5, giving left 15 and width 25, and the right edge stays at 40.
        int b = a - left;
        left = a;
        width -= b;
    }

    internal int GetTopEdge()
    {
        return top;
    }

    internal void SetTopEdge(int a)
    {
        // Same as SetLeftEdge on the vertical axis, so the bottom edge stays put.
        int b = a - top;
        top = a;
        height -= b;
    }

    internal int GetRight()
    {
        return GetLeft() + GetWidth();
    }

    internal void SetRight(int a)
    {
        // Only the width changes, so the left edge stays fixed. With left 10 and width 30, a
        // target of 50 gives b 20 and width 50.
        int b = a - GetRight();
        width += b;
    }

    internal int GetBottom()
    {
        return GetTop() + GetHeight();
    }

    internal void SetBottom(int a)
    {
        int b = a - GetBottom();
        height += b;
    }

    internal bool IsZeroOrigin()
    {
        if (height == 0 &&
            width == 0 &&
            left == 0)
        {
            return top == 0;
        }

        return false;
    }

    internal bool HasPositiveSize()
    {
        // Requires positive width and height, and also that the right and bottom edges lie past
        // zero.
        if (height > 0 &&
            width > 0 &&
            left + width > 0)
        {
            return top + height > 0;
        }

        return false;
    }

    public static bool operator ==(IntRect a, IntRect b)
    {
        return a.GetLeft() == b.GetLeft() &&
               a.GetTop() == b.GetTop() &&
               a.GetWidth() == b.GetWidth() &&
               a.GetHeight() == b.GetHeight();
    }

    public static bool operator !=(IntRect a, IntRect b)
    {
        return !(a == b);
    }

    public static IntRect FromLtrb(int a, int b, int c, int d)
    {
        return new IntRect(a,
            b,
            c - a,
            d - b);
    }

    public bool Contains(int a, int b)
    {
        // Half-open test: a point on the left or top edge is inside, but one on the right or
        // bottom edge is not. For left 0 and width 10, x 10 is outside.
        if (GetLeft() <= a &&
            a < GetLeft() + GetWidth() &&
            GetTop() <= b)
        {
            return b < GetTop() + GetHeight();
        }

        return false;
    }

    public bool Contains(IntRect a)
    {
        // Edges may coincide, so a rectangle contains itself.
        if (GetLeft() <= a.GetLeft() &&
            a.GetLeft() + a.GetWidth() <= GetLeft() + GetWidth() &&
            GetTop() <= a.GetTop())
        {
            return a.GetTop() + a.GetHeight() <= GetTop() + GetHeight();
        }

        return false;
    }

    public void Normalize()
    {
        // Flips a negative size so the same area gets a non-negative width and height. For
        // example, left 10 with width -4 becomes left 6 with width 4.
        if (width < 0)
        {
            left += width;
            width = -width;
        }

        if (height < 0)
        {
            top += height;
            height = -height;
        }
    }/// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>

    public override bool Equals(object a)
    {
        if (!(a is IntRect))
        {
            return false;
        }

        IntRect b = (IntRect)a;
        if (b.GetLeft() == GetLeft() &&
            b.GetTop() == GetTop() &&
            b.GetWidth() == GetWidth())
        {
            return b.GetHeight() == GetHeight();
        }

        return false;
    }

    public override int GetHashCode()
    {
        // Mixes top, width and height with copies shifted by 13, 26 and 7 bits before combining
        // them by XOR. This keeps equal values in different fields from simply cancelling.
        int a = GetLeft() ^
                 ((GetTop() << 13) |
                 (GetTop() >> 19)) ^
                  ((GetWidth() << 26) |
                 (GetWidth() >> 6)) ^
                 ((GetHeight() << 7) |
                 (GetHeight() >> 25));
        return a;
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.CurrentCulture,
            FormatString,
            left,
            top,
            width,
            height);
    }
}
