/*
 * Models a text decoration style as a struct over one byte code, with four static instances.
 * Equality, hashing and both operators compare only that byte.
 */
using System;

internal struct TextDecorationStyle : IEquatable<TextDecorationStyle>
{
    /// <summary>
    /// Code from 0 to 3; default(TextDecorationStyle) holds 0 and equals Solid.
    /// </summary>
    private readonly byte types;

    private TextDecorationStyle(byte types)
    {
        this.types = types;
    }

    public static readonly TextDecorationStyle Solid = new TextDecorationStyle(types: 0);

    public static readonly TextDecorationStyle Dashed = new TextDecorationStyle(types: 1);

    public static readonly TextDecorationStyle Dotted = new TextDecorationStyle(types: 2);

    public static readonly TextDecorationStyle Double = new TextDecorationStyle(types: 3);

    public bool Equals(TextDecorationStyle other)
    {
        return this.types == other.types;
    }

    public override bool Equals(object obj)
    {
        if (obj is TextDecorationStyle)
        {
            // Unboxes the argument and compares in reverse order, which gives the same result
            // because only the byte is compared.
            return ((TextDecorationStyle) obj).Equals(this);
        }
        return false;
    }

    public override int GetHashCode()
    {
        return types.GetHashCode();
    }

    public static bool operator ==(TextDecorationStyle left, TextDecorationStyle right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(TextDecorationStyle left, TextDecorationStyle right)
    {
        return !left.Equals(right);
    }
}
