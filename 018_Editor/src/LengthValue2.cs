/*
 * Holds a length and a BackgroundPosition2, either of which may be absent but never both, and
 * compares instances by value. Each path that writes the fields enforces that pair rule and keeps
 * the length non-negative and not a unitless nonzero number. The parameterless constructor starts
 * at unitless zero, the setters check against the other field, and only Create calls the private
 * constructor. IsDefault and SerializeDefault read the pair, and every equality member funnels
 * into AreEqual.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal sealed class LengthValue2 : IOptionalSetting, IDefaultValue, IEquatable<IDefaultValue>, IEquatable<LengthValue2>
{
    private Length? length;

    private BackgroundPosition2? position;

    /// <summary>
    /// Starts as unitless zero with no position, which is exactly the state IsDefault reports as
    /// true.
    /// </summary>
    internal LengthValue2()
    {
        length = new Length?(Length.UnitlessZero);
    }

    private LengthValue2(Length? length, BackgroundPosition2? position)
    {
        this.length = length;
        this.position = position;
    }

    internal Length? GetLength()
    {
        return length;
    }

    /// <summary>
    /// Clearing the length is allowed only while a position is present, so set the position before
    /// clearing the length.
    /// </summary>
    internal void SetLength(Length? value)
    {
        if (!value.HasValue && !position.HasValue)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069061784), StringResolver.GetString(-1069061787));
        }
        if (value.HasValue && value.Value.IsNegative)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069061929), value.Value, StringResolver.GetString(-1069061908));
        }
        if (value.HasValue && value.Value.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069061992), value.Value, StringResolver.GetString(-1069061995));
        }
        length = value;
    }

    internal BackgroundPosition2? GetPercentage()
    {
        return position;
    }

    /// <summary>
    /// Checks only the pair rule; the stored length was already validated when it was set.
    /// </summary>
    internal void SetPercentage(BackgroundPosition2? value)
    {
        if (!value.HasValue && !length.HasValue)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069062056), StringResolver.GetString(-1069062059));
        }
        position = value;
    }

    public bool IsDefault
    {
        get
        {
            if (!position.HasValue && length.HasValue)
            {
                return length.Value.IsUnitlessZero;
            }
            return false;
        }
    }

    /// <summary>
    /// Because at least one part is always present, the last format is reached only when both are.
    /// Example: a length with no position uses the second format with lengthText alone.
    /// </summary>
    public string SerializeDefault()
    {
        string lengthText = length.HasValue ? length.Value.SerializeDefault() : null;
        string positionText = position.HasValue ? position.Value.SerializeDefault() : null;
        if (lengthText == null && positionText != null)
        {
            return string.Format(StringResolver.GetString(-1069061157), positionText);
        }
        if (lengthText != null && positionText == null)
        {
            return string.Format(StringResolver.GetString(-1069061138), lengthText);
        }
        return string.Format(StringResolver.GetString(-1069061124), lengthText, positionText);
    }

    private static bool AreEqual(LengthValue2 left, LengthValue2 right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
        {
            return false;
        }
        // Lifted == on the nullables treats two absent parts as equal and an absent part as
        // unequal to a present one.
        return left.length == right.length && left.position == right.position;
    }

    public bool Equals(LengthValue2 other)
    {
        return AreEqual(this, other);
    }

    bool IEquatable<IDefaultValue>.Equals(IDefaultValue other)
    {
        return IsEqualTo(other);
    }

    public bool IsEqualTo(IDefaultValue other)
    {
        // Any argument that is not a LengthValue2 becomes null through as, so it compares unequal.
        return AreEqual(this, other as LengthValue2);
    }

    public bool MatchesDefault(IOptionalSetting other)
    {
        return AreEqual(this, other as LengthValue2);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        return AreEqual(this, obj as LengthValue2);
    }

    public static bool operator ==(LengthValue2 left, LengthValue2 right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(LengthValue2 left, LengthValue2 right)
    {
        return !AreEqual(left, right);
    }

    /// <summary>
    /// Applies the same checks as the setters, but reports both parts absent as ArgumentException
    /// instead of ArgumentNullException.
    /// </summary>
    public static LengthValue2 Create(Length? length, BackgroundPosition2? position)
    {
        if (!length.HasValue && !position.HasValue)
        {
            throw new ArgumentException(StringResolver.GetString(-1069061221));
        }
        if (length.HasValue && length.Value.IsNegative)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069061200), length.Value, StringResolver.GetString(-1069061299));
        }
        if (length.HasValue && length.Value.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069061255), length.Value, StringResolver.GetString(-1069061258));
        }
        return new LengthValue2(length, position);
    }
}
