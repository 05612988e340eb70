/*
 * Encodes a list-style-position value as one byte: 0 and 1 for the two positions, 2–4 for the
 * global keywords. CssText maps each code to its text and throws for anything else, and Serialize
 * and SerializeTo wrap that text as an attribute. TryFromKeyword parses only the two position
 * keywords. Equality and hashing use the byte alone.
 */
using System;
using System.IO;

using V = ListStylePosition;

internal struct ListStylePosition : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ListStylePosition>
{
    public const string Name = "list-style-position";

    private readonly byte m_value;

    private ListStylePosition(byte value)
    {
        m_value = value;
    }

    #region Values
    public static readonly V Inside = new V(0b00000000); // [default]
    public static readonly V Outside = new V(0b00000001);
    public static readonly V Initial = new V(0b00000010);
    public static readonly V Inherit = new V(0b00000011);
    public static readonly V Unset = new V(0b00000100);
    #endregion

    public string PropertyName => StringResolver.bsm(-1069136481);

    public bool IsSerializable => true;

    public ValueKind CssPropertyKind => ValueKind.ListStylePosition;

    public bool IsDefault => m_value == 0;

    /// <summary>
    /// This equals 2 &lt;= m_value &lt;= 4: Outside (1) gives false and Unset (4) gives true.
    /// </summary>
    public bool IsKeyword => m_value >= 2 && !(m_value > 4);

    public string CssText
    {
        get
        {
            switch (m_value)
            {
                case 0b00000000:
                    return StringResolver.bsm(-1069107626);
                case 0b00000001:
                    return StringResolver.bsm(-1069107616);
                case 0b00000010:
                    return StringResolver.bsm(-1069031508);
                case 0b00000011:
                    return StringResolver.bsm(-1069031580);
                case 0b00000100:
                    return StringResolver.bsm(-1069031620);
                default:
                    throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), m_value));
            }
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069136481), CssText, options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.bsm(-1069136481), CssText, options, writer);
    }

    public bool Equals(V other)
    {
        return this.m_value == other.m_value;
    }

    /// <summary>
    /// The argument is boxed and passed to Equals(object), so an IOptionalValue of another type
    /// compares unequal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => Equals((object)other);

    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
        // The type test comes before the unboxing cast, so another value type returns false
        // instead of throwing.
        return obj is V && Equals((V) obj);
    }

    public override int GetHashCode()
    {
        return this.m_value.GetHashCode();
    }

    public static bool operator ==(V lhs, V rhs) => lhs.Equals(rhs);

    public static bool operator !=(V lhs, V rhs) => !lhs.Equals(rhs);

    public static V? TryFromKeyword(string input)
    {
        // Input is compared case-insensitively with each position's own CssText, so any casing of
        // either keyword matches.
        if (Inside.CssText.Equals(input, StringComparison.OrdinalIgnoreCase))
            return Inside;
        if (Outside.CssText.Equals(input, StringComparison.OrdinalIgnoreCase))
            return Outside;

        // Initial, Inherit, Unset and any unknown text all give null.
        return null;
    }
}
