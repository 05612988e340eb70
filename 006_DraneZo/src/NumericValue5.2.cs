/*
 * Holds a number that is either a double (kind Number) or a BigInteger (kind BigInt), and the kind
 * decides which field carries the value. The implicit conversions choose the kind by source type:
 * double and integer types up to 32 bits become Number, while BigInteger, long and ulong become
 * BigInt. ToNumeric turns the value into a DoubleNumber or an IntegerTerm. The IConvertible
 * members read the double field for narrow targets and the BigInteger field for 64-bit targets,
 * and report unsupported targets through Diagnostics2.
 */
using System;
using System.Numerics;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto)]
internal struct NumericValue5 : IConvertible
{
    private JsValueKind primitiveType;
    private double doubleVal;
    private BigInteger bigIntVal;

    public NumericValue5(JsValueKind primitiveType, double doubleVal, BigInteger bigIntVal)
    {
        // A struct constructor must have every field assigned before instance methods run, so
        // default is assigned first to allow the setter calls.
        this = default(NumericValue5);
        setPrimitiveType(primitiveType);
        setDoubleVal(doubleVal);
        setBigIntVal(bigIntVal);
    }

    public static implicit operator NumericValue5(double value)
    {
        return new NumericValue5(JsValueKind.Number, value, default(BigInteger));
    }

    public static implicit operator NumericValue5(byte value)
    {
        return new NumericValue5(JsValueKind.Number, value, default(BigInteger));
    }

    public static implicit operator NumericValue5(int value)
    {
        return new NumericValue5(JsValueKind.Number, value, default(BigInteger));
    }

    public static implicit operator NumericValue5(ushort value)
    {
        return new NumericValue5(JsValueKind.Number, value, default(BigInteger));
    }

    public static implicit operator NumericValue5(short value)
    {
        return new NumericValue5(JsValueKind.Number, value, default(BigInteger));
    }

    public static implicit operator NumericValue5(uint value)
    {
        return new NumericValue5(JsValueKind.Number, value, default(BigInteger));
    }

    public static implicit operator NumericValue5(BigInteger value)
    {
        // Only bigIntVal carries the value here; the double field is set to 0.
        return new NumericValue5(JsValueKind.BigInt, 0, value);
    }

    public static implicit operator NumericValue5(ulong value)
    {
        // long and ulong become BigInt, so a value such as 9007199254740993 keeps every digit,
        // which a double would round to 9007199254740992.
        return new NumericValue5(JsValueKind.BigInt, 0, value);
    }

    public static implicit operator NumericValue5(Int64 value)
    {
        return new NumericValue5(JsValueKind.BigInt, 0, value);
    }

    internal JsValueKind GetKind()
    {
        NumericValue5 self = this;
        return self.primitiveType;
    }

    private void setPrimitiveType(JsValueKind primitiveType)
    {
        this.primitiveType = primitiveType;
    }

    /// <summary>
    /// Gets the double value. Only meaningful when the kind is a number.
    /// </summary>
    /// <returns>the double value.</returns>
    internal double GetAmount()
    {
        NumericValue5 self = this;
        return self.doubleVal;
    }

    private void setDoubleVal(double doubleVal)
    {
        this.doubleVal = doubleVal;
    }

    /// <summary>
    /// Gets the BigInteger value. Only meaningful when the kind is a big integer.
    /// </summary>
    /// <returns>the BigInteger value.</returns>
    internal BigInteger GetBigValue()
    {
        NumericValue5 self = this;
        return self.bigIntVal;
    }

    private void setBigIntVal(BigInteger bigIntVal)
    {
        this.bigIntVal = bigIntVal;
    }


    public Value2 ToNumeric()
    {
        // Any kind other than Number, including BigInt, takes the integer path.
        if (GetKind() == JsValueKind.Number)
        {
            return DoubleNumber.Create(GetAmount());
        }

        return IntegerTerm.Create(GetBigValue());
    }

    public TypeCode GetTypeCode()
    {
        // Not supported: the call is reported to Diagnostics2, and TypeCode.Empty is returned if
        // execution continues.
        Diagnostics2.ReportUnsupported(null);
        return TypeCode.Empty;
    }

    public bool ToBoolean(IFormatProvider provider)
    {
        Diagnostics2.ReportUnsupported(null);
        return false;
    }

    public char ToChar(IFormatProvider provider)
    {
        Diagnostics2.ReportUnsupported(null);
        return '\0';
    }

    public sbyte ToSByte(IFormatProvider provider)
    {
        NumericValue5 self = this;
        // Narrow integer targets truncate the double field toward zero, so 3.9 gives 3 and -3.9
        // gives -3; values from the big-integer conversions have 0 there, so they give 0.
        return (sbyte)self.GetAmount();
    }

    public byte ToByte(IFormatProvider provider)
    {
        NumericValue5 self = this;
        return (byte)self.GetAmount();
    }

    public short ToInt16(IFormatProvider provider)
    {
        NumericValue5 self = this;
        return (short)self.GetAmount();
    }

    public ushort ToUInt16(IFormatProvider provider)
    {
        NumericValue5 self = this;
        return (ushort)self.GetAmount();
    }

    public int ToInt32(IFormatProvider provider)
    {
        NumericValue5 self = this;
        return (int)self.GetAmount();
    }

    public uint ToUInt32(IFormatProvider provider)
    {
        NumericValue5 self = this;
        return (uint)self.GetAmount();
    }

    public Int64 ToInt64(IFormatProvider provider)
    {
        NumericValue5 self = this;
        // 64-bit targets read the BigInteger field whatever the kind, so a value from a 32-bit or
        // double conversion gives 0, and an out-of-range BigInteger makes the explicit cast throw
        // OverflowException.
        return (Int64)self.GetBigValue();
    }

    public ulong ToUInt64(IFormatProvider provider)
    {
        NumericValue5 self = this;
        return (ulong)self.GetBigValue();
    }

    public float ToSingle(IFormatProvider provider)
    {
        NumericValue5 self = this;
        return (float)self.GetAmount();
    }

    public double ToDouble(IFormatProvider provider)
    {
        NumericValue5 self = this;
        // Returns the double field unchanged, which is 0 for values from the big-integer
        // conversions.
        return self.GetAmount();
    }

    public decimal ToDecimal(IFormatProvider provider)
    {
        NumericValue5 self = this;
        // Casting a double to decimal throws OverflowException for NaN, infinity, or magnitudes
        // beyond the range of decimal.
        return (decimal)self.GetAmount();
    }

    public DateTime ToDateTime(IFormatProvider provider)
    {
        Diagnostics2.ReportUnsupported(null);
        return default(DateTime);
    }

    public string ToString(IFormatProvider provider)
    {
        Diagnostics2.ReportUnsupported(null);
        return string.Empty;
    }

    public object ToType(Type conversionType, IFormatProvider provider)
    {
        // Only a BigInt-kind value asked for BigInteger is converted; every other target or kind
        // is reported and yields null.
        if (conversionType == typeof(BigInteger) && GetKind() == JsValueKind.BigInt)
        {
            return GetBigValue();
        }

        Diagnostics2.ReportUnsupported(null);
        return null;
    }

    /// <summary>
    /// Supports var (kind, d, big) = value; all three fields are returned whatever the kind.
    /// </summary>
    public void Deconstruct(out JsValueKind primitiveType, out double doubleVal, out BigInteger bigIntVal)
    {
        {
            NumericValue5 self = this;
            primitiveType = self.GetKind();
            doubleVal = GetAmount();
            bigIntVal = GetBigValue();
        }
    }
}
