/*
 * Models the text-transform keywords as a struct over one byte code, with eight static instances.
 * Equality, hashing and both operators compare only that byte. TryFromKeyword maps keyword text to
 * an instance. Only five keywords map: FullSizeKana, Reserved6 and Reserved7 are never returned
 * from keyword text.
 */
using System;

internal struct TextTransform : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<TextTransform>
{
    public const string Name = "text-transform";

    public static readonly TextTransform None = new TextTransform(types: 0);

    public static readonly TextTransform Capitalize = new TextTransform(types: 1);

    public static readonly TextTransform Uppercase = new TextTransform(types: 2);

    public static readonly TextTransform Lowercase = new TextTransform(types: 3);

    public static readonly TextTransform FullWidth = new TextTransform(types: 4);

    public static readonly TextTransform FullSizeKana = new TextTransform(types: 5);

    public static readonly TextTransform Reserved6 = new TextTransform(types: 6);

    public static readonly TextTransform Reserved7 = new TextTransform(types: 7);

    /// <summary>
    /// Code from 0 to 7; default(TextTransform) holds 0 and so equals None.
    /// </summary>
    private readonly byte types;

    private TextTransform(byte types)
    {
        this.types = types;
    }

    public bool Equals(TextTransform other)
    {
        return this.types == other.types;
    }

    public override bool Equals(object obj)
    {
        if (Guard.ObjectIsNull(obj)) return false;

        // A boxed value of another struct with the same byte still gives false, because the type
        // test comes first.
        return obj is TextTransform && Equals((TextTransform)obj);
    }

    public override int GetHashCode()
    {
        return types.GetHashCode();
    }

    public static bool operator ==(TextTransform left, TextTransform right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(TextTransform left, TextTransform right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Ignores case, so "UPPERCASE" returns Uppercase. Unmatched or null input returns null, and
    /// the caller must handle that.
    /// </summary>
    public static TextTransform? TryFromKeyword(string keyword)
    {
        if (@"none".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return None;
        }

        if (@"capitalize".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Capitalize;
        }

        if (@"uppercase".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Uppercase;
        }

        if (@"lowercase".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Lowercase;
        }

        if (@"full-width".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return FullWidth;
        }

        // Any text matching none of the five checks above ends here.
        return null;
    }
}
