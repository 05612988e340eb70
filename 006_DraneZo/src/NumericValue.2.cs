/*
 * Holds a tagged number: a double when the kind is Number, and a BigInteger when the kind is
 * BigInt. The implicit conversions turn types of 32 bits or fewer into Number, and long, ulong and
 * BigInteger into BigInt. ToObject picks the wrapper by kind. The IConvertible methods read one
 * field by target type, not by kind. Unsupported conversions call ErrorReporter.axal(null) and
 * then return a default.
 */
using System;
using System.Numerics;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto)]
internal struct NumericValue : IConvertible
{
	private JsValueKind2 kind;

	private double doubleValue;

	private BigInteger bigValue;

	public NumericValue(JsValueKind2 kind, double doubleValue, BigInteger bigValue)
	{
		// A struct constructor must assign every field before it can call instance methods, so the
		// whole value is zeroed first.
		this = default(NumericValue);
		this.SetKind(kind);
		this.SetDoubleValue(doubleValue);
		this.SetBigValue(bigValue);
	}

	public static implicit operator NumericValue(double value)
	{
		return new NumericValue(JsValueKind2.Number, value, default(BigInteger));
	}

	public static implicit operator NumericValue(byte value)
	{
		return new NumericValue(JsValueKind2.Number, (double)value, default(BigInteger));
	}

	public static implicit operator NumericValue(int value)
	{
		return new NumericValue(JsValueKind2.Number, (double)value, default(BigInteger));
	}

	public static implicit operator NumericValue(ushort value)
	{
		return new NumericValue(JsValueKind2.Number, (double)value, default(BigInteger));
	}

	public static implicit operator NumericValue(short value)
	{
		return new NumericValue(JsValueKind2.Number, (double)value, default(BigInteger));
	}

	public static implicit operator NumericValue(uint value)
	{
		return new NumericValue(JsValueKind2.Number, (double)value, default(BigInteger));
	}

	public static implicit operator NumericValue(BigInteger value)
	{
		return new NumericValue(JsValueKind2.BigInt, 0.0, value);
	}

	/// <summary>
	/// Even small 64-bit values become BigInt with a double of 0.0, so 5L converted through ToInt32
	/// yields 0.
	/// </summary>
	public static implicit operator NumericValue(ulong value)
	{
		return new NumericValue(JsValueKind2.BigInt, 0.0, value);
	}

	public static implicit operator NumericValue(long value)
	{
		return new NumericValue(JsValueKind2.BigInt, 0.0, value);
	}

	internal JsValueKind2 GetKind()
	{
		return this.kind;
	}

	private void SetKind(JsValueKind2 value)
	{
		this.kind = value;
	}

	internal double GetDoubleValue()
	{
		return this.doubleValue;
	}

	private void SetDoubleValue(double value)
	{
		this.doubleValue = value;
	}

	internal BigInteger GetBigValue()
	{
		return this.bigValue;
	}

	private void SetBigValue(BigInteger value)
	{
		this.bigValue = value;
	}

	/// <summary>
	/// Any kind other than Number takes the BigInteger path.
	/// </summary>
	public ArrayDimension ToObject()
	{
		if (this.GetKind() == JsValueKind2.Number)
		{
			return hjv.cbcx(this.GetDoubleValue());
		}
		return hlh.cblo(this.GetBigValue());
	}

	/// <summary>
	/// Reports through ErrorReporter.axal(null) and returns TypeCode.Empty if that call returns.
	/// </summary>
	public TypeCode GetTypeCode()
	{
		ErrorReporter.axal(null);
		return TypeCode.Empty;
	}

	public bool ToBoolean(IFormatProvider provider)
	{
		ErrorReporter.axal(null);
		return false;
	}

	public char ToChar(IFormatProvider provider)
	{
		ErrorReporter.axal(null);
		return '\0';
	}

	public sbyte ToSByte(IFormatProvider provider)
	{
		// Casting a double truncates toward zero: 3.9 gives 3 and -3.9 gives -3.
		return (sbyte)this.GetDoubleValue();
	}

	public byte ToByte(IFormatProvider provider)
	{
		return (byte)this.GetDoubleValue();
	}

	public short ToInt16(IFormatProvider provider)
	{
		return (short)this.GetDoubleValue();
	}

	public ushort ToUInt16(IFormatProvider provider)
	{
		return (ushort)this.GetDoubleValue();
	}

	public int ToInt32(IFormatProvider provider)
	{
		return (int)this.GetDoubleValue();
	}

	public uint ToUInt32(IFormatProvider provider)
	{
		return (uint)this.GetDoubleValue();
	}

	public long ToInt64(IFormatProvider provider)
	{
		// The explicit BigInteger conversion throws OverflowException when the value is outside
		// the long range.
		return (long)this.GetBigValue();
	}

	public ulong ToUInt64(IFormatProvider provider)
	{
		return (ulong)this.GetBigValue();
	}

	public float ToSingle(IFormatProvider provider)
	{
		return (float)this.GetDoubleValue();
	}

	public double ToDouble(IFormatProvider provider)
	{
		return this.GetDoubleValue();
	}

	public decimal ToDecimal(IFormatProvider provider)
	{
		// Converting a double to decimal throws OverflowException for NaN, infinity or too large a
		// magnitude.
		return (decimal)this.GetDoubleValue();
	}

	public DateTime ToDateTime(IFormatProvider provider)
	{
		ErrorReporter.axal(null);
		return default(DateTime);
	}

	public string ToString(IFormatProvider provider)
	{
		ErrorReporter.axal(null);
		return string.Empty;
	}

	public object ToType(Type conversionType, IFormatProvider provider)
	{
		// Only a BigInt asked for as BigInteger succeeds; the result is boxed.
		if (conversionType == typeof(BigInteger) && this.GetKind() == JsValueKind2.BigInt)
		{
			return this.GetBigValue();
		}
		ErrorReporter.axal(null);
		return null;
	}

	/// <summary>
	/// Lets callers write var (kind, number, big) = value.
	/// </summary>
	public void Deconstruct(out JsValueKind2 kindValue, out double number, out BigInteger big)
	{
		kindValue = this.GetKind();
		number = this.GetDoubleValue();
		big = this.GetBigValue();
	}
}
