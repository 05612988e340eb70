/*
 * Brightens a color by multiplying each RGB channel by 1.2, truncating the result and capping it
 * at 255, and keeps alpha unchanged: 100 becomes 120 and 220 becomes 255.
 */
using System;
using System.Drawing;

internal sealed class ColorBrightener2 : ColorMapper
{
	public ColorBrightener2()
	{
	}

	public override Color MapColor(Color color)
	{
		int num = Math.Min((int)((double)color.R * 1.2), 255);
		int num2 = Math.Min((int)((double)color.G * 1.2), 255);
		int num3 = Math.Min((int)((double)color.B * 1.2), 255);
		return Color.FromArgb((int)color.A, num, num2, num3);
	}
}
