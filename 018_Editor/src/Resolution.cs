/*
 * Stores a CSS resolution as a unit plus a positive number, kept either as an unsigned integer or
 * as a float in the same four bytes. Values come from the Create overloads, which check the unit
 * and the sign, or from TryParse, which prefers integer storage whenever the text is a whole
 * number. SerializeDefault writes the number followed by the unit name. ConvertTo changes the unit
 * through the dpi, dpcm and dppx ratios, and ValueEquals compares across units by converting both
 * sides to dppx, whereas Equals compares the stored bits.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

#nullable enable

[StructLayout(LayoutKind.Explicit, Pack = 4, CharSet = CharSet.Unicode)]
internal struct Resolution : IEquatable<Resolution>, IDefaultValue, IEquatable<IDefaultValue>
{
    /// <summary>
    /// Bit 7 marks float storage and is set only by the float constructor; the low seven bits hold
    /// the Unit.
    /// </summary>
    [FieldOffset(0)] private readonly byte flags;
    /// <summary>
    /// integerValue and floatValue share offset 4, so they are two views of one four-byte slot.
    /// </summary>
    [FieldOffset(4)] private readonly uint integerValue;
    [FieldOffset(4)] private readonly float floatValue;

    private Resolution(Resolution.Unit unit, uint intValue)
    {
        byte num = (byte) unit;
        this.flags = (byte) (0U | (uint) num);
        // Because the fields overlap, this zeroing must come before the integer write; the last
        // write is the one that remains.
        this.floatValue = 0.0f;
        this.integerValue = intValue;
    }

    private Resolution(Resolution.Unit unit, float floatValue)
    {
        byte num = (byte) unit;
        this.flags = (byte) (128 /*0x80*/ | (uint) num);
        // Same rule in reverse: the integer view is cleared first so that the float written last
        // survives.
        this.integerValue = 0U;
        this.floatValue = floatValue;
    }

    /// <summary>
    /// All value bytes are zero and the unit is None, so IsDefault is true and HasValue is false;
    /// this cannot be serialized or converted, and TryParse returns it on every failure.
    /// </summary>
    public static readonly Resolution Zero = new Resolution(Unit.None, 0U);

    /// <summary>
    /// Blank or unknown text gives Unit.None instead of throwing, so callers test for None to
    /// detect failure.
    /// </summary>
    internal static Resolution.Unit ParseUnit(string s)
    {
        if (StringHelpers.IsBlank(s))
            return Unit.None;
        switch (s.Trim().ToLowerInvariant())
        {
            case "dpi":
                return Unit.Dpi;
            case "dpcm":
                return Unit.Dpcm;
            case "dppx":
                return Unit.Dppx;
            default:
                return Unit.None;
        }
    }

    internal static string UnitName(Resolution.Unit u)
    {
        switch (u)
        {
            case Unit.Dpi:
                return "dpi";
            case Unit.Dpcm:
                return "dpcm";
            case Unit.Dppx:
                return "dppx";
            default:
                throw new ArgumentOutOfRangeException(nameof(u), (object) u, "Value must be a defined constant.");
        }
    }

    /// <summary>
    /// Every Create overload rejects undefined Unit bytes, Unit.None and values that are not above
    /// zero.
    /// </summary>
    public static Resolution Create(uint value, Resolution.Unit u)
    {
        if (!Enum.IsDefined(typeof (Resolution.Unit), (object) u))
            throw new InvalidEnumArgumentException(nameof(u), (int) (byte) u, typeof (Resolution.Unit));
        if (u == Unit.None)
            throw new ArgumentOutOfRangeException(nameof(u), (object) u, "Value cannot be \"None\".");
        if (value == 0U)
            throw new ArgumentOutOfRangeException(nameof(value), (object) value, "Value can't be 0.");
        return new Resolution(u, value);
    }

    /// <summary>
    /// A positive int is stored as an integer; for example, Create(300, Unit.Dpi) serializes as
    /// "300dpi".
    /// </summary>
    public static Resolution Create(int value, Resolution.Unit u)
    {
        if (!Enum.IsDefined(typeof (Resolution.Unit), (object) u))
            throw new InvalidEnumArgumentException(nameof(u), (int) (byte) u, typeof (Resolution.Unit));
        if (u == Unit.None)
            throw new ArgumentOutOfRangeException(nameof(u), (object) u, "Value cannot be \"None\".");
        if (value <= 0)
            throw new ArgumentOutOfRangeException(nameof(value), (object) value, "Value must be greater than 0.");
        return new Resolution(u, (uint) value);
    }

    public static Resolution Create(float value, Resolution.Unit u)
    {
        if (!Enum.IsDefined(typeof (Resolution.Unit), (object) u))
            throw new InvalidEnumArgumentException(nameof(u), (int) (byte) u, typeof (Resolution.Unit));
        if (u == Unit.None)
            throw new ArgumentOutOfRangeException(nameof(u), (object) u, "Value cannot be \"None\".");
        if ((double) value <= 0.0)
            throw new ArgumentOutOfRangeException(nameof(value), (object) value, "Value must be greater than 0.");
        return new Resolution(u, value);
    }

    /// <summary>
    /// The double is narrowed to float storage, so the result is float-kind even for whole numbers
    /// such as 2.0.
    /// </summary>
    public static Resolution Create(double value, Resolution.Unit u)
    {
        if (!Enum.IsDefined(typeof (Resolution.Unit), (object) u))
            throw new InvalidEnumArgumentException(nameof(u), (int) (byte) u, typeof (Resolution.Unit));
        if (u == Unit.None)
            throw new ArgumentOutOfRangeException(nameof(u), (object) u, "Value cannot be \"None\".");
        if (value <= 0.0)
            throw new ArgumentOutOfRangeException(nameof(value), value, "Value must be greater than 0.");
        return new Resolution(u, (float) value);
    }

    public Resolution.Unit GetUnit()
    {
        // Masks off bit 7 so the float flag does not leak into the unit.
        return (Resolution.Unit) ((uint) this.flags & (uint) sbyte.MaxValue);
    }

    public bool IsInteger()
    {
        return (int) this.flags >> 7 == 0;
    }

    public bool IsFloat()
    {
        return (int) this.flags >> 7 == 1;
    }

    public NumericValue.NumericKind GetKind()
    {
        // Yields 0 for integer storage and 1 for float storage, read straight from bit 7.
        return (NumericValue.NumericKind) ((int) this.flags >> 7);
    }

    public float AsFloat()
    {
        if (this.IsFloat())
            return this.floatValue;
        // Integer storage is widened, so 300 stored as an integer reads back as 300f.
        return (float) this.integerValue;
    }

    public uint AsInteger()
    {
        if (this.IsInteger())
            return this.integerValue;
        throw new InvalidOperationException(string.Format("{0} type inite doesn't have integer value. Use {1} instead", (object) "length", (object) this.floatValue));
    }

    /// <summary>
    /// False for Unit.None or a non-positive number; AsInteger cannot throw here because the float
    /// case is handled first.
    /// </summary>
    public bool HasValue()
    {
        if (this.GetUnit() == Unit.None)
            return false;
        if (this.IsFloat())
            return (double) this.AsFloat() > 0.0;
        return this.AsInteger() > 0U;
    }

    /// <summary>
    /// integerValue overlaps floatValue, so this requires the whole value slot to be zero, not just
    /// an integer zero.
    /// </summary>
    public bool IsDefault => this.GetUnit() == Unit.None && this.integerValue == 0U;

    /// <summary>
    /// Integers print without a decimal point and floats use the invariant culture, so 1.5 dppx
    /// always becomes "1.5dppx" and never uses a comma.
    /// </summary>
    public string SerializeDefault()
    {
        if (!this.HasValue())
            throw new InvalidOperationException("This inite instance can't be serialized.");
        string str;
        if (this.IsInteger())
        {
            uint num = this.AsInteger();
            str = num.ToString();
        }
        else
            str = this.AsFloat().ToString((IFormatProvider) CultureInfo.InvariantCulture);
        return str + (object) Resolution.UnitName(this.GetUnit());
    }

    public Resolution ConvertTo(Resolution.Unit u)
    {
        if (!Enum.IsDefined(typeof (Resolution.Unit), (object) u))
            throw new InvalidEnumArgumentException(nameof(u), (int) (byte) u, typeof (Resolution.Unit));
        if (u == Unit.None)
            throw new ArgumentOutOfRangeException(nameof(u), (object) u, "Value cannot be \"None\".");
        if (!this.HasValue())
            throw new InvalidOperationException("This inite instance can't be serialized.");
        Resolution.Unit unit = this.GetUnit();
        // A same-unit request returns this instance unchanged, keeping its integer or float
        // storage.
        if (u == unit)
            return this;
        // Dppx uses 96 dpi per pixel ratio and 2.54 cm per inch. For example, 96dpi becomes 1dppx,
        // and 1dppx becomes 96·50/127 ≈ 37.8dpcm. Dpi converts to dpcm by dividing by
        // exactly 2.54.
        double num1 = (double) this.AsFloat();
        double num2;
        if (unit == Unit.Dpi && u == Unit.Dpcm)
            num2 = num1 / 2.54;
        else if (unit == Unit.Dpcm && u == Unit.Dpi)
            num2 = num1 * 2.54;
        else if (unit == Unit.Dpi && u == Unit.Dppx)
            num2 = num1 / 96.0;
        else if (unit == Unit.Dppx && u == Unit.Dpi)
            num2 = num1 * 96.0;
        else if (unit == Unit.Dpcm && u == Unit.Dppx)
            num2 = num1 * 127.0 / 4800.0;
        else if (unit == Unit.Dppx && u == Unit.Dpcm)
            num2 = num1 * 50.0 * 96.0 / 127.0;
        else
            throw new InvalidOperationException(string.Format("Can't convert from \"{0}\" to \"{1}\"", (object) unit, (object) u));
        // Goes back through Create(double), so the converted value is stored as a float and
        // checked again for being positive.
        return Resolution.Create(num2, u);
    }

    /// <summary>
    /// Tries a bit-for-bit match first, then a tolerance comparison when the units agree, and
    /// otherwise converts both sides to dppx. For example, 96dpi against 1dppx gives 1 and 1 (the
    /// right side is already dppx and is returned as is), so they compare as close. Conversion
    /// throws when either side has Unit.None.
    /// </summary>
    public static bool ValueEquals(Resolution left, Resolution right)
    {
        if (left.flags == right.flags && (int) left.integerValue == (int) right.integerValue)
            return true;
        if (left.GetUnit() == right.GetUnit())
            return MathHelper.AreClose(left.AsFloat(), right.AsFloat());
        Resolution leftConverted = left.ConvertTo(Unit.Dppx);
        Resolution rightConverted = right.ConvertTo(Unit.Dppx);
        return MathHelper.AreClose(leftConverted.AsFloat(), rightConverted.AsFloat());
    }

    /// <summary>
    /// Strict equality on stored bits: 2 stored as an integer and 2.0 stored as a float differ here
    /// because their flags differ, while ValueEquals compares them through MathHelper.AreClose
    /// instead.
    /// </summary>
    public bool Equals(Resolution other)
    {
        if ((int) this.flags == (int) other.flags && (int) this.integerValue == (int) other.integerValue)
            return ((double) this.floatValue).Equals((double) other.floatValue);
        return false;
    }

    public bool Equals(IDefaultValue other)
    {
        return other != null && other is Resolution other1 && this.Equals(other1);
    }

    public override bool Equals(object obj)
    {
        return obj != null && obj is Resolution other && this.Equals(other);
    }

    public static bool operator ==(Resolution left, Resolution right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Resolution left, Resolution right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// floatValue reads the same bytes as integerValue, so instances that Equals accepts get the
    /// same hash.
    /// </summary>
    public override int GetHashCode()
    {
        return (int) this.flags * 397 ^ this.floatValue.GetHashCode();
    }

    /// <summary>
    /// Splits the text at its last digit: everything after it must be a unit name and everything up
    /// to it is the number. For example, "2.00dpi" gives number "2.00" and unit dpi; int parsing
    /// fails, but the fraction after the last '.' is all zeros, so "2" is parsed and stored as
    /// integer 2. "1.5dppx" falls through to float 1.5.
    /// </summary>
    internal static bool TryParse(string s, out Resolution result)
    {
        if (StringHelpers.IsBlank(s))
        {
            result = Resolution.Zero;
            return false;
        }
        s = s.Trim().ToLowerInvariant();
        int index1 = -1;
        for (int index2 = s.Length - 1; index2 >= 0; --index2)
        {
            if (char.IsDigit(s[index2]))
            {
                index1 = index2;
                break;
            }
        }
        if (index1 < 0)
        {
            result = Resolution.Zero;
            return false;
        }
        string str = s.Substring(index1 + 1);
        // A suffix such as ".dpi" means the number ended in a dot, as in "2.dpi", which is
        // refused.
        if (str.StartsWith(".", StringComparison.Ordinal))
        {
            result = Resolution.Zero;
            return false;
        }
        Resolution.Unit unit = Resolution.ParseUnit(str);
        if (unit == Unit.None)
        {
            result = Resolution.Zero;
            return false;
        }
        string s1 = s.Substring(0, index1 + 1);
        int result1;
        // NumberStyles.Integer allows a leading sign; the > 0 test, repeated in the later steps,
        // makes "0dpi" and "-3dpi" fail.
        if (int.TryParse(s1, NumberStyles.Integer, (IFormatProvider) CultureInfo.InvariantCulture, out result1) && result1 > 0)
        {
            result = new Resolution(unit, (uint) result1);
            return true;
        }
        int num = s1.LastIndexOf('.');
        if (num >= 0)
        {
            bool flag1 = false;
            for (int index2 = num + 1; index2 < s1.Length; ++index2)
            {
                if (s1[index2] != '0')
                {
                    flag1 = true;
                    break;
                }
            }
            if (!flag1)
            {
                int result2;
                if (int.TryParse(s1.Substring(0, num), NumberStyles.Integer, (IFormatProvider) CultureInfo.InvariantCulture, out result2) && result2 > 0)
                {
                    result = new Resolution(unit, (uint) result2);
                    return true;
                }
            }
        }
        float result3;
        // NumberStyles.Float also accepts exponents, so "1e3dpi" (last digit 3, unit dpi) becomes
        // float 1000.
        if (float.TryParse(s1, NumberStyles.Float, (IFormatProvider) CultureInfo.InvariantCulture, out result3) && (double) result3 > 0.0)
        {
            result = new Resolution(unit, result3);
            return true;
        }
        result = Resolution.Zero;
        return false;
    }

    internal enum Unit : byte
    {
        None,
        Dpi,
        Dpcm,
        Dppx,
    }
}
