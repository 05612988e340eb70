using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// CSS property <c>column-rule-width</c>.
/// </summary>
internal struct ColumnRuleWidth : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ColumnRuleWidth>
{
    #region Fields

    /// <summary>
    /// CSS property name <c>column-rule-width</c>.
    /// </summary>
    public const string Name = "column-rule-width";

    private readonly byte type;
    private readonly ClipValue hand;

    #endregion

    #region Constructors

    private ColumnRuleWidth(byte type)
    {
        this.type = type;
        hand = ClipValue.Auto;
    }

    private ColumnRuleWidth(ClipValue type)
    {
        this.type = 0;
        hand = type;
    }

    #endregion

    #region Defaults

    /// <summary>
    /// Represents <c>column-rule-width</c> property initial value.
    /// </summary>
    public static readonly ColumnRuleWidth Initial = new ColumnRuleWidth(ClipValue.Auto);

    /// <summary>
    /// Represents <c>column-rule-width</c> property value <c>auto</c>.
    /// </summary>
    public static readonly ColumnRuleWidth Auto = new ColumnRuleWidth(ClipValue.None);

    /// <summary>
    /// Represents <c>column-rule-width</c> property value <c>unset</c>.
    /// </summary>
    public static readonly ColumnRuleWidth Unset = new ColumnRuleWidth(ClipValue.Initial);

    /// <summary>
    /// Represents <c>column-rule-width</c> property value <c>thin</c>.
    /// </summary>
    public static readonly ColumnRuleWidth Thin = new ColumnRuleWidth((byte)1);

    /// <summary>
    /// Represents <c>column-rule-width</c> property value <c>medium</c>.
    /// </summary>
    public static readonly ColumnRuleWidth Medium = new ColumnRuleWidth((byte)2);

    /// <summary>
    /// Represents <c>column-rule-width</c> property value <c>thick</c>.
    /// </summary>
    public static readonly ColumnRuleWidth Thick = new ColumnRuleWidth((byte)3);

    #endregion

    #region Properties

    public string GetPropertyName() { return Name; }

    public bool IsSerializable() { return false; }

    public ValueKind GetValueKind() { return ValueKind.Property; }

    /// <summary>
    /// Value of the property is initial value.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            if (type == 0)
                return hand.IsAuto();
            return false;
        }
    }

    public bool HasValue() { return type > 0; }


    /// <summary>
    /// Value of the property is a length.
    /// </summary>
    public bool IsLength()
    {
        if (type == 0)
            return hand.IsLength();
        return false;
    }

    /// <summary>
    /// Gets <see cref="Length"/> value of the property.
    /// </summary>
    /// <exception cref="System.InvalidOperationException"><see cref="IsLength"/> is not <c>true</c>.</exception>
    public Length GetLength()
    {
        if (IsLength())
            return hand.GetLength();
        throw new InvalidOperationException("Value of the property is not a Length!");
    }

    public string GetCssValue()
    {
        switch (type)
        {
            case 0:
                return hand.ToCss();
            case 1:
                return Native.Thin.PropertyValue;
            case 2:
                return Native.Medium.PropertyValue;
            case 3:
                return Native.Thick.PropertyValue;
            default:
                throw new InvalidOperationException(string.Format("Invalid @type \"{0}\".", type));
        }
    }

    #endregion

    #region Methods

    #region Public

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(Name, GetCssValue(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter w)
    {
        MarkupWriter.WriteAttribute(Name, GetCssValue(), options, w);
    }

    public bool Equals(ColumnRuleWidth other)
    {
        return type == other.type && hand == other.hand;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    public override bool Equals(object other)
    {
        if (other == null)
            return false;
        return other is ColumnRuleWidth && Equals((ColumnRuleWidth)other);
    }

    public override int GetHashCode()
    {
        return type.GetHashCode() * 397 ^ hand.GetHashCode();
    }

    public static bool operator ==(ColumnRuleWidth left, ColumnRuleWidth right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ColumnRuleWidth left, ColumnRuleWidth right)
    {
        return !left.Equals(right);
    }
    #endregion

    #region Static

    /// <summary>
    /// Creates a new instance of the <c>column-rule-width</c> property with provided <paramref name="value"/> as property value.
    /// </summary>
    /// <param name="value">Custom value.</param>
    public static ColumnRuleWidth FromValue(ClipValue value)
    {
        return new ColumnRuleWidth(value);
    }

    /// <summary>
    /// Creates a new instance of the <c>column-rule-width</c> property with provided length as property value.
    /// </summary>
    /// <param name="length">Custom length.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="length"/> is negative.</exception>
    public static ColumnRuleWidth FromLength(Length length)
    {
        if (length.IsNegative)
            throw new ArgumentOutOfRangeException("length");
        return new ColumnRuleWidth(ClipValue.FromLength(length));
    }

    #endregion

    #endregion
}
