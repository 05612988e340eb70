/*
 * Holds two non-negative lengths that are written out and compared as a pair. Create checks both
 * lengths before it calls the private constructor. Default is two unitless zeros, which IsDefault
 * recognizes. Equality compares both lengths in order, and the operators and
 * IEquatable<IDefaultValue> all go through the same Equals.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct LengthPair : IDefaultValue, IEquatable<IDefaultValue>, IEquatable<LengthPair>
{
    private readonly Length _x;
    private readonly Length _y;

    private LengthPair(Length x, Length y)
    {
        _x = x;
        _y = y;
    }

    public static readonly LengthPair Default = new LengthPair(Length.UnitlessZero, Length.UnitlessZero);

    public Length GetFirstLength()
    {
        return _x;
    }

    public Length GetSecondLength()
    {
        return _y;
    }

    public bool IsDefault
    {
        get
        {
            if (_x.IsUnitlessZero)
            {
                return _y.IsUnitlessZero;
            }
            return false;
        }
    }

    /// <summary>
    /// Always writes both lengths, even when they match, so 2px and 2px give "2px 2px".
    /// </summary>
    public string SerializeDefault()
    {
        return _x.SerializeDefault() + " " + _y.SerializeDefault();
    }

    public bool Equals(LengthPair other)
    {
        if (_x.Equals(other._x))
        {
            return _y.Equals(other._y);
        }
        return false;
    }

    /// <summary>
    /// A boxed LengthPair passed as IDefaultValue compares by value, and any other implementation
    /// gives false.
    /// </summary>
    public bool Equals(IDefaultValue other)
    {
        if (other == null)
        {
            return false;
        }

        // Check types
        return other is LengthPair && Equals((LengthPair) other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        return obj is LengthPair && Equals((LengthPair) obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Swapping x and y usually changes the hash, which matches the order-sensitive Equals.
            return (_x.GetHashCode() * 397) ^ _y.GetHashCode();
        }
    }

    public static bool operator ==(LengthPair first, LengthPair second)
    {
        return first.Equals(second);
    }

    public static bool operator !=(LengthPair first, LengthPair second)
    {
        return !first.Equals(second);
    }

    /// <summary>
    /// Both unit checks run before both sign checks. So with a negative x and a unitless non-zero
    /// y, the error names y.
    /// </summary>
    public static LengthPair Create(Length x, Length y)
    {
        if (x.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException(nameof(x), x, "Unit of length cannot be unitless.");
        }

        if (y.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException(nameof(y), y, "Unit of length cannot be unitless.");
        }

        if (x.IsNegative)
        {
            throw new ArgumentOutOfRangeException(nameof(x), x, "Value cannot be negative.");
        }

        if (y.IsNegative)
        {
            throw new ArgumentOutOfRangeException(nameof(y), y, "Value cannot be negative.");
        }

        return new LengthPair(x, y);
    }
}
