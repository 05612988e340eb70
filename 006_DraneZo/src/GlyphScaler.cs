/*
 * Multiplies only the red channel by the timestamp's gouk() factor and rounds it; alpha, green and
 * blue pass through unchanged.
 */
using System;

internal sealed class GlyphScaler : TimedState
{
	public override ColorValue9 Chain(ColorValue9 color)
	{
		return new ColorValue9(color.GetAlpha(), (int)Math.Round(color.GetRed() * GetTimestamp().gouk()), color.GetGreen(), color.GetBlue());
	}

	protected override TimedState Create()
	{
		return new GlyphScaler();
	}
}
