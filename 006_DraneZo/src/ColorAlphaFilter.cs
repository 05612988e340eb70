/*
 * Keeps a color's first three channels and sets alpha to 255 times ftzl().fhmc(), rounded, so 0.5
 * gives 128.
 */
using System;

internal sealed class ColorAlphaFilter : ColorFilterBase
{
	public override ColorValue6 AdjustColor(ColorValue6 color)
	{
		return new ColorValue6(color.gpej(), color.gpek(), color.gpel(), (int)Math.Round(255d * ftzl().fhmc()));
	}

	protected override ColorFilterBase CreateCopy()
	{
		return new ColorAlphaFilter();
	}
}
