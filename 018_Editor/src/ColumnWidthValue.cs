/*
 * Encodes column-width as a kind byte plus a CssValue length: 0 is Auto, 1 an explicit length, 2
 * Inherit, 3 Initial and 4 Unset. Equality and hashing use both fields.
 */
using System;

internal readonly partial struct ColumnWidthValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<ColumnWidthValue>
{
    readonly byte kind;
    readonly CssValue length;

    ColumnWidthValue(byte width)
    {
        kind = width;
        length = default(CssValue);
    }

    /// <summary>
    /// This constructor always sets kind 1, so a length can never compare equal to a keyword
    /// instance.
    /// </summary>
    ColumnWidthValue(CssValue length)
    {
        kind = 1;
        this.length = length;
    }

    public static readonly ColumnWidthValue Auto = new ColumnWidthValue(0);
    public static readonly ColumnWidthValue Inherit = new ColumnWidthValue(2);
    public static readonly ColumnWidthValue Initial = new ColumnWidthValue(3);
    public static readonly ColumnWidthValue Unset = new ColumnWidthValue(4);

    public const string Name = "column-width";

    public bool Equals(ColumnWidthValue other)
    {
        return kind == other.kind && length == other.length;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(obj, null))
        {
            return false;
        }

        return obj is ColumnWidthValue && Equals((ColumnWidthValue)obj);
    }

    public override int GetHashCode()
    {
        // Multiplication binds before XOR. For Inherit this gives (2 * 397) ^ the hash of the
        // default length, that is 794 ^ that hash.
        return kind.GetHashCode() * 397 ^ length.GetHashCode();
    }

    public static bool operator ==(ColumnWidthValue left, ColumnWidthValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ColumnWidthValue left, ColumnWidthValue right)
    {
        return !left.Equals(right);
    }
}
