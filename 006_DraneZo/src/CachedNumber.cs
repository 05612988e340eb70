/*
 * Wraps a double as a numeric script value and reuses shared instances where it can: integers 0 to
 * 10239 come from a prebuilt table, and -1, both infinities and NaN have fixed instances, while
 * other values get a new object. The integral constructors tag the base with ValueKind4.Integer
 * when the value fits in int, otherwise Number; the double constructor always tags it Number.
 * Equality compares the doubles with NaN never equal, and numeric equality also accepts values
 * that BigNumberHelper recognises.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Numerics;
using System.Runtime.CompilerServices;

internal sealed class CachedNumber : ScriptValue2, IEquatable<CachedNumber>
{
	/// <summary>
	/// Hidden from debugger variable views.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly double Value;

	/// <summary>
	/// Bit pattern of -0.0, which == cannot tell apart from 0.0.
	/// </summary>
	internal static readonly long NegativeZeroBits;

	/// <summary>
	/// Shared instances for 0 to 10239, indexed by the value itself; filled last in the static
	/// constructor.
	/// </summary>
	private static readonly CachedNumber[] SmallValues;

	internal static readonly CachedNumber NaN;

	internal static readonly CachedNumber NegativeOneDouble;

	internal static readonly CachedNumber PositiveInfinityValue;

	internal static readonly CachedNumber NegativeInfinityValue;

	internal static readonly CachedNumber NegativeOne;

	internal static readonly CachedNumber NegativeZero;

	internal static readonly CachedNumber Zero;

	internal static readonly CachedNumber One;

	internal static readonly CachedNumber Two;

	internal static readonly CachedNumber Three;

	internal static readonly CachedNumber Pi;

	static CachedNumber()
	{
		NegativeZeroBits = BitConverter.DoubleToInt64Bits(-0.0);
		NaN = new CachedNumber(double.NaN);
		NegativeOneDouble = new CachedNumber(-1.0);
		PositiveInfinityValue = new CachedNumber(double.PositiveInfinity);
		NegativeInfinityValue = new CachedNumber(double.NegativeInfinity);
		// The Create overloads read NegativeOne and SmallValues, so these are built here before
		// any factory call. NegativeOne comes from the int constructor (Integer kind) while
		// NegativeOneDouble comes from the double one (Number kind). Zero, One, Two and Three are
		// separate objects from the table entries 0 to 3 that Create returns.
		NegativeOne = new CachedNumber(-1);
		NegativeZero = new CachedNumber(-0.0);
		Zero = new CachedNumber(0);
		One = new CachedNumber(1);
		Two = new CachedNumber(2);
		Three = new CachedNumber(3);
		Pi = new CachedNumber(Math.PI);
		CachedNumber[] array = new CachedNumber[10240];
		// A ushort counter is enough because 10239 fits in it; each entry uses the uint
		// constructor and so is Integer kind.
		ushort num = 0;
		while (num < array.Length)
		{
			array[num] = new CachedNumber((uint)num);
			num = (ushort)(num + 1);
		}
		SmallValues = array;
	}

	public CachedNumber(double value)
		: base(JsValueType.Number)
	{
		Value = value;
	}

	public CachedNumber(int value)
		: base(ValueKind4.Integer)
	{
		Value = value;
	}

	/// <summary>
	/// Values up to int.MaxValue are tagged Integer, which keeps the int cast in IsTruthy exact.
	/// </summary>
	public CachedNumber(uint value)
		: base((value <= int.MaxValue) ? ValueKind4.Integer : ValueKind4.Number)
	{
		Value = value;
	}

	public CachedNumber(ulong value)
		: base((value <= int.MaxValue) ? ValueKind4.Integer : ValueKind4.Number)
	{
		Value = value;
	}

	public CachedNumber(long value)
		: base((value <= int.MaxValue && value >= int.MinValue) ? ValueKind4.Integer : ValueKind4.Number)
	{
		Value = value;
	}

	public override object GetValueObject()
	{
		return Value;
	}

	internal override bool IsTruthy()
	{
		// Integer kind means the value fits in int, so the cast loses nothing.
		if (dpxa == ValueKind4.Integer)
		{
			return (int)Value != 0;
		}
		// -0.0 compares equal to 0.0, so negative zero is falsy, and NaN is falsy through the
		// second test.
		if (Value != 0.0)
		{
			return !double.IsNaN(Value);
		}
		return false;
	}

	internal static CachedNumber Create(object value)
	{
		// Int64 goes to the long factory, UInt32 and UInt64 to the ulong one, and every other type
		// code goes through Convert.ToInt32, which throws for values it cannot convert or that
		// overflow int; a null value fails at GetType.
		switch (Type.GetTypeCode(value.GetType()))
		{
		case TypeCode.Int64:
			return Create(Convert.ToInt64(value, CultureInfo.InvariantCulture));
		case TypeCode.UInt32:
		case TypeCode.UInt64:
			return Create(Convert.ToUInt64(value, CultureInfo.InvariantCulture));
		}
		return Create(Convert.ToInt32(value, CultureInfo.InvariantCulture));
	}

	public static CachedNumber Create(decimal value)
	{
		return Create((double)value);
	}

	public static CachedNumber Create(double value)
	{
		// Values that Checks.gapx accepts, that lie strictly inside the long range and that are
		// not -0.0 go through the long factory, so 5.0 returns the table entry for 5; -0.0 is kept
		// out so it keeps its sign.
		if (Checks.gapx(value) && value > -9.223372036854776E+18 && value < 9.223372036854776E+18 && !NumberNode.IsNegativeZero(value))
		{
			long num = (long)value;
			// Create(long) would allocate for -1 because it fails that overload's unsigned range
			// test, so -1 is mapped to the shared instance here.
			if (num != -1)
			{
				return Create(num);
			}
			return NegativeOne;
		}
		return CreateFromDouble(value);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static CachedNumber CreateFromDouble(double doubleValue)
	{
		// NaN fails both comparisons and infinities lie outside the range, so only finite values
		// get a new instance here; the rest map to the shared instances below.
		if (doubleValue <= double.MaxValue && doubleValue >= double.MinValue)
		{
			return new CachedNumber(doubleValue);
		}
		if (double.IsNegativeInfinity(doubleValue))
		{
			return NegativeInfinityValue;
		}
		if (double.IsPositiveInfinity(doubleValue))
		{
			return PositiveInfinityValue;
		}
		if (double.IsNaN(doubleValue))
		{
			return NaN;
		}
		return new CachedNumber(doubleValue);
	}

	public static CachedNumber Create(byte value)
	{
		return SmallValues[value];
	}

	internal static CachedNumber Create(sbyte value)
	{
		CachedNumber[] array = SmallValues;
		// Negative sbytes become large uint values (-3 becomes 4294967293), fail the range test
		// and get a new instance; 0 to 127 come from the table.
		uint num = (uint)value;
		if (num < (uint)array.Length)
		{
			return array[num];
		}
		return new CachedNumber((int)value);
	}

	public static CachedNumber Create(int value)
	{
		CachedNumber[] array = SmallValues;
		// The uint cast folds both bounds into one test, since negatives become large and fail it.
		if ((uint)value < (uint)array.Length)
		{
			return array[value];
		}
		if (value == -1)
		{
			return NegativeOne;
		}
		return new CachedNumber(value);
	}

	internal static CachedNumber Create(uint value)
	{
		CachedNumber[] array = SmallValues;
		if (value < (uint)array.Length)
		{
			return array[value];
		}
		return new CachedNumber(value);
	}

	internal static CachedNumber Create(ulong value)
	{
		if (value >= (ulong)SmallValues.Length)
		{
			return new CachedNumber(value);
		}
		return SmallValues[value];
	}

	public static CachedNumber Create(long value)
	{
		// Casting to ulong makes every negative, -1 included, exceed the table length, so each
		// gets a new instance.
		if ((ulong)value >= (ulong)SmallValues.Length)
		{
			return new CachedNumber(value);
		}
		return SmallValues[value];
	}

	public static CachedNumber Create(ScriptValue2 value)
	{
		// An existing CachedNumber is returned as is; any other value is converted through
		// Checks.gaop first.
		CachedNumber number = value as CachedNumber;
		if (number != null)
		{
			return number;
		}
		return Create(Checks.gaop(value));
	}

	public override string ToString()
	{
		return Checks.gapq(Value);
	}

	internal bool IsNaNValue()
	{
		return double.IsNaN(Value);
	}

	internal bool IsIntegerLike()
	{
		// IsWhole and IsFiniteNumber test for negative and positive zero through NumberNode, so
		// this is true only for either zero.
		if (IsWhole())
		{
			return true;
		}
		return IsFiniteNumber();
	}

	internal bool IsWhole()
	{
		return NumberNode.IsNegativeZero(Value);
	}

	internal bool IsFiniteNumber()
	{
		return NumberNode.IsPositiveZero(Value);
	}

	internal bool IsPositiveInfinity()
	{
		return double.IsPositiveInfinity(Value);
	}

	internal bool IsNegativeInfinity()
	{
		return double.IsNegativeInfinity(Value);
	}

	protected internal override bool EqualsNumeric(ScriptValue2 other)
	{
		CachedNumber number = other as CachedNumber;
		if (number != null)
		{
			return Equals(number);
		}
		// When BigNumberHelper.exaj accepts other, equality needs Checks.gapx to accept Value and
		// its BigInteger conversion to equal BigNumberHelper.exax(other); the && keeps the
		// conversion from running otherwise.
		if (BigNumberHelper.exaj(other))
		{
			return Checks.gapx(Value) && new BigInteger(Value) == BigNumberHelper.exax(other);
		}
		return base.EqualsNumeric(other);
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as CachedNumber);
	}

	public override bool Equals(ScriptValue2 other)
	{
		return Equals(other as CachedNumber);
	}

	public bool Equals(CachedNumber other)
	{
		if (other == null)
		{
			return false;
		}
		// NaN is tested before the reference check, so a NaN instance is unequal even to itself.
		if (double.IsNaN(Value) || double.IsNaN(other.Value))
		{
			return false;
		}
		if (ReferenceEquals(this, other))
		{
			return true;
		}
		// 0.0 and -0.0 compare equal here.
		return Value == other.Value;
	}

	public override int GetHashCode()
	{
		return Value.GetHashCode();
	}
}
