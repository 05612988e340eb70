/*
 * Holds the caption-side keyword as a byte: 0 for Top and 1 for Bottom, then 2–4 for the global
 * keywords Inherit, Initial and Unset. GetValueText resolves the byte to its keyword, and
 * Serialize and SerializeTo pass the resolved property name and that text to MarkupWriter.
 * Equality and hashing use only the byte, while TryFromKeyword accepts only the two side keywords.
 */
using System;
using System.IO;

internal struct CaptionSide : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<CaptionSide>
{
    public const string Name = "caption-side";

    private readonly byte code;

    private CaptionSide(byte code)
    {
        this.code = code;
    }

    public static readonly CaptionSide Top = new CaptionSide(0);

    public static readonly CaptionSide Bottom = new CaptionSide(1);

    public static readonly CaptionSide Inherit = new CaptionSide(2);

    public static readonly CaptionSide Initial = new CaptionSide(3);

    public static readonly CaptionSide Unset = new CaptionSide(4);

    /// <summary>
    /// Uses the same resolver id as both serializers, so the name reported and the name written are
    /// always identical.
    /// </summary>
    public string GetName()
    {
        return StringResolver.Resolve(-1069136783);
    }

    /// <summary>
    /// True only for Top, which is also what default(CaptionSide) holds.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            return code == 0;
        }
    }

    /// <summary>
    /// True for codes 2, 3 and 4. For example, Initial is 3, which is at least 2 and not above 4,
    /// while Bottom is 1 and fails the first test.
    /// </summary>
    public bool IsGlobalKeyword() => code >= 2 && !(code > 4);

    public bool IsSerializable() => true;

    public ValueKind GetDataType() => ValueKind.Keyword;

    public string GetValueText()
    {
        switch (code)
        {
            case 0:
                return StringResolver.Resolve(-1069049735);
            case 1:
                return StringResolver.Resolve(-1069049737);
            case 2:
                return StringResolver.Resolve(-1069031508);
            case 3:
                return StringResolver.Resolve(-1069031580);
            case 4:
                return StringResolver.Resolve(-1069031620);
            default:
                throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), code));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069136783), GetValueText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069136783), GetValueText(), options, writer);
    }

    public bool Equals(CaptionSide other)
    {
        return code == other.code;
    }

    /// <summary>
    /// Routed through the object overload, so any IOptionalValue other than a CaptionSide with the
    /// same byte compares unequal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
        {
            return false;
        }

        if (obj is CaptionSide)
        {
            return Equals((CaptionSide)obj);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return code.GetHashCode();
    }

    public static bool operator ==(CaptionSide left, CaptionSide right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CaptionSide left, CaptionSide right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Matches the two side keywords ignoring case. A global keyword, an unknown word or null
    /// returns null, because string.Equals with a null argument is false.
    /// </summary>
    public static CaptionSide? TryFromKeyword(string keyword)
    {
        if (StringResolver.Resolve(-1069049735).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Top;
        }

        if (StringResolver.Resolve(-1069049737).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Bottom;
        }

        return null;
    }
}
