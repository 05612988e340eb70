/*
 * Pairs a validated Length with a one-byte mode and exposes the pair as a selector part. Each of
 * the three factories runs Validate and then sets the mode: 0 from CreateDefault, 1 from
 * CreateMinimal, 2 from CreateMaximal. IsCaseSensitive, IsMaximal and the text prefix are all read
 * from that mode.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct LengthSpec : ICaseSensitiveSelector, ISelectorPart, IEquatable<ISelectorPart>, IEquatable<LengthSpec>
{
    private readonly Length value;

    private readonly byte type;

    private LengthSpec(Length value1, byte type1)
    {
        this.value = value1;
        this.type = type1;
    }

    public bool IsCaseSensitive()
    {
        return this.type == 1;
    }

    public bool IsMaximal()
    {
        return this.type == 2;
    }

    /// <summary>
    /// Any mode other than 1 or 2, 0 included, gives "auto ".
    /// </summary>
    private string GetTypePrefix()
    {
        if (this.type == 1)
        {
            return "exactly ";
        }

        if (this.type == 2)
        {
            return "at-least ";
        }

        return "auto ";
    }

    public string GetSuffix()
    {
        return this.value.SerializeDefault();
    }

    /// <summary>
    /// For a value from CreateMinimal, the result is "exactly " + ": " + the length's
    /// SerializeDefault text, so a space comes before the colon.
    /// </summary>
    public string GetPrefix()
    {
        return this.GetTypePrefix() + ": " + GetSuffix();
    }

    public bool Equals(ISelectorPart other)
    {
        return other is LengthSpec && this.Equals((LengthSpec)other);
    }

    public bool Equals(LengthSpec other)
    {
        return this.value.Equals(other.value) && this.type == other.type;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is LengthSpec && this.Equals((LengthSpec)obj);
    }

    /// <summary>
    /// The same multiply-by-397-and-xor scheme as FontSize, with the length first.
    /// </summary>
    public override int GetHashCode()
    {
        return this.value.GetHashCode()*397 ^ this.type.GetHashCode();
    }

    /// <summary>
    /// Rejects a unitless zero, an unspecified unit and a percentage, in that order, each with an
    /// ArgumentException naming "value".
    /// </summary>
    private static void Validate(Length value)
    {
        if (value.IsUnitlessZero)
        {
            throw new ArgumentException("A unitless zero value is not permitted.", "value");
        }

        if (value.UnitType == Length.Unit.NotSpecified)
        {
            throw new ArgumentException("Length as Not Specified is not permitted.", "value");
        }

        if (value.UnitType == Length.Unit.Percent)
        {
            throw new ArgumentException("Length as Percentage is not permitted.", "value");
        }
    }

    public static LengthSpec CreateDefault(Length value)
    {
        Validate(value);
        return new LengthSpec(value, 0);
    }

    public static LengthSpec CreateMinimal(Length value)
    {
        Validate(value);
        return new LengthSpec(value, 1);
    }

    public static LengthSpec CreateMaximal(Length value)
    {
        Validate(value);
        return new LengthSpec(value, 2);
    }
}
