/*
 * Converts a value between the four TagKind values Option16 to Option19, the only ones Evaluate
 * accepts. Combine picks a helper by the source unit, and each helper then picks a fixed factor by
 * the target unit. The factors match the degree, grad, radian and turn ratios that the helper
 * names suggest.
 */
using System;

internal sealed class AngleUnitConverter2 : Evaluator2
{
	public override bool Evaluate(TagKind unit)
	{
		return TagKind.Option16 == unit || TagKind.Option17 == unit || TagKind.Option18 == unit || TagKind.Option19 == unit;
	}

	public override double Combine(double value, TagKind from, TagKind to)
	{
		if (TagKind.Option16 == from)
		{
			return AngleUnitConverter2.FromDegrees(value, to);
		}
		if (TagKind.Option17 == from)
		{
			return AngleUnitConverter2.FromGrads(value, to);
		}
		if (TagKind.Option18 == from)
		{
			return AngleUnitConverter2.FromRadians(value, to);
		}
		// Any source other than Option16 to Option18 ends up here, including kinds that Evaluate
		// would reject.
		return AngleUnitConverter2.FromTurns(value, to);
	}

	private static double FromDegrees(double value, TagKind to)
	{
		if (TagKind.Option16 == to)
		{
			return value;
		}
		if (TagKind.Option18 == to)
		{
			return value / 57.295779;
		}
		if (TagKind.Option17 == to)
		{
			return value / 0.9;
		}
		return value / 360d;
	}

	private static double FromRadians(double value, TagKind to)
	{
		if (TagKind.Option18 == to)
		{
			return value;
		}
		if (TagKind.Option16 == to)
		{
			return value * 57.295779;
		}
		if (TagKind.Option17 == to)
		{
			return value / 0.015707;
		}
		return value / 6.283185;
	}

	private static double FromGrads(double value, TagKind to)
	{
		if (TagKind.Option17 == to)
		{
			return value;
		}
		if (TagKind.Option16 == to)
		{
			return value * 0.9;
		}
		if (TagKind.Option18 == to)
		{
			return value * 0.015707;
		}
		return value / 400d;
	}

	private static double FromTurns(double value, TagKind to)
	{
		if (to == TagKind.Option19)
		{
			return value;
		}
		// Only the fractional part of the turn count is kept. For example, 2.25 turns to Option16
		// gives 0.25 * 360 = 90. A whole count such as 3.0 leaves a fraction near zero, which is
		// replaced by one full turn and gives 360.
		double fraction = value % 1d;
		if (Math.Abs(fraction) < 1E-05)
		{
			fraction = 1d;
		}
		if (TagKind.Option16 == to)
		{
			return fraction * 360d;
		}
		if (TagKind.Option18 == to)
		{
			return fraction * 6.283185;
		}
		return fraction * 400d;
	}
}
