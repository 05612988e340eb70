using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Data structure for holding a keyword or a Length.
/// </summary>
internal readonly struct ClipValue: IEquatable<ClipValue>
{
    /// <summary>
    /// Tag meaning: 0 Auto, 1 None, 2 Initial, 3 length. The length field is meaningful only for
    /// tag 3.
    /// </summary>
    private readonly byte type;
    private readonly Length length;

    /// <summary>
    /// Reasonable constructor.
    /// </summary>
    private ClipValue(byte type)
    {
        this.type = type;
        // Keyword values hold the default length, so Equals and GetHashCode stay consistent,
        // because keyword instances never differ in this field.
        this.length = default;
    }

    /// <summary>
    /// Reasonable constructor.
    /// </summary>
    private ClipValue(Length length)
    {
        this.type = 3;
        this.length = length;
    }

    /// <summary>
    /// Returns auto value.
    /// </summary>
    public static readonly ClipValue Auto = new ClipValue((byte) 0);

    /// <summary>
    /// Returns none value.
    /// </summary>
    public static readonly ClipValue None = new ClipValue((byte) 1);

    /// <summary>
    /// Returns initial value.
    /// </summary>
    public static readonly ClipValue Initial = new ClipValue((byte) 2);

    /// <summary>
    /// Checks if the value is <see cref="Auto"/>.
    /// </summary>
    public bool IsAuto()
    {
        return type == 0;
    }

    /// <summary>
    /// Checks if the value is a Length.
    /// </summary>
    public bool IsLength()
    {
        return type == 3;
    }

    /// <summary>
    /// Reads value of this structure
    /// if the type is a Length.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// If the type does not represent a Length.
    /// </exception>
    public Length GetLength()
    {
        if (!IsLength())
            throw new InvalidOperationException("The value represents a Keyword, not a Length or Percentage.");

        return length;
    }

    /// <summary>
    /// Gets string representation for the property `clip` that
    /// is formatted according to W3C CSSOM specification.
    /// </summary>
    public string ToCss()
    {
        // Each case here is tied to a tag number, so renumbering tags means updating this switch,
        // Equals and GetHashCode together.
        switch (type)
        {
            case 0:
                return "inherit";
            case 1:
                return "auto";
            case 2:
                return "stroke-box";
            case 3:
                return length.SerializeDefault();
            default:
                throw new InvalidOperationException($"Unexpected type {type}.");
        }
    }

    /// <summary>
    /// Indicates whether the values of two specified
    /// <see cref="ClipValue"/> object are equal.
    /// </summary>
    /// <param name="other">
    /// Value on the right hand side of the comparison.
    /// </param>
    public bool Equals(ClipValue other)
    {
        // Keywords also compare their lengths, which are always the default, so two instances of
        // the same keyword are equal.
        return type == other.type && length == other.length;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;

        return obj is ClipValue value && Equals(value);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        unchecked
        {
            // The tag is multiplied by the prime 397 before XOR so that the tag and the length
            // mix; unchecked lets the product wrap instead of throwing.
            return (type.GetHashCode() * 397) ^ length.GetHashCode();
        }
    }

    /// <summary>
    /// Indicates whether the values of two specified
    /// <see cref="ClipValue" /> object are equal.
    /// </summary>
    /// <param name="lhs">
    /// Value on the left hand side of the comparison.
    /// </param>
    /// <param name="rhs">
    /// Value on the right hand side of the comparison.
    /// </param>
    public static bool operator ==(ClipValue lhs, ClipValue rhs)
    {
        return lhs.Equals(rhs);
    }

    /// <summary>
    /// Indicates whether the values of two specified
    /// <see cref="ClipValue" /> object are not equal.
    /// </summary>
    /// <param name="lhs">
    /// Value on the left hand side of the comparison.
    /// </param>
    /// <param name="rhs">
    /// Value on the right hand side of the comparison.
    /// </param>
    public static bool operator !=(ClipValue lhs, ClipValue rhs)
    {
        return !lhs.Equals(rhs);
    }

    /// <summary>
    /// Creates a value as length.
    /// </summary>
    public static ClipValue FromLength(Length value)
    {
        // Checks run in order: negative first, then nonzero unitless, then percent; a value
        // failing several reports the first.
        if (value.IsNegative)
            throw new ArgumentOutOfRangeException(nameof(value), value, "Value must not be negative!");
        // A unitless zero is still accepted; only nonzero unitless numbers are refused.
        if (value.IsUnitlessNonZero)
            throw new ArgumentOutOfRangeException(nameof(value), value, "Unitless length, that is not zero, cannot be accepted!");
        // Percentages are refused here, so GetLength never returns a percent unit.
        if (value.UnitType == Length.Unit.Percent)
            throw new ArgumentOutOfRangeException(nameof(value), "A percentage cannot be accepted!");

        return new ClipValue(value);
    }

}
