/*
 * ColorRamp gives the gradient base the colors of its first and last stops from fisu, and forwards
 * start and end offsets to fiti and fith.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class ColorRamp : GradientBase
{
	protected override Color LastStopColor()
	{
		List<IOutlineStyle> stops = this.fisu();
		// The last stop is at index Count-1, so an empty stop list throws
		// ArgumentOutOfRangeException here.
		return stops[this.fisu().Count - 1].StopColor();
	}

	protected override Color FirstStopColor()
	{
		return this.fisu()[0].StopColor();
	}

	protected override void SetStartOffset(float offset)
	{
		this.fiti(offset);
	}

	protected override void SetEndOffset(float offset)
	{
		this.fith(offset);
	}
}
