/*
 * Returns a ChartContext2 for the GDI renderer and a ChartTitle otherwise, each built from the
 * given font and color.
 */
using System.Drawing;

internal sealed class FontBrushFactory
{
	public static ChartElement CreateBrush(hnq renderer, Font font, Color color)
	{
		if (renderer == hnq.GDI)
		{
			return new ChartContext2(font, color);
		}
		return new ChartTitle(font, color);
	}
}
