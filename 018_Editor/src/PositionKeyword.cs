/*
 * Models the position property's keyword as a one-byte kind, with values given only by the static
 * fields: five layout kinds (0–4) and three CSS-wide kinds (5–7). GetKeyword maps the kind to
 * resolved text. Serialize and SerializeTo pass that text to MarkupWriter as an attribute value
 * under the resolved property name. Equality and hashing depend on the kind alone, and
 * TryFromKeyword parses text back into a kind.
 */
using System;
using System.IO;

internal struct PositionKeyword : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<PositionKeyword>
{
    public const string Name = "position";
    /// <summary>
    /// Kinds 0 to 7 match the static fields in declaration order, so default(PositionKeyword)
    /// equals Static.
    /// </summary>
    private readonly byte kind;
    private PositionKeyword(byte kind)
    {
        this.kind = kind;
    }
    public static readonly PositionKeyword Static = new PositionKeyword(0);
    public static readonly PositionKeyword Relative = new PositionKeyword(1);
    public static readonly PositionKeyword Absolute = new PositionKeyword(2);
    public static readonly PositionKeyword Fixed = new PositionKeyword(3);
    public static readonly PositionKeyword Sticky = new PositionKeyword(4);
    public static readonly PositionKeyword Inherit = new PositionKeyword(5);
    public static readonly PositionKeyword Initial = new PositionKeyword(6);
    public static readonly PositionKeyword Unset = new PositionKeyword(7);
    public string GetPropertyName()
    {
        return StringResolver.bsm(-1069137293);
    }
    public bool IsSerializable()
    {
        // Returns false for every kind, whatever the Serialize methods below produce.
        return false;
    }
    public ValueKind DefaultValue()
    {
        // Returns the zero value of ValueKind and does not read kind.
        return default(ValueKind);
    }
    public bool IsDefault
    {
        get
        {
            // True for Static and for a default-constructed struct, since both hold kind 0.
            return kind == 0;
        }
    }
    public bool IsCssWideKeyword()
    {
        // Covers Inherit (5), Initial (6) and Unset (7), and the five layout kinds return false.
        return kind >= 5 && kind <= 7;
    }
    public string GetKeyword()
    {
        switch (kind)
        {
        case 0:
            return StringResolver.bsm(-1069105239);
        case 1:
            return StringResolver.bsm(-1069105244);
        case 2:
            return StringResolver.bsm(-1069105227);
        case 3:
            return StringResolver.bsm(-1069105338);
        case 4:
            return StringResolver.bsm(-1069105326);
        case 5:
            return StringResolver.bsm(-1069031508);
        case 6:
            return StringResolver.bsm(-1069031580);
        case 7:
            return StringResolver.bsm(-1069031620);
        default:
            // Reached only for a kind outside 0–7, a value none of the static fields hold, and the
            // message formats the raw byte.
            throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), kind));
        }
    }
    public string Serialize(ISerializationOptions options)
    {
        // This method and SerializeTo pass the same name, keyword and options: one returns a
        // string, the other streams to the writer.
        return MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069137293), GetKeyword(), options);
    }
    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.bsm(-1069137293), GetKeyword(), options, writer);
    }
    public bool Equals(PositionKeyword other)
    {
        return kind == other.kind;
    }
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // Goes through object.Equals, so null or a value that is not a PositionKeyword returns
        // false.
        return Equals((object)other);
    }
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        return obj is PositionKeyword && Equals((PositionKeyword)obj);
    }
    public override int GetHashCode()
    {
        // The hash comes from kind alone, matching Equals, so equal keywords hash alike.
        return kind.GetHashCode();
    }
    public static bool operator ==(PositionKeyword left, PositionKeyword right)
    {
        return left.Equals(right);
    }
    public static bool operator !=(PositionKeyword left, PositionKeyword right)
    {
        return !left.Equals(right);
    }
    public static PositionKeyword? TryFromKeyword(string keyword)
    {
        // Compares with ordinal rules, ignoring case, so any casing of a keyword's text matches.
        // Kinds are checked in order from 0 to 4.
        if (StringResolver.bsm(-1069105239).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return new PositionKeyword?(Static);
        }
        if (StringResolver.bsm(-1069105244).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return new PositionKeyword?(Relative);
        }
        if (StringResolver.bsm(-1069105227).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return new PositionKeyword?(Absolute);
        }
        if (StringResolver.bsm(-1069105338).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return new PositionKeyword?(Fixed);
        }
        if (StringResolver.bsm(-1069105326).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return new PositionKeyword?(Sticky);
        }
        // Returns null for unmatched or null input. The texts for kinds 5–7 are never tested, so
        // only Static through Sticky can come back.
        return default(PositionKeyword?);
    }
}
