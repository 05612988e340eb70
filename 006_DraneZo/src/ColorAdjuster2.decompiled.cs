/*
 * Raises a color's alpha by a time-driven amount, then wraps the result around the input color.
 */
using System;

internal sealed class ColorAdjuster2 : TimedState
{
	public override ColorValue9 Chain(ColorValue9 A_0)
	{
		// The fraction is scaled to 0–255 and rounded, e.g. 0.5 gives 127.5, which Math.Round
		// takes to 128 (nearest even), added to the current alpha.
		return new ColorValue9(A_0.GetAlpha() + (int)Math.Round(255.0 * GetTimestamp().GetFraction()), A_0);
	}

	protected override TimedState Create()
	{
		return new ColorAdjuster2();
	}
}
