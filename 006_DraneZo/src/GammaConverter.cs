/*
 * Converts between 8-bit channel values and linear light using the standard sRGB transfer curve,
 * clamping input that falls outside the range.
 */
using System;

internal sealed class GammaConverter
{
	public static double ByteToLinear(int value)
	{
		double num = (double)value / 255.0;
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
			// For example, byte 128 gives 0.502, which maps to about 0.216.
			return Math.Pow((num + 0.055) / 1.055, 2.4);
		}
		return 1.0;
	}

	public static int LinearToByte(double value)
	{
		double num = 0.0;
		if (value < 0.0)
		{
			num = 0.0;
		}
		else if (value <= 0.0031308)
		{
			num = value * 12.92;
		}
		else if (value < 1.0)
		{
			// 0.41666… is 1/2.4, the inverse of the decoding exponent.
			num = 1.055 * Math.Pow(value, 0.4166666666666667) - 0.055;
		}
		else
		{
			num = 1.0;
		}
		// Rounds to the nearest byte, so about 0.216 maps back to 128.
		return (int)Math.Round(num * 255.0);
	}
}
