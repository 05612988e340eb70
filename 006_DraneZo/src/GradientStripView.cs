/*
 * Reads the fill color from the last point and the stroke color from the first; top growth extends
 * the end, bottom growth the start.
 */
using System.Drawing;

internal sealed class GradientStripView : RectangleResizer
{
	protected override Color ReadFillColor()
	{
		return GetPoints()[GetPoints().Count - 1].GetColor();
	}

	protected override Color ReadStrokeColor()
	{
		return GetPoints()[0].GetColor();
	}

	protected override void ApplyTopGrowth(float amount)
	{
		ExtendEnd(amount);
	}

	protected override void ApplyBottomGrowth(float amount)
	{
		ExtendStart(amount);
	}
}
