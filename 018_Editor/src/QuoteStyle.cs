/*
 * A closed set of three quote-style values stored as a byte, each mapped to a fixed text value
 * under one fixed key. Serialize and SerializeTo write that key with the value wrapped in the
 * quote character taken from the options. TryParse maps text back to a value, and equality,
 * hashing and the byte cast all compare or expose the code alone.
 */
using System;
using System.IO;

internal struct QuoteStyle : INamedValue, IStringSerializable, System.IEquatable<INamedValue>, System.IEquatable<QuoteStyle>
{
    private readonly byte code;
    /// <summary>
    /// The constructor is private, so only the three static instances exist; default(QuoteStyle)
    /// also has code 0 and equals Default.
    /// </summary>
    private QuoteStyle(byte value) { code = value; }

    public static readonly QuoteStyle Default = new QuoteStyle(0);
    public static readonly QuoteStyle Alternate = new QuoteStyle(1);
    public static readonly QuoteStyle Verbatim = new QuoteStyle(2);

    public string Serialize(ISerializationOptions options)
    {
        // Builds the whole output in one string through a resolved format, passing the key, the
        // options' quote type cast to char, and the value.
        return string.Format(StringResolver.Resolve(-1069097843), GetKey(), (char)options.GetQuoteType(), GetValue());
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        // Streams the key, a separator, the opening quote, the value and the closing quote in that
        // order, using the same quote char on both sides.
        writer.Write(GetKey());
        writer.Write(StringResolver.Resolve(-1069097833));
        writer.Write((char)options.GetQuoteType());
        writer.Write(GetValue());
        writer.Write((char)options.GetQuoteType());
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetKey()
    {
        return StringResolver.Resolve(-1069074058);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetValue()
    {
        switch (code)
        {
            case 0:
                return StringResolver.Resolve(-1069072309);
            case 1:
                return StringResolver.Resolve(-1069101048);
            case 2:
                return StringResolver.Resolve(-1069101050);
            default:
                // Reached only for a code outside 0 to 2; the offending code is formatted into the
                // message.
                throw new System.InvalidOperationException(System.String.Format(StringResolver.Resolve(-1069114007), code));
        }
    }

    public static explicit operator byte(QuoteStyle style)
    {
        return style.code;
    }

    public bool Equals(QuoteStyle other)
    {
        return code == other.code;
    }

    public override bool Equals(object other)
    {
        if (other == null)
            return false;
        else
            return other is QuoteStyle && Equals((QuoteStyle)other);
    }

    bool System.IEquatable<INamedValue>.Equals(INamedValue other)
    {
        return other is QuoteStyle && Equals((QuoteStyle)other);
    }

    public override int GetHashCode()
    {
        return code.GetHashCode();
    }

    public static bool operator ==(QuoteStyle left, QuoteStyle right) { return left.Equals(right); }

    public static bool operator !=(QuoteStyle left, QuoteStyle right) { return !left.Equals(right); }

    public static System.Nullable<QuoteStyle> TryParse(string text)
    {
        if (StringHelpers.IsBlank(text))
        {
            return default(System.Nullable<QuoteStyle>);
        }

        // The trimmed text is compared ordinal-ignore-case against the same resolved strings
        // GetValue returns, so GetValue output parses back to its own value; unmatched text gives
        // null.
        var trimmed = text.Trim();
        if (StringResolver.Resolve(-1069072309).Equals(trimmed, System.StringComparison.OrdinalIgnoreCase))
        {
            return Default;
        }

        if (StringResolver.Resolve(-1069101048).Equals(trimmed, System.StringComparison.OrdinalIgnoreCase))
        {
            return Alternate;
        }

        if (StringResolver.Resolve(-1069101050).Equals(trimmed, System.StringComparison.OrdinalIgnoreCase))
        {
            return Verbatim;
        }

        return default(System.Nullable<QuoteStyle>);
    }
}
