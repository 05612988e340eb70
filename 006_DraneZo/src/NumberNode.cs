/*
 * A script number value wrapped as an object. It exposes its stored CachedNumber through
 * IPairHolder and offers static helpers that tell the two signed zeros apart.
 */
using System;
using System.Runtime.CompilerServices;

internal class NumberNode : ArrayObject, IPairHolder
{
	private CachedNumber value;

	/// <summary>
	/// Cached bit pattern of -0.0, used because -0.0 == 0.0 is true and only the bits tell the two
	/// zeros apart.
	/// </summary>
	private static readonly long NegativeZeroBits = BitConverter.DoubleToInt64Bits(-0.0);

	protected NumberNode(Context6 container, ValueKind4 kind)
		: base(container, ScriptValueType.Number, kind)
	{
		// The protected constructor starts every derived instance at CachedNumber.Zero.
		SetValue(CachedNumber.Zero);
	}

	public NumberNode(Context6 container, CachedNumber val)
		: base(container, ScriptValueType.Number, ValueKind4.Object)
	{
		SetValue(val);
	}

	JsValueType IPairHolder.GetFirst()
	{
		return JsValueType.Number;
	}

	ScriptValue2 IPairHolder.GetSecond()
	{
		return Format();
	}

	internal CachedNumber Format()
	{
		return value;
	}

	private void SetValue(CachedNumber val)
	{
		value = val;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsNegativeZero(double number)
	{
		// Non-zero values and NaN both fail the comparison with 0.0, so only +0.0 and -0.0 reach
		// the bit check.
		if (number != 0.0)
		{
			return false;
		}
		return BitConverter.DoubleToInt64Bits(number) == NegativeZeroBits;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsPositiveZero(double number)
	{
		if (number != 0.0)
		{
			return false;
		}
		return !(BitConverter.DoubleToInt64Bits(number) == NegativeZeroBits);
	}
}
