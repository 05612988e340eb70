/*
 * Stores a measurement as a long fixed-point magnitude, scaled by the subclass's Scale() and held
 * in its DisplayUnit, together with a precision and the unit supplied by the caller. SetValue
 * turns incoming numbers into that fixed-point form, and ConvertTo turns it back into any valid
 * unit; subclasses supply the scale, units, kind and conversion. Arithmetic and comparison
 * operators work on raw magnitudes and need matching Kind, and + and - also need matching
 * precision. Equality compares kind, precision and magnitude but not the unit.
 */
using System;

internal abstract class Measurement3
{
    /// <summary>
    /// Checked by +, -, Equals and GetHashCode; the ordering operators ignore it.
    /// </summary>
    private int precision;
    /// <summary>
    /// The value times Scale(), in DisplayUnit, written by SetValue or directly by the operators.
    /// </summary>
    private long magnitude;
    /// <summary>
    /// The unit SetValue converts from; it plays no part in equality.
    /// </summary>
    private CssUnit2 unit;

    protected abstract int Scale();

    protected abstract CssUnit2 DisplayUnit();

    protected abstract UnitKind Kind();

    public abstract bool IsValidUnit(CssUnit2 unit);

    protected abstract double Convert(CssUnit2 from, CssUnit2 to, double value);

    /// <summary>
    /// Only the unit is set here, so magnitude stays 0 until SetValue or SetMagnitude runs.
    /// </summary>
    protected Measurement3(CssUnit2 unit)
    {
        SetUnit(unit);
    }

    /// <summary>
    /// A fixed culture keeps ToString and FormatIn output independent of the current thread's
    /// culture.
    /// </summary>
    private static readonly System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(StringDecoder2.GetString(1580696624));

    protected int GetPrecision()
    {
        return precision;
    }

    protected void SetPrecision(int value)
    {
        precision = value;
    }

    protected long GetMagnitude()
    {
        return magnitude;
    }

    protected void SetMagnitude(long value)
    {
        magnitude = value;
    }

    protected CssUnit2 GetUnit()
    {
        return unit;
    }

    protected void SetUnit(CssUnit2 value)
    {
        unit = value;
    }

