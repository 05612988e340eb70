/*
 * Converts 0–255 sRGB channel values to linear intensity and back with the piecewise sRGB curve,
 * clamping out-of-range input.
 */
using System;

internal sealed class SrgbConverter
{
	public static double SrgbToLinear(int u)
	{
		double num = (double)u / 255.0;
		if (num < 0.0)
		{
			return 0.0;
		}
		if (num <= 0.04045)
		{
			return num / 12.92;
		}
		if (num <= 1.0)
		{
			return Math.Pow((num + 0.055) / 1.055, 2.4);
		}
		return 1.0;
	}

	public static int LinearToSrgb(double c)
	{
		double num = 0.0;
		if (c < 0.0)
		{
			num = 0.0;
		}
		else if (c <= 0.0031308)
		{
			num = c * 12.92;
		}
		else if (c < 1.0)
		{
			num = 1.055 * Math.Pow(c, 1.0 / 2.4) - 0.055;
		}
		else
		{
			num = 1.0;
		}
		// Rounds to nearest: linear 0.5 becomes about 0.735, so 188.
		return (int)Math.Round(num * 255.0);
	}
}
