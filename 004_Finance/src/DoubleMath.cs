/*
 * Thin wrappers for hashing a double and for rounding where midpoints go away from zero instead of
 * to even.
 */
using System;

internal sealed class DoubleMath
{
	private DoubleMath()
	{
	}

	public static int GetDoubleHash(double value)
	{
		return value.GetHashCode();
	}

	/// <summary>
	/// With AwayFromZero, 2.5 rounded to 0 digits gives 3 and -2.5 gives -3, where the default
	/// rounding would give 2 and -2.
	/// </summary>
	public static double RoundAwayFromZero(double value, int digits)
	{
		return Math.Round(value, digits, MidpointRounding.AwayFromZero);
	}
}
