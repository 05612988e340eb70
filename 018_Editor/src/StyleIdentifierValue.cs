/*
 * Wraps a StyleIdentifier as the -aw-style-name keyword value. Construction accepts only defined
 * enum members and refuses two specific ones. All equality goes through IsSameAs.
 */
using System;

using ZenbeMex;

internal readonly partial struct StyleIdentifierValue : IStyleNamed, IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>
{
    private readonly StyleIdentifier styleIdentifier;

    internal StyleIdentifierValue(StyleIdentifier value)
    {
        if (!Enum.IsDefined(value.GetType(), value))
        {
            throw new System.ComponentModel.InvalidEnumArgumentException(FontConstant.enp, (int)value, value.GetType());
        }
        // The values 4094 and 12287 are rejected here even though Enum.IsDefined accepted them.
        if ((int)value == 4094 || (int)value == 12287)
        {
            throw new ArgumentOutOfRangeException(StyleMessage.efk, (int)value, string.Format(StyleMessage.efl, value.ToString()));
        }

        styleIdentifier = value;
    }

    public const string Name = "-aw-style-name";

    public bool Equals(IKeywordValue2 other)
    {
        // Casting to object routes the check through Equals(object), where only a
        // StyleIdentifierValue can match.
        return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (Guard.IsNull(obj))
        {
            return false;
        }

        return (obj is StyleIdentifierValue && IsSameAs((StyleIdentifierValue)obj));
    }

    public override int GetHashCode()
    {
        // The enum's integer value is used directly as the hash.
        return (int)styleIdentifier;
    }

    public static bool operator ==(StyleIdentifierValue left, StyleIdentifierValue right)
    {
        return left.IsSameAs(right);
    }

    public static bool operator !=(StyleIdentifierValue left, StyleIdentifierValue right)
    {
        return !left.IsSameAs(right);
    }
}