    /// <summary>
    /// Throws ArgumentException for a unit the subclass rejects. Otherwise it undoes the
    /// fixed-point scaling and converts from DisplayUnit, so the stored unit is not used here.
    /// </summary>
    public virtual double ConvertTo(CssUnit2 target)
    {
        if (!IsValidUnit(target))
        {
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580495677), target));
        }

        double value = (double)GetMagnitude() / Scale();
        return Convert(DisplayUnit(), target, value);
    }

    /// <summary>
    /// Checks the stored unit, converts value from it into DisplayUnit, rounds to three decimals
    /// half away from zero, then scales and truncates to long. With a Scale() of 1000, 2.5004
    /// rounds to 2.5 and is stored as 2500.
    /// </summary>
    protected virtual void SetValue(double value)
    {
        if (!IsValidUnit(GetUnit()))
        {
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580495677), GetUnit()));
        }

        double rounded = System.Math.Round(Convert(GetUnit(), DisplayUnit(), value), 3, System.MidpointRounding.AwayFromZero);
        SetMagnitude((long)(rounded * Scale()));
    }

    /// <summary>
    /// Adds raw magnitudes after checking nulls, kind and precision; an unknown kind throws. The
    /// result is a new zero-valued object of the kind's own type, mostly in a fixed unit, which
    /// then gets the summed magnitude. The viewport case starts from a copy of left, and the
    /// font-relative case keeps left's unit and base length.
    /// </summary>
    public static Measurement3 operator +(Measurement3 left, Measurement3 right)
    {
        if (left == null || right == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580495837));
        }

        if (left.Kind() != right.Kind())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580495844));
        }

        if (left.GetPrecision() != right.GetPrecision())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580495747));
        }

        Measurement3 result;
        switch (left.Kind())
        {
            case UnitKind.ViewportRelative:
                result = RelativeLengthConverter.Duplicate(left as RelativeLengthConverter);
                break;
            case UnitKind.FontRelative:
                result = new RelativeLength(left.GetUnit(), 0.0, GetBaseLength(left));
                break;
            case UnitKind.Time:
                result = new TimeUnitConverter2(CssUnit2.Millisecond, 0.0);
                break;
            case UnitKind.Resolution:
                result = new ResolutionConverter(CssUnit2.Dpi, 0.0);
                break;
            case UnitKind.Frequency:
                result = new FrequencyConverter(CssUnit2.Hertz, 0.0);
                break;
            case UnitKind.Angle:
                result = new AngleUnitConverter(CssUnit2.Degree, 0.0);
                break;
            case UnitKind.Length:
                result = new LengthConverter(CssUnit2.Point, 0.0, left.GetPrecision());
                break;
            default:
                throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580495797), left.Kind()));
        }

        result.SetMagnitude(left.GetMagnitude() + right.GetMagnitude());
        return result;
    }

    /// <summary>
    /// Uses the same checks and result types as +, but the difference is clamped at 0, so 5 - 8
    /// gives 0. Angle returns early with the unclamped difference, so an angle result can be
    /// negative.
    /// </summary>
    public static Measurement3 operator -(Measurement3 left, Measurement3 right)
    {
        if (left == null || right == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580495837));
        }

        if (left.Kind() != right.Kind())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580495844));
        }

        if (left.GetPrecision() != right.GetPrecision())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580495462));
        }

        Measurement3 result;
        switch (left.Kind())
        {
            case UnitKind.ViewportRelative:
                result = RelativeLengthConverter.Duplicate(left as RelativeLengthConverter);
                break;
            case UnitKind.FontRelative:
                result = new RelativeLength(left.GetUnit(), 0.0, GetBaseLength(left));
                break;
            case UnitKind.Time:
                result = new TimeUnitConverter2(CssUnit2.Millisecond, 0.0);
                break;
            case UnitKind.Resolution:
                result = new ResolutionConverter(CssUnit2.Dpi, 0.0);
                break;
            case UnitKind.Frequency:
                result = new FrequencyConverter(CssUnit2.Hertz, 0.0);
                break;
            case UnitKind.Angle:
                result = new AngleUnitConverter(CssUnit2.Degree, 0.0);
                result.SetMagnitude(left.GetMagnitude() - right.GetMagnitude());
                return result;
            case UnitKind.Length:
                result = new LengthConverter(CssUnit2.Point, 0.0, left.GetPrecision());
                break;
            default:
                throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580495387), left.Kind()));
        }

        long num = left.GetMagnitude() - right.GetMagnitude();
        result.SetMagnitude(num > 0 ? num : 0);
        return result;
    }

    /// <summary>
    /// Picks the base length that matches the relative unit, and Em or any unlisted unit uses
    /// GetEm. It is reached only for FontRelative operands.
    /// </summary>
    private static LengthConverter GetBaseLength(Measurement3 measurement)
    {
        RelativeLength relative = measurement as RelativeLength;
        switch (measurement.GetUnit())
        {
            case CssUnit2.Ex:
                return relative.GetEx();
            case CssUnit2.Ch:
                return relative.GetCh();
            case CssUnit2.Rem:
                return relative.GetRem();
            case CssUnit2.Em:
            default:
                return relative.GetEm();
        }
    }

    /// <summary>
    /// The ordering operators check nulls and kind but not precision, then compare raw magnitudes.
    /// </summary>
    public static bool operator <(Measurement3 left, Measurement3 right)
    {
        if (left == null || right == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580495556));
        }

        if (left.Kind() != right.Kind())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580495844));
        }

        return left.GetMagnitude() < right.GetMagnitude();
    }

    public static bool operator >(Measurement3 left, Measurement3 right)
    {
        if (left == null || right == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580495556));
        }

        if (left.Kind() != right.Kind())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580495844));
        }

        return left.GetMagnitude() > right.GetMagnitude();
    }

    public static bool operator <=(Measurement3 left, Measurement3 right)
    {
        if (left == null || right == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580495556));
        }

        if (left.Kind() != right.Kind())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580495844));
        }

        return left.GetMagnitude() <= right.GetMagnitude();
    }

    public static bool operator >=(Measurement3 left, Measurement3 right)
    {
        if (left == null || right == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580495556));
        }

        if (left.Kind() != right.Kind())
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580495844));
        }

        return left.GetMagnitude() >= right.GetMagnitude();
    }

    public static bool operator ==(Measurement3 left, Measurement3 right)
    {
        // The checks use is null so that they do not call this overloaded operator again.
        if (left is null && right is null)
        {
            return true;
        }

        if (left is null || right is null)
        {
            return false;
        }

        return left.Equals(right);
    }

    public static bool operator !=(Measurement3 left, Measurement3 right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Two measurements with the same kind, precision and magnitude are equal even when their units
    /// differ.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        Measurement3 other = obj as Measurement3;
        if (other is null)
        {
            return false;
        }

        if (Kind() != other.Kind())
        {
            return false;
        }

        return GetPrecision().Equals(other.GetPrecision()) && GetMagnitude() == other.GetMagnitude();
    }

    public override int GetHashCode()
    {
        // 397 is an odd multiplier that spreads the fields. The unit is not hashed because Equals
        // ignores it, so equal objects always have equal hashes.
        int hash = (GetPrecision().GetHashCode() * 397) ^ GetMagnitude().GetHashCode();
        return (hash * 397) ^ (int)Kind();
    }

    /// <summary>
    /// Prints the stored value in DisplayUnit using the fixed culture.
    /// </summary>
    public override string ToString()
    {
        return string.Format(culture, StringDecoder2.GetString(1580699451), (double)GetMagnitude() / Scale(), DisplayUnit());
    }

    /// <summary>
    /// Prints the value converted to target; ConvertTo throws first if target is not valid.
    /// </summary>
    public string FormatIn(CssUnit2 target)
    {
        return string.Format(culture, StringDecoder2.GetString(1580699451), ConvertTo(target), target);
    }
}
