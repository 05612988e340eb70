/*
 * Sets a color's opacity to 255 times the bnbl().guou() factor, rounded, paired with the input
 * color.
 */
using System;
using System.Drawing.Imaging;

internal sealed class OpacityEffect2 : ColorEffect
{
	public override ArgbColor ApplyOpacity(ArgbColor color)
	{
		double num = 255.0;
		int num2 = (int)System.Math.Round(num * bnbl().guou());
		ArgbColor result = new ArgbColor(num2, color);
		return result;
	}

	protected override ColorEffect CreateCopy()
	{
		return new OpacityEffect2();
	}
}
