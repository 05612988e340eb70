/*
 * Holds an immutable set of flags, two offsets, blur, spread and color. ToString renders them
 * through a format string and adds the optional parts only when present. Equals, GetHashCode and
 * both operators cover the same six fields, so equal values always hash alike.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Security.Cryptography;
using GalnoRas.Editor;

internal partial struct BoxStyle : System.IEquatable<BoxStyle>, IBorder, System.IEquatable<IBorder>
{
    private readonly byte flags;
    private readonly CssValue offsetX;
    private readonly CssValue offsetY;
    private readonly CssValue blur;
    private readonly CssValue spread;
    private readonly CssColor color;

    private BoxStyle(byte flags, CssValue offsetX, CssValue offsetY, CssValue blur, CssValue spread, CssColor color)
    {
        this.flags = flags;
        this.offsetX = offsetX;
        this.offsetY = offsetY;
        this.blur = blur;
        this.spread = spread;
        this.color = color;
    }

    public override string ToString()
    {
        // The two offsets are always written. The inset text, blur, spread and color each become
        // an empty slot when absent, and the last three share one separator prefix.
        return string.Format(StringTable.Lookup(2080189927), this.IsInset() ? StringTable.Lookup(2080189949) : string.Empty, offsetX.ToString(), offsetY.ToString(), HasBlur() ? StringTable.Lookup(2080126760) + blur.ToString() : string.Empty, HasSpread() ? StringTable.Lookup(2080126760) + spread.ToString() : string.Empty, HasColor() ? StringTable.Lookup(2080126760) + color.ToString() : string.Empty);
    }

    public bool Equals(BoxStyle other) { return flags == other.flags && offsetX == other.offsetX && offsetY == other.offsetY && blur == other.blur && spread == other.spread && color == other.color; }
    public bool Equals(IBorder other)
    {
        if (other == null) { return false; }

        return (other is BoxStyle) && Equals((BoxStyle)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null) { return false; }

        return (obj is BoxStyle) && Equals((BoxStyle)obj);
    }

    /// <summary>
    /// Folds each field hash in declaration order by multiplying by 397 and then XOR-ing. For
    /// example, flags 1 with every other hash 0 gives 1*397 ^ 0 = 397 after the first step.
    /// Products can pass the int range and wrap in an unchecked context.
    /// </summary>
    public override int GetHashCode() { return ((((flags.GetHashCode() * 397 ^ offsetX.GetHashCode()) * 397 ^ offsetY.GetHashCode()) * 397 ^ blur.GetHashCode()) * 397 ^ spread.GetHashCode()) * 397 ^ color.GetHashCode(); }

    public static bool operator ==(BoxStyle left, BoxStyle right) { return left.Equals(right); }
    public static bool operator !=(BoxStyle left, BoxStyle right) { return !left.Equals(right); }
}
