/*
 * Holds a horizontal and a vertical length, checks them when the value is created, and writes them
 * out as zero, one or two values. Both factory methods reject negative lengths before they call
 * the private constructor. Default is the unitless-zero pair, built through the one-length
 * factory. Serialize uses IsZero and IsUniform to pick the shortest text. Equals and GetHashCode
 * both cover both lengths, so they agree with each other.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct BorderSpacing : IEquatable<BorderSpacing>
{
    private readonly Length _length;
    private readonly Length _verticalLength;

    private BorderSpacing(Length length, Length verticalLength)
    {
        _length = length;
        _verticalLength = verticalLength;
    }

    /// <summary>
    /// This is built through Create, so the static default passes the same checks as any other
    /// value. Unitless zero passes the first check because of its IsUnitlessZero test.
    /// </summary>
    public static readonly BorderSpacing Default = Create(Length.UnitlessZero);

    public bool IsZero()
    {
        if (_length.IsUnitlessZero)
        {
            return _verticalLength.IsUnitlessZero;
        }
        return false;
    }

    public bool IsUniform()
    {
        return _length == _verticalLength;
    }

    public Length GetHorizontal()
    {
        return _length;
    }

    public Length GetVertical()
    {
        return _verticalLength;
    }

    /// <summary>
    /// For example, 2px and 2px give "2px", 2px and 4px give "2px 4px", and two unitless zeros give
    /// the empty string.
    /// </summary>
    public string Serialize()
    {
        if (IsZero())
        {
            return "";
        }
        if (IsUniform())
        {
            return _length.SerializeDefault();
        }
        return _length.SerializeDefault() + " " + _verticalLength.SerializeDefault();
    }

    public bool Equals(BorderSpacing other)
    {
        return _length == other._length && _verticalLength == other._verticalLength;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is BorderSpacing && Equals((BorderSpacing) obj);
    }

    public override int GetHashCode()
    {
        // unchecked lets the multiplication wrap instead of throwing when the product overflows
        // int.
        unchecked
        {
            return (_length.GetHashCode() * 397) ^ _verticalLength.GetHashCode();
        }
    }

    public static BorderSpacing Create(Length length)
    {
        // A length is rejected here when it is not unitless zero and its UnitType is 0. The
        // two-length overload below tests IsUnitlessNonZero instead.
        if (!length.IsUnitlessZero && (byte) length.UnitType == 0)
        {
            throw new ArgumentException("Length cannot be neither unitless non-zero length nor percentage.", nameof(length));
        }

        if (length.IsNegative)
        {
            throw new ArgumentException("Length cannot be negative.", nameof(length));
        }

        return new BorderSpacing(length, length);
    }

    /// <summary>
    /// The checks run in order: horizontal unit, horizontal sign, vertical unit, vertical sign.
    /// Only the first failure is reported.
    /// </summary>
    public static BorderSpacing Create(Length length, Length verticalLength)
    {
        if (length.IsUnitlessNonZero)
        {
            throw new ArgumentException("Length cannot be unitless non-zero.", nameof(length));
        }

        if (length.IsNegative)
        {
            throw new ArgumentException("Length cannot be negative.", nameof(length));
        }

        if (verticalLength.IsUnitlessNonZero)
        {
            throw new ArgumentException("Vertical length cannot be unitless non-zero.", nameof(verticalLength));
        }

        if (verticalLength.IsNegative)
        {
            throw new ArgumentException("Vertical length cannot be negative.", nameof(verticalLength));
        }

        return new BorderSpacing(length, verticalLength);
    }
}
