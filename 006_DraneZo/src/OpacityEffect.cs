/*
 * Rebuilds a color with the second component set to the opacity setting times 255, rounded,
 * keeping the other three components. For example, 0.5 gives 128.
 */
using System;

internal sealed class OpacityEffect : ColorEffect
{
	public override ArgbColor ApplyOpacity(ArgbColor color)
	{
		int first = color.GetFirstComponent();
		int opacity = (int)Math.Round(255.0 * GetSettings().GetOpacity());
		return new ArgbColor(first, opacity, color.GetThirdComponent(), color.GetFourthComponent());
	}

	protected override ColorEffect CreateCopy()
	{
		return new OpacityEffect();
	}
}
