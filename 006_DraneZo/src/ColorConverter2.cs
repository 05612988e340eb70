/*
 * Converts four 0–255 ink amounts to an opaque Color, with each channel equal to 255·(1−c)(1−k).
 */
using System.Drawing;

internal static class ColorConverter2
{
	public static Color CmykToColor(int R, int G, int B, int K)
	{
		double num = (double)R / 255.0;
		double num2 = (double)G / 255.0;
		double num3 = (double)B / 255.0;
		double num4 = (double)K / 255.0;
		double num5 = num * (1.0 - num4) + num4;
		double num6 = num2 * (1.0 - num4) + num4;
		double num7 = num3 * (1.0 - num4) + num4;
		// Adding 0.5 before the int cast rounds the value, so c=0 and k=0 give 255.5, which
		// becomes 255.
		num5 = (1.0 - num5) * 255.0 + 0.5;
		num6 = (1.0 - num6) * 255.0 + 0.5;
		num7 = (1.0 - num7) * 255.0 + 0.5;
		int red = (int)num5;
		int green = (int)num6;
		int blue = (int)num7;
		return Color.FromArgb(red, green, blue);
	}
}
