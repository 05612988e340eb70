/*
 * Immutable value pairing a one-byte kind with horizontal and vertical CssValue components,
 * created only through the private constructor; Default uses kind 0 with both components zero.
 * ToString turns the kind into one label per axis and formats those labels with the two values.
 * The other equality members and both operators all end in Equals(Border).
 */
using System;

internal partial struct Border : IEquatable<Border>, IBorder, IEquatable<IBorder>
{
    private readonly byte kind;

    private readonly CssValue horizontal;

    private readonly CssValue vertical;

    private Border(byte kind, CssValue horizontal, CssValue vertical)
    {
        this.kind = kind;
        this.horizontal = horizontal;
        this.vertical = vertical;
    }

    public static readonly Border Default = new Border(0, CssValue.Zero, CssValue.Zero);

    public override string ToString()
    {
        // An unset border prints one fixed string and skips both components.
        if (this.IsUnset())
        {
            return StringTable.Lookup(2080187943);
        }

        // Each axis label is a choice between two table strings, made separately by IsStart and
        // IsEnd.
        string horizontalSide = this.IsStart() ? StringTable.Lookup(2080165591) : StringTable.Lookup(2080134878);
        string verticalSide = this.IsEnd() ? StringTable.Lookup(2080187955) : StringTable.Lookup(2080134864);
        return string.Format(StringTable.Lookup(2080187964), horizontalSide, this.horizontal.ToString(), verticalSide, this.vertical.ToString());
    }

    public bool Equals(Border other)
    {
        return IsStart(this, other);
    }

    public bool Equals(IBorder other)
    {
        if (other == null)
        {
            return false;
        }
        else
        {
            return other is Border && this.Equals((Border)other);
        }
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        else
        {
            return obj is Border && this.Equals((Border)obj);
        }
    }

    public static bool operator ==(Border left, Border right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Border left, Border right)
    {
        return !left.Equals(right);
    }

    public override int GetHashCode()
    {
        // Multiplying by 397 before each XOR makes field order matter, so swapping the horizontal
        // and vertical values usually changes the hash.
        return ((this.kind.GetHashCode() * 397) ^ this.horizontal.GetHashCode()) * 397 ^ this.vertical.GetHashCode();
    }

    internal enum HorizontalDirection
    {
        FromLeftToRight = 0,
        FromRightToLeft = 1,
    }

    internal enum VerticalDirection : byte
    {
        FromTopToBottom = 0,
        FromBottomToTop = 1,
    }
}
