/*
 * Holds the text-transform keyword as a byte: 0 to 4 for None, Capitalize, Uppercase, Lowercase
 * and FullWidth, and 5 to 7 for the global keywords Inherit, Initial and Unset. GetValueText
 * resolves each byte to its keyword, and Serialize and SerializeTo pass the resolved property name
 * with that text to MarkupWriter. Equality, the operators and hashing compare only the byte.
 * TryFromKeyword maps text back for the five non-global keywords.
 */
using System;
using System.IO;

internal struct TextTransform : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<TextTransform>
{
    public const string Name = "text-transform";

    private readonly byte code;

    private TextTransform(byte code)
    {
        this.code = code;
    }

    public static readonly TextTransform None = new TextTransform(0);

    public static readonly TextTransform Capitalize = new TextTransform(1);

    public static readonly TextTransform Uppercase = new TextTransform(2);

    public static readonly TextTransform Lowercase = new TextTransform(3);

    public static readonly TextTransform FullWidth = new TextTransform(4);

    public static readonly TextTransform Inherit = new TextTransform(5);

    public static readonly TextTransform Initial = new TextTransform(6);

    public static readonly TextTransform Unset = new TextTransform(7);

    /// <summary>
    /// Uses the same resolver id as the two serializers, so the reported and written names cannot
    /// drift apart.
    /// </summary>
    public string GetName()
    {
        return StringResolver.Resolve(-1069135886);
    }

    public bool IsSerializable() => true;

    public ValueKind GetDataType() => ValueKind.Keyword;

    /// <summary>
    /// True only for None, which is also default(TextTransform), so an uninitialized field reads as
    /// None.
    /// </summary>
    public bool IsDefault => code == 0;

    /// <summary>
    /// Example: Unset is 7, which is at least 5 and not above 7, so the result is true. FullWidth
    /// is 4 and fails the first test.
    /// </summary>
    public bool IsGlobalKeyword() => code >= 5 && !(code > 7);

    /// <summary>
    /// None uses the same resolver id as BorderStyle2.None, and the three global keywords use the
    /// same ids that CaptionSide and CssPropertyValue resolve. Any byte outside 0 to 7 throws
    /// InvalidOperationException.
    /// </summary>
    public string GetValueText()
    {
        switch (code)
        {
            case 0:
                return StringResolver.Resolve(-1069024623);
            case 1:
                return StringResolver.Resolve(-1069109459);
            case 2:
                return StringResolver.Resolve(-1069109444);
            case 3:
                return StringResolver.Resolve(-1069109556);
            case 4:
                return StringResolver.Resolve(-1069109540);
            case 5:
                return StringResolver.Resolve(-1069031508);
            case 6:
                return StringResolver.Resolve(-1069031580);
            case 7:
                return StringResolver.Resolve(-1069031620);
            default:
                throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), code));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069135886), GetValueText(), options);
    }

    /// <summary>
    /// The value text is computed as an argument before MarkupWriter runs, so an invalid byte
    /// throws before anything reaches the writer.
    /// </summary>
    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069135886), GetValueText(), options, writer);
    }

    public bool Equals(TextTransform other)
    {
        return code == other.code;
    }

    /// <summary>
    /// Goes through the object overload, so only a TextTransform with the same byte is equal; any
    /// other IOptionalValue gives false.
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

        if (obj is TextTransform)
        {
            return Equals((TextTransform)obj);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return code.GetHashCode();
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
    /// Matches ignoring case. The global keywords, unknown text and null all give null, so Inherit,
    /// Initial and Unset are never produced here.
    /// </summary>
    public static TextTransform? TryFromKeyword(string keyword)
    {
        if (StringResolver.Resolve(-1069024623).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return None;
        }

        if (StringResolver.Resolve(-1069109459).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Capitalize;
        }

        if (StringResolver.Resolve(-1069109444).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Uppercase;
        }

        if (StringResolver.Resolve(-1069109556).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Lowercase;
        }

        if (StringResolver.Resolve(-1069109540).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return FullWidth;
        }

        return null;
    }
}
