/*
 * Treats two values as differing only when their absolute difference is strictly greater than
 * mWidth, so a difference equal to the width still counts as within tolerance. The zero test uses
 * the same bound on the value's magnitude.
 */
using System;

internal sealed class ToleranceComparer : ThresholdComparerBase
{
	private readonly double mWidth;

	public ToleranceComparer(double width)
	{
		mWidth = width;
	}

	protected override bool ExceedsTolerance(double x, double y)
	{
		return Math.Abs(x - y) > mWidth;
	}

	protected override bool ExceedsToleranceFromZero(double x)
	{
		return Math.Abs(x) > mWidth;
	}
}
