/*
 * A color filter that multiplies the third component of a ColorValue6 by ftzl().fhmc() and keeps
 * the other three. Math.Round rounds half to even, so 2.5 gives 2 and 3.5 gives 4.
 */
using System;

internal sealed class ScaleTransformer : ColorFilterBase
{
	public override ColorValue6 Transform(ColorValue6 color)
	{
		return new ColorValue6(color.gpej(), color.gpek(), (int)Math.Round(color.gpel() * ftzl().fhmc()), color.gpem());
	}

	protected override ColorFilterBase CreateCopy()
	{
		// Returns a fresh instance; no state is copied from this one.
		return new ScaleTransformer();
	}
}
