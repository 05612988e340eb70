/*
 * Represents a line-height value as a small tagged struct. typeTag 0 is the empty default, 1
 * carries a Length, and 2, 3 and 4 are the inherit, initial and normal keywords. The tag decides
 * how the value serializes, which queries return true and whether GetLength may be called.
 * Equality and hashing combine the tag and the Length, so Empty and Normal differ even though both
 * serialize as "normal".
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct LineHeightValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<LineHeightValue>
{
    public const string Name = "line-height";

    private readonly byte typeTag;
    private readonly Length value;
    /// <summary>
    /// Keyword and empty instances store Length.UnitlessZero, so equality and hashing, which always
    /// include the Length, agree between instances with the same tag.
    /// </summary>
    private LineHeightValue(byte tag)
    {
        typeTag = tag;
        value = Length.UnitlessZero;
    }
    /// <summary>
    /// Private; FromLength is the public path and rejects negative lengths before getting here.
    /// </summary>
    private LineHeightValue(Length f)
    {
        typeTag = 1;
        value = f;
    }

    public static readonly LineHeightValue Empty = new LineHeightValue((byte)0);
    public static readonly LineHeightValue Inherited = new LineHeightValue((byte)2);
    public static readonly LineHeightValue Initial = new LineHeightValue((byte)3);
    public static readonly LineHeightValue Normal = new LineHeightValue((byte)4);

    [SpecialName]
    public string GetPropertyName() => @"line-height";
    [SpecialName]
    public bool IsSerializable() => true;
    [SpecialName]
    public ValueKind GetValueKind() => ValueKind.LineHeight;
    public bool IsDefault => typeTag == 0;

    [SpecialName]
    public bool IsKeyword() => typeTag >= 2 && typeTag <= 4;
    /// <summary>
    /// Only a tag-1 value can be unitless or a percentage; keyword and empty values return false
    /// here and in IsPercent.
    /// </summary>
    public bool IsUnitless()
    {
        if (typeTag == 1)
        {
            return value.UnitType == Length.Unit.Unitless;
        }

        return false;
    }

    public bool IsPercent()
    {
        if (typeTag == 1)
        {
            return value.UnitType == Length.Unit.Percent;
        }

        return false;
    }

    public Length GetLength()
    {
        // Any tag other than 1 throws, and the message includes the text SerializeDefault gives
        // for the current tag.
        if (typeTag != 1)
        {
            throw new InvalidOperationException(@"Type tag is not " + SerializeDefault());
        }
        return value;
    }
    [SpecialName]
    public string SerializeDefault()
    {
        switch (typeTag)
        {
            // The empty value serializes the same way as the normal keyword.
            case 0:
                return @"normal";
            case 1:
                return value.SerializeDefault();
            case 2:
                return @"inherit";
            case 3:
                return @"initial";
            case 4:
                return @"normal";
            default:
                throw new InvalidOperationException($"Invalid type tag {typeTag}.");
        }
    }
    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(@"line-height", SerializeDefault(), options);
    }
    public void SerializeTo(ISerializationOptions options, TextWriter tw)
    {
        MarkupWriter.WriteAttribute(@"line-height", SerializeDefault(), options, tw);
    }

    public bool Equals(LineHeightValue other)
    {
        return typeTag == other.typeTag
            && value == other.value;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue y)
    {
        // Boxes and goes through the object override, so only another LineHeightValue can compare
        // equal.
        return Equals((object)y);
    }
    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
            return false;
        return obj is LineHeightValue p && Equals(p);
    }
    public override int GetHashCode()
    {
        unchecked
        {
            int result = typeTag.GetHashCode();
            // Multiplying before the XOR mixes the tag hash with the Length hash; unchecked lets
            // the product wrap instead of throwing.
            result = result * 397 ^ value.GetHashCode();
            return result;
        }
    }
    public static bool operator ==(LineHeightValue p, LineHeightValue q)
    {
        return p.Equals(q);
    }
    public static bool operator !=(LineHeightValue p, LineHeightValue q)
    {
        return !p.Equals(q);
    }

    public static LineHeightValue FromLength(Length f)
    {
        // Zero is accepted; only negative lengths throw.
        if (f.IsNegative)
        {
            throw new ArgumentOutOfRangeException(nameof(f));
        }

        return new LineHeightValue(f);
    }
}
