/*
 * Represents one of ten border line styles as a single byte, 0 for None through 9 for Outset, each
 * exposed as a static instance. GetKeyword turns the byte into a keyword resolved through
 * StringResolver, and Parse compares lowercased input against the same resolver ids, so both
 * directions share one set of ids. GetIndex and FromIndex convert to and from the raw byte.
 * Equality, hashing and both operators look only at that byte, and default(BorderStyle2) has byte
 * 0, so it equals None.
 */
using System;

internal struct BorderStyle2 : IEquatable<BorderStyle2>
{
    /// <summary>
    /// This byte is the only state. The static instances hold 0 through 9, and any copy compares
    /// equal to the static instance with the same byte.
    /// </summary>
    private readonly byte code;

    private BorderStyle2(byte code)
    {
        this.code = code;
    }

    public static readonly BorderStyle2 None = new BorderStyle2(0);

    public static readonly BorderStyle2 Hidden = new BorderStyle2(1);

    public static readonly BorderStyle2 Dotted = new BorderStyle2(2);

    public static readonly BorderStyle2 Dashed = new BorderStyle2(3);

    public static readonly BorderStyle2 Solid = new BorderStyle2(4);

    public static readonly BorderStyle2 Double = new BorderStyle2(5);

    public static readonly BorderStyle2 Groove = new BorderStyle2(6);

    public static readonly BorderStyle2 Ridge = new BorderStyle2(7);

    public static readonly BorderStyle2 Inset = new BorderStyle2(8);

    public static readonly BorderStyle2 Outset = new BorderStyle2(9);

    public bool IsNone()
    {
        return code == 0;
    }

    /// <summary>
    /// Each case resolves a fixed id. A byte outside 0–9, which no static instance has, throws
    /// InvalidOperationException with the byte formatted into the message.
    /// </summary>
    public string GetKeyword()
    {
        switch (code)
        {
            case 0:
                return StringResolver.Resolve(-1069024623);
            case 1:
                return StringResolver.Resolve(-1069105277);
            case 2:
                return StringResolver.Resolve(-1069109340);
            case 3:
                return StringResolver.Resolve(-1069109321);
            case 4:
                return StringResolver.Resolve(-1069109347);
            case 5:
                return StringResolver.Resolve(-1069109335);
            case 6:
                return StringResolver.Resolve(-1069113231);
            case 7:
                return StringResolver.Resolve(-1069113332);
            case 8:
                return StringResolver.Resolve(-1069027308);
            case 9:
                return StringResolver.Resolve(-1069113320);
            default:
                throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), code));
        }
    }

    /// <summary>
    /// Gives the same result and the same exception as GetKeyword, so ToString on an out-of-range
    /// byte throws instead of returning text.
    /// </summary>
    public override string ToString()
    {
        return GetKeyword();
    }

    public byte GetIndex()
    {
        return code;
    }

    public bool Equals(BorderStyle2 other)
    {
        return code == other.code;
    }

    /// <summary>
    /// Only a boxed BorderStyle2 can be equal; null and every other type give false.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (obj is BorderStyle2)
        {
            return Equals((BorderStyle2)obj);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return code.GetHashCode();
    }

    public static bool operator ==(BorderStyle2 left, BorderStyle2 right)
    {
        return left.code == right.code;
    }

    public static bool operator !=(BorderStyle2 left, BorderStyle2 right)
    {
        return !(left.code == right.code);
    }

    /// <summary>
    /// Blank input, as judged by StringHelpers.IsBlank, throws ArgumentException. Text matching
    /// none of the ten resolved keywords throws FormatException, so a caller gets either a valid
    /// style or an exception.
    /// </summary>
    public static BorderStyle2 Parse(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069113301), StringResolver.Resolve(-1069112365));
        }

        // Lowercasing with the invariant culture makes matching case-insensitive only against
        // keywords that resolve to lowercase text; the comparisons that follow are ordinal.
        string text = value.ToLowerInvariant();
        if (text == StringResolver.Resolve(-1069024623))
        {
            return None;
        }

        if (text == StringResolver.Resolve(-1069105277))
        {
            return Hidden;
        }

        if (text == StringResolver.Resolve(-1069109340))
        {
            return Dotted;
        }

        if (text == StringResolver.Resolve(-1069109321))
        {
            return Dashed;
        }

        if (text == StringResolver.Resolve(-1069109347))
        {
            return Solid;
        }

        if (text == StringResolver.Resolve(-1069109335))
        {
            return Double;
        }

        if (text == StringResolver.Resolve(-1069113231))
        {
            return Groove;
        }

        if (text == StringResolver.Resolve(-1069113332))
        {
            return Ridge;
        }

        if (text == StringResolver.Resolve(-1069027308))
        {
            return Inset;
        }

        if (text == StringResolver.Resolve(-1069113320))
        {
            return Outset;
        }

        throw new FormatException(StringResolver.Resolve(-1069112344));
    }

    /// <summary>
    /// This is the inverse of GetIndex: 4 gives Solid, and Solid.GetIndex() gives 4. A value of 10
    /// or higher throws InvalidOperationException rather than ArgumentOutOfRangeException.
    /// </summary>
    public static BorderStyle2 FromIndex(byte index)
    {
        switch (index)
        {
            case 0:
                return None;
            case 1:
                return Hidden;
            case 2:
                return Dotted;
            case 3:
                return Dashed;
            case 4:
                return Solid;
            case 5:
                return Double;
            case 6:
                return Groove;
            case 7:
                return Ridge;
            case 8:
                return Inset;
            case 9:
                return Outset;
            default:
                throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), index));
        }
    }
}
