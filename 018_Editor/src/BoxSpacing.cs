/*
 * Four-sided box value with top, right, bottom and left parts plus an optional border radius. The
 * sides are readonly and set only in a constructor. The public constructor fills every side with
 * CssValue.Empty and leaves the radius null. ToString returns a fixed looked-up string when the
 * box is empty, and otherwise fills a format string with the four sides and the radius text.
 * Equality and both operators route through AreEqual.
 */
using System;

internal sealed partial class BoxSpacing : StyleValue, IBorder, IEquatable<IBorder>, IEquatable<BoxSpacing>
{
    private readonly CssValue top;
    private readonly CssValue right;
    private readonly CssValue bottom;
    private readonly CssValue left;
    private BorderRadius2 radius;

    public BoxSpacing()
    {
        top = right = bottom = left = CssValue.Empty;
        radius = null;
    }

    private BoxSpacing(CssValue top, CssValue right, CssValue bottom, CssValue left, BorderRadius2 radius)
    {
        this.top = top;
        this.right = right;
        this.bottom = bottom;
        this.left = left;
        this.radius = radius;
    }

    public override string ToString()
    {
        if (IsEmpty())
        {
            return StringTable.Lookup(2080187532);
        }
        // Radius text is added only when a radius exists and is not empty. Otherwise the fifth
        // format argument is an empty string.
        string radiusText = radius != null && !radius.IsEmpty()
            ? string.Concat(StringTable.Lookup(2080187551), radius.GetText())
            : string.Empty;
        return string.Format(StringTable.Lookup(2080187561), top.ToString(), right.ToString(), bottom.ToString(), left.ToString(), radiusText);
    }

    public bool Equals(BoxSpacing other)
    {
        return AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        // An object of another type becomes null here before it reaches AreEqual.
        BoxSpacing other = obj as BoxSpacing;
        return AreEqual(this, other);
    }

    public static bool operator ==(BoxSpacing a, BoxSpacing b)
    {
        return AreEqual(a, b);
    }

    public static bool operator !=(BoxSpacing a, BoxSpacing b)
    {
        return !AreEqual(a, b);
    }
}
