/*
 * Immutable min-height CSS value. The kind byte stores 0 for an explicit length, 1 for auto and 2
 * to 4 for the content keywords, and the length matters only when kind is 0. Keyword instances
 * always carry a unitless zero, so equality and hashing can treat both fields the same way for
 * every kind. Create checks the length before wrapping it.
 */
using System;

struct MinHeight : ICssValue, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<MinHeight>
{
    public const string Name = "min-height";
    private readonly byte kind;
    private readonly GalnoRas.Editor.HtmlCss.Css.DataTypes.Length lengthValue;

    public string GetPropertyName() => StringResolver.Resolve(-1069046513);

    public bool IsSerializable() => false;

    public ValueKind GetValueKind() => ValueKind.MinHeight;

    private MinHeight(byte value)
    {
        kind = value;
        lengthValue = GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.UnitlessZero;
    }

    private MinHeight(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length length)
    {
        kind = 0;
        lengthValue = length;
    }

    /// <summary>
    /// Uses the byte constructor, so Length is kind 0 with a unitless zero, and that is the one
    /// state IsDefault reports as true.
    /// </summary>
    public static readonly MinHeight Length = new MinHeight(0);
    public static readonly MinHeight Auto = new MinHeight(1);
    public static readonly MinHeight MinContent = new MinHeight(2);
    public static readonly MinHeight MaxContent = new MinHeight(3);
    public static readonly MinHeight FitContent = new MinHeight(4);

    public bool IsDefault => kind == 0 ? lengthValue.IsUnitlessZero : false;

    /// <summary>
    /// Auto, kind 1, is not counted as a keyword here; only min-content, max-content and
    /// fit-content are.
    /// </summary>
    public bool IsKeyword() => kind >= 2 && kind <= 4;

    public bool IsLength() => kind == 0;

    /// <summary>
    /// Throws for every kind except 0.
    /// </summary>
    public GalnoRas.Editor.HtmlCss.Css.DataTypes.Length GetLength() => IsLength() ? lengthValue : throw new InvalidOperationException(StringResolver.Resolve(-1069121487));

    public string GetValueText()
    {
        switch (kind)
        {
            case 0: return lengthValue.SerializeDefault();
            case 1: return StringResolver.Resolve(-1069072309);
            case 2: return StringResolver.Resolve(-1069031508);
            case 3: return StringResolver.Resolve(-1069031580);
            case 4: return StringResolver.Resolve(-1069031620);

            default: throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), kind));
        }
    }

    public string Serialize(ISerializationOptions options) => MarkupWriter.SerializeAttribute(GetPropertyName(), GetValueText(), options);

    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer) => MarkupWriter.WriteAttribute(GetPropertyName(), GetValueText(), options, writer);

    public bool Equals(MinHeight other) => kind == other.kind && lengthValue == other.lengthValue;

    /// <summary>
    /// Passes the value to Equals(object), so it is true only for a boxed MinHeight.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => Equals(other);

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        return obj is MinHeight && Equals((MinHeight)obj);
    }

    public override int GetHashCode() => (kind.GetHashCode() * 397) ^ lengthValue.GetHashCode();

    public static bool operator ==(MinHeight a, MinHeight b) => a.Equals(b);

    public static bool operator !=(MinHeight a, MinHeight b) => !a.Equals(b);

    /// <summary>
    /// Negative lengths are rejected. A value with unit type 0 is allowed only when it is the
    /// unitless zero. Example: a unitless 0 is accepted, a unitless 5 throws, and 5 with a unit is
    /// wrapped.
    /// </summary>
    public static MinHeight Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length val)
    {
        if (val.IsNegative)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069106485), StringResolver.Resolve(-1069106496));
        }
        if (!val.IsUnitlessZero && val.UnitType == 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069106444));
        }
        return new MinHeight(val);
    }
}
