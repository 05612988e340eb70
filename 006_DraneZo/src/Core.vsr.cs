/*
 * Scales only the green channel by the timestamp's gouk() factor, rounding to even: green 5 with
 * factor 0.5 gives 2.
 */
using System;

internal sealed class BoundsScaler : TimedState
{
	public override ColorValue9 Chain(ColorValue9 color)
	{
		return new ColorValue9(color.GetAlpha(), color.GetRed(), (int)Math.Round(color.GetGreen() * GetTimestamp().gouk()), color.GetBlue());
	}

	protected override TimedState Create()
	{
		return new BoundsScaler();
	}
}
