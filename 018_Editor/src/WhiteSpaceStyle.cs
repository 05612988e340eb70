/*
 * Represents a white-space value as a byte from 0 to 7, with one shared instance per value, and
 * maps each value to CSS text through resolved string ids. Value 0 is the default and is also what
 * default(WhiteSpaceStyle) holds. Values 5 to 7 count as keywords and resolve through the same ids
 * as ExtraStyle's three keywords. TryFromKeyword reverses the mapping only for values 0 to 4 and
 * returns null for any other text, including the texts of 5 to 7.
 */
using System;
using System.IO;

/// <summary>
/// White-space mode value
/// </summary>
internal struct WhiteSpaceStyle : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<WhiteSpaceStyle>
{
    public const string Name = "white-space";

    /// <summary>
    /// The constructor is private and used only by the Mode fields, so only 0 to 7 occur, with 0
    /// also coming from default(WhiteSpaceStyle).
    /// </summary>
    private readonly byte value;

    private WhiteSpaceStyle(byte value)
    {
        this.value = value;
    }

    public static readonly WhiteSpaceStyle Mode0 = new WhiteSpaceStyle(0);
    public static readonly WhiteSpaceStyle Mode1 = new WhiteSpaceStyle(1);
    public static readonly WhiteSpaceStyle Mode2 = new WhiteSpaceStyle(2);
    public static readonly WhiteSpaceStyle Mode3 = new WhiteSpaceStyle(3);
    public static readonly WhiteSpaceStyle Mode4 = new WhiteSpaceStyle(4);
    public static readonly WhiteSpaceStyle Mode5 = new WhiteSpaceStyle(5);
    public static readonly WhiteSpaceStyle Mode6 = new WhiteSpaceStyle(6);
    public static readonly WhiteSpaceStyle Mode7 = new WhiteSpaceStyle(7);

    /// <summary>
    /// Gets the property name
    /// </summary>
    public string PropertyName()
    {
        return StringResolver.Resolve(-1069135960);
    }

    /// <summary>
    /// Gets whether the value is serializable
    /// </summary>
    public bool IsSerializable()
    {
        return true;
    }

    /// <summary>
    /// Gets the kind of the value
    /// </summary>
    public ValueKind Category()
    {
        // Reports ValueKind.None, unlike ExtraStyle, which reports BorderRadius.
        return ValueKind.None;
    }

    public bool IsDefault
    {
        get
        {
            return value == 0;
        }
    }

    /// <summary>
    /// Gets whether this value is one of the keyword modes
    /// </summary>
    public bool IsValueKeyword()
    {
        // True only for 5, 6 and 7: 4 fails the first test and 8 fails the second.
        return value >= 5 && !(value > 7);
    }

    /// <summary>
    /// Gets the CSS text of the value
    /// </summary>
    public string CssText()
    {
        // Each value has its own resolved id; the throwing branch cannot be reached through the
        // Mode fields.
        switch (value)
        {
            case 0:
                return StringResolver.Resolve(-1069146214);
            case 1:
                return StringResolver.Resolve(-1069109740);
            case 2:
                return StringResolver.Resolve(-1069109721);
            case 3:
                return StringResolver.Resolve(-1069109699);
            case 4:
                return StringResolver.Resolve(-1069112882);
            case 5:
                return StringResolver.Resolve(-1069031508);
            case 6:
                return StringResolver.Resolve(-1069031580);
            case 7:
                return StringResolver.Resolve(-1069031620);
            default:
                throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), value));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069135960), CssText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069135960), CssText(), options, writer);
    }

    public bool Equals(WhiteSpaceStyle other)
    {
        return value == other.value;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    public override bool Equals(object other)
    {
        // A null argument gives false before the type test.
        if (ValueValidator2.IsNull(other))
        {
            return false;
        }
        return other is WhiteSpaceStyle && Equals((WhiteSpaceStyle)other);
    }

    public override int GetHashCode()
    {
        // The hash uses only the byte, which matches Equals comparing only value.
        return value.GetHashCode();
    }

    public static bool operator ==(WhiteSpaceStyle left, WhiteSpaceStyle right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(WhiteSpaceStyle left, WhiteSpaceStyle right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Texts are compared case-insensitively against the CssText ids for 0 to 4, in that order; the
    /// nullable result lets callers tell unknown text apart from Mode0.
    /// </summary>
    public static WhiteSpaceStyle? TryFromKeyword(string keyword)
    {
        if (StringResolver.Resolve(-1069146214).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Mode0;
        }
        if (StringResolver.Resolve(-1069109740).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Mode1;
        }
        if (StringResolver.Resolve(-1069109721).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Mode2;
        }
        if (StringResolver.Resolve(-1069109699).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Mode3;
        }
        if (StringResolver.Resolve(-1069112882).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Mode4;
        }
        return default(WhiteSpaceStyle?);
    }
}
