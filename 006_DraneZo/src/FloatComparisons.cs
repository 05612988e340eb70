/*
 * Float comparisons using an absolute tolerance, 0.0001 by default.
 */
using System;

internal static class FloatComparisons
{
	public static bool IsNearlyEqual(this float value, float other)
	{
		return value.IsNearlyEqual(other, 0.0001f);
	}

	public static bool IsNearlyEqual(this float value, float other, float tolerance)
	{
		return Math.Abs(value - other) < tolerance;
	}

	public static bool IsLessWithTolerance(this float value, float other)
	{
		return value.IsLessWithTolerance(other, 0.0001f);
	}

	/// <summary>
	/// Returns true for "less than or nearly equal": 1.00005 vs 1.0 is true, and NaN on either side
	/// gives false.
	/// </summary>
	public static bool IsLessWithTolerance(this float value, float other, float tolerance)
	{
		if (Math.Abs(value - other) < tolerance)
		{
			return true;
		}
		return value < other;
	}
}
