using System;
using System.ComponentModel;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Represents immutable border of a rectangular box.
/// </summary>
sealed class CssBorderValue : IOptionalSetting, IDefaultValue, IEquatable<IDefaultValue>, IEquatable<CssBorderValue>
{
    readonly Length top;
    readonly Length right;
    readonly Length bottom;
    readonly Length left;
    /// <summary>
    /// Not readonly, so SetExtra can change an instance after it was created.
    /// </summary>
    ExtraStyle pattern;

    /// <summary>
    /// Gets a value indicating whether this <see cref="T:CssBorderValue"/> is default.
    /// </summary>
    /// <value>
    /// <c>true</c> if this CSS declaration value is default; otherwise, <c>false</c>.
    /// </value>
    public bool IsDefault
    {
        get
        {
            // A zero width on all four sides and no extra style; the parameterless constructor
            // gives exactly this.
            return top.IsDefault &&
                   right.IsDefault &&
                   bottom.IsDefault &&
                   left.IsDefault &&
                   pattern == null;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:CssBorderValue"/> class.
    /// </summary>
    public CssBorderValue()
    {
        top = right = bottom = left = Length.UnitlessZero;
        pattern = null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:CssBorderValue"/> class.
    /// </summary>
    /// <param name="top">The width of the top border.</param>
    /// <param name="right">The width of the right border.</param>
    /// <param name="bottom">The width of the bottom border.</param>
    /// <param name="left">The width of the left border.</param>
    /// <param name="pattern">The extra style. The value may be <c>null</c>.</param>
    private CssBorderValue(Length top, Length right, Length bottom, Length left, ExtraStyle pattern)
    {
        this.top = top;
        this.right = right;
        this.bottom = bottom;
        this.left = left;
        this.pattern = pattern;
    }

    /// <summary>
    /// Gets the length value of a particular side.
    /// </summary>
    /// <param name="side">The side.</param>
    /// <returns>The value of a particular side.</returns>
    /// <exception cref="T:System.ComponentModel.InvalidEnumArgumentException">When <paramref name="side"/> 
    /// does not specify valid border value.</exception>
    [System.Runtime.CompilerServices.IndexerName("CssBorderValueItem")]
    public Length this[Side side]
    {
        get
        {
            switch (side)
            {
                case Side.Top: return top;
                case Side.Right: return right;
                case Side.Bottom: return bottom;
                case Side.Left: return left;

                default:
                    // Any value other than the four sides throws, including enum values cast from
                    // out-of-range numbers.
                    throw new InvalidEnumArgumentException(StringResolver.Resolve(-1069062327), (byte)side, side.GetType());
            }
        }
    }

    /// <summary>
    /// Gets the extra style.
    /// </summary>
    /// <returns>The extra style or <c>null</c>.</returns>
    public ExtraStyle GetExtra()
    {
        return pattern;
    }

    /// <summary>
    /// Sets the extra style.
    /// </summary>
    /// <param name="newValue">The new value or <c>null</c>.</param>
    public void SetExtra(ExtraStyle newValue)
    {
        // Create rejects a keyword style and stores a default style as null.
        pattern = Create(top, right, bottom, left, newValue).pattern;
    }

    /// <summary>
    /// Serializes to the default CSS declaration list.
    /// </summary>
    /// <returns>The declaration list.</returns>
    public string SerializeDefault()
    {
        // A default border has its own fixed text instead of a list of four zero widths.
        if (IsDefault)
        { return StringResolver.Resolve(-1069062330); }

        // An extra style is written only when it is present and not default; otherwise that slot
        // of the format stays empty.
        string borderRadiusDecl = ((pattern != null && !pattern.IsDefault) ? StringResolver.Resolve(-1069062313) + pattern.CssText() : string.Empty);

        return string.Format(StringResolver.Resolve(-1069062303), top.SerializeDefault(), right.SerializeDefault(),
                             bottom.SerializeDefault(), left.SerializeDefault(), borderRadiusDecl);
    }


    /// <summary>
    /// Extra styles are compared with ==, so two styles are equal only as far as their own operator
    /// says.
    /// </summary>
    private static bool ValueEquals(CssBorderValue value1, CssBorderValue value2)
    {
        if (System.Object.ReferenceEquals(value1, value2))
        {
            return true;
        }

        // Casting to object keeps this null check from calling the overloaded operator again and
        // recursing.
        if ((object)value1 == null || (object)value2 == null)
        {
            return false;
        }

        bool res1 = (value1.top == value2.top &&
                     value1.right == value2.right &&
                     value1.bottom == value2.bottom &&
                     value1.left == value2.left);

        bool res2 = (value1.pattern == value2.pattern);

        return res1 && res2;
    }

    /// <summary>
    /// Checks whether this object is equal to another one.
    /// </summary>
    /// <param name="other">The other.</param>
    /// <returns>
    /// <c>true</c> if the current object is equal to the <paramref name="other"/> parameter; otherwise, <c>false</c>.
    /// </returns>
    public bool Equals(CssBorderValue other)
    {
        return ValueEquals(this, other);
    }


    bool IEquatable<IDefaultValue>.Equals(IDefaultValue other)
    {
        return IsEqualTo(other);
    }

    public bool IsEqualTo(IDefaultValue other)
    {
        CssBorderValue otherObj = other as CssBorderValue;
        return ValueEquals(this, otherObj);
    }

    /// <summary>
    /// Any value that is not a CssBorderValue becomes null here and so compares unequal.
    /// </summary>
    public bool MatchesDefault(IOptionalSetting other)
    {
        CssBorderValue otherObj = other as CssBorderValue;
        return ValueEquals(this, otherObj);
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current one.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>
    /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        // Equal values must also give equal hash codes when used in hashed collections.
        if (obj == null)
        {
            return false;
        }

        CssBorderValue objAsValue = obj as CssBorderValue;
        return ValueEquals(this, objAsValue);
    }

    /// <summary>
    /// Determines whether two values are equal.
    /// </summary>
    /// <param name="value1">The first object.</param>
    /// <param name="value2">The second object.</param>
    /// <returns>
    /// <c>true</c> if objects are equal; otherwise, <c>false</c>.
    /// </returns>
    public static bool operator ==(CssBorderValue value1, CssBorderValue value2)
    {
        return ValueEquals(value1, value2);
    }

    /// <summary>
    /// Checks whether two values are not equal.
    /// </summary>
    /// <param name="value1">The first object.</param>
    /// <param name="value2">The second object.</param>
    /// <returns>
    /// <c>true</c> if objects are not equal; otherwise, <c>false</c>.
    /// </returns>
    public static bool operator !=(CssBorderValue value1, CssBorderValue value2)
    {
        return !ValueEquals(value1, value2);
    }


    /// <summary>
    /// Creates a new instance of <see cref="T:CssBorderValue"/>.
    /// </summary>
    /// <param name="top">The width of the top border. The value may not be unitless and must not be negative.</param>
    /// <param name="right">The width of the right border. The value may not be unitless and must not be negative.</param>
    /// <param name="bottom">The width of the bottom border. The value may not be unitless and must not be negative.</param>
    /// <param name="left">The width of the left border. The value may not be unitless and must not be negative.</param>
    /// <param name="pattern">The extra style. The value may be <c>null</c> or default.</param>
    /// <returns>The new value.</returns>
    /// <exception cref="T:System.ArgumentOutOfRangeException">When any length is invalid.</exception>
    /// <exception cref="T:System.ArgumentException">When the extra style is a keyword.</exception>
    public static CssBorderValue Create(Length top, Length right, Length bottom, Length left, ExtraStyle pattern)
    {
        // Each side is checked in turn and the first bad side throws; zero is allowed even when
        // unitless.
        if (top.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069062399), top.FloatValue, StringResolver.Resolve(-1069062370));
        }
        if (top.IsNegative)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069062346), top.FloatValue, StringResolver.Resolve(-1069062461));
        }
        if (right.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069062420), right.FloatValue, StringResolver.Resolve(-1069062370));
        }
        if (right.IsNegative)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069062407), right.FloatValue, StringResolver.Resolve(-1069062461));
        }
        if (bottom.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069062410), bottom.FloatValue, StringResolver.Resolve(-1069062370));
        }
        if (bottom.IsNegative)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069062525), bottom.FloatValue, StringResolver.Resolve(-1069062461));
        }
        if (left.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069062504), left.FloatValue, StringResolver.Resolve(-1069062370));
        }
        if (left.IsNegative)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069062507), left.FloatValue, StringResolver.Resolve(-1069062461));
        }

        // A keyword extra style is rejected because it cannot be combined with four explicit
        // widths.
        if (pattern != null && pattern.IsKeyword())
        {
            throw new ArgumentException(StringResolver.Resolve(-1069062494), StringResolver.Resolve(-1069062548));
        }
        // A default extra style is stored as null, so it compares equal to one given as null and
        // serializes the same way.
        if (pattern != null && pattern.IsDefault)
        {
            pattern = null;
        }

        return new CssBorderValue(top, right, bottom, left, pattern);
    }
}
