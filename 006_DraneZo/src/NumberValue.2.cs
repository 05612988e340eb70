/*
 * Wraps one double, set from either constructor, and reports it as boxed value, double, text and
 * truth value.
 */
using System;
using System.Globalization;

[Serializable]
internal sealed class NumberValue : tfu
{
	private double number;

	public NumberValue(double value, BindingTarget target)
		: base(target)
	{
		number = value;
	}

	public NumberValue(int value, BindingTarget target)
		: base(target)
	{
		number = value;
	}

	public override object GetBoxedValue()
	{
		return number;
	}

	/// <summary>
	/// Only 0 and NaN are false; -0.0 equals 0.0 so it is false too, while infinities are true.
	/// </summary>
	public static bool IsNonZeroNumber(double value)
	{
		if (value == 0.0)
		{
			return false;
		}
		return !double.IsNaN(value);
	}

	public override bool IsTrue()
	{
		return IsNonZeroNumber(number);
	}

	public override double GetDouble()
	{
		return number;
	}

	/// <summary>
	/// Invariant culture keeps the dot separator whatever the thread culture: 1.5 prints as "1.5".
	/// </summary>
	public override string ToString()
	{
		return number.ToString(CultureInfo.InvariantCulture);
	}

	public override object GetValue()
	{
		return number;
	}

	public override string __n451efc5f8c2deae8bc7fa887()
	{
		return StringTable.bjbg(391338033);
	}

	public override string GetUnitName()
	{
		return StringTable.bjbg(391320265);
	}
}
