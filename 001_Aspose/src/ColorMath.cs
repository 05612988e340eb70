/*
 * Color adjustment helpers over System.Drawing.Color. Per-channel operations decode each 0..255
 * channel to linear light with ToLinear, change it there, and encode it back with ToSrgb, which
 * clamps to 0..255. Hue, saturation and lightness operations round-trip through ToHsl and FromHsl,
 * whose HsvColor carries lightness in its brightness slot. Every helper except the alpha ones
 * builds its result with FromArgb(r, g, b), so the returned color is opaque.
 */
using System;
using System.Drawing;

internal sealed class ColorMath
{
	internal static Color ShiftBrightness(Color color, double value)
	{
		int[] channels = new int[3] { color.R, color.G, color.B };
		for (int i = 0; i < 3; i++)
		{
			double linear = ToLinear(channels[i]);
			// For value <= 0 the linear channel is multiplied by 2 - value; for value > 0 it
			// becomes linear * value + (1 - value), so 0.75 turns linear 0.2 into 0.4 and 1.0
			// leaves it unchanged.
			double shifted = linear * (1.0 + (1.0 - value));
			if (value > 0.0)
			{
				shifted = linear * (1.0 - (1.0 - value)) + (1.0 - value);
			}
			channels[i] = ToSrgb(shifted);
		}
		return Color.FromArgb(channels[0], channels[1], channels[2]);
	}

	internal static Color ScaleLinearChannels(Color color, double value)
	{
		int[] channels = new int[3] { color.R, color.G, color.B };
		for (int i = 0; i < 3; i++)
		{
			// Example: channel 128 is linear 0.2159; times 0.5 gives 0.1079, which ToSrgb encodes
			// as 92.
			double linear = ToLinear(channels[i]) * value;
			if (linear < 0.0)
			{
				linear = 0.0;
			}
			else if (linear > 1.0)
			{
				linear = 1.0;
			}
			channels[i] = ToSrgb(linear);
		}
		return Color.FromArgb(channels[0], channels[1], channels[2]);
	}

	internal static Color AdjustLightness(Color color, double value)
	{
		if (value == 0.0)
		{
			return color;
		}
		HsvColor hsl = ToHsl(color);
		if (value < 0.0)
		{
			// Negative values scale lightness down and positive values move it toward 1: with
			// lightness 0.4, -0.5 gives 0.2 and 0.5 gives 0.7.
			hsl.SetBrightness(hsl.GetBrightness() * (1.0 + value));
		}
		else if (value > 0.0)
		{
			hsl.SetBrightness(hsl.GetBrightness() * (1.0 - value) + value);
		}
		return FromHsl(hsl);
	}

	internal static Color WithAlpha(Color color, double value)
	{
		// Value is an opacity fraction: 0.5 gives 127.5, which rounds away from zero to 128. A
		// result outside 0..255 makes FromArgb throw ArgumentException.
		return Color.FromArgb((int)Math.Round(255.0 * value, 0, MidpointRounding.AwayFromZero), color);
	}

	internal static Color BlendAlpha(Color color, double value)
	{
		// An opaque color stays at 255 whatever the value; alpha 0 with value 0.5 gives 128.
		return Color.FromArgb((int)Math.Round(255.0 * (1.0 - (1.0 - (double)color.A / 255.0) * value), 0, MidpointRounding.AwayFromZero), color);
	}

	internal static Color SubtractAlpha(Color color, double value)
	{
		// The expression reduces to 255 * (A/255 - value) and is then clamped, so alpha 255 with
		// value 0.25 gives 191.
		int alpha = (int)Math.Round(255.0 * (1.0 - (1.0 - (double)color.A / 255.0) - value), 0, MidpointRounding.AwayFromZero);
		alpha = Math.Min(255, alpha);
		alpha = Math.Max(0, alpha);
		return Color.FromArgb(alpha, color);
	}

	internal static Color SetRed(Color color, double value)
	{
		// ToLinear(255) is 1.0, so the new red is just ToSrgb(value): 0.5 encodes to 188.
		return Color.FromArgb(ToSrgb(ToLinear(255) * value), color.G, color.B);
	}

	internal static Color ScaleRed(Color color, double value)
	{
		return Color.FromArgb(ToSrgb(ToLinear(color.R) * value), color.G, color.B);
	}

	internal static Color OffsetRed(Color color, double value)
	{
		// The offset is added in linear space, and ToSrgb clamps the sum, so the channel never
		// leaves 0..255.
		return Color.FromArgb(ToSrgb(ToLinear(color.R) + value), color.G, color.B);
	}

	internal static Color SetGreen(Color color, double value)
	{
		int g = ToSrgb(ToLinear(255) * value);
		return Color.FromArgb(color.R, g, color.B);
	}

	internal static Color ScaleGreen(Color color, double value)
	{
		int g = ToSrgb(ToLinear(color.G) * value);
		return Color.FromArgb(color.R, g, color.B);
	}

	internal static Color OffsetGreen(Color color, double value)
	{
		int g = ToSrgb(ToLinear(color.G) + value);
		return Color.FromArgb(color.R, g, color.B);
	}

	internal static Color SetBlue(Color color, double value)
	{
		int b = ToSrgb(ToLinear(255) * value);
		return Color.FromArgb(color.R, color.G, b);
	}

	internal static Color ScaleBlue(Color color, double value)
	{
		int b = ToSrgb(ToLinear(color.B) * value);
		return Color.FromArgb(color.R, color.G, b);
	}

	internal static Color OffsetBlue(Color color, double value)
	{
		int b = ToSrgb(ToLinear(color.B) + value);
		return Color.FromArgb(color.R, color.G, b);
	}

	internal static Color InvertHue(Color color)
	{
		HsvColor hsl = ToHsl(color);
		// Adding or subtracting 180 keeps any hue from ToHsl inside 0..360.
		if (hsl.GetHue() < 180.0)
		{
			hsl.SetHue(hsl.GetHue() + 180.0);
		}
		else
		{
			hsl.SetHue(hsl.GetHue() - 180.0);
		}
		return FromHsl(hsl);
	}

	internal static Color InvertChannels(Color color)
	{
		int[] channels = new int[3] { color.R, color.G, color.B };
		for (int i = 0; i < 3; i++)
		{
			// The inversion happens in linear space, so mid-gray 128 (linear 0.216) becomes linear
			// 0.784 and encodes to 229, not 127.
			double value = 1.0 - ToLinear(channels[i]);
			channels[i] = ToSrgb(value);
		}
		return Color.FromArgb(channels[0], channels[1], channels[2]);
	}

	internal static double ToLinear(int channel)
	{
		double normalized = (double)channel / 255.0;
		double result = 0.0;
		// The branches below 0 and above 1 are reached only for channel values outside 0..255;
		// 0.04045 is the breakpoint of the standard sRGB curve.
		if (normalized < 0.0)
		{
			result = 0.0;
		}
		else if (normalized <= 0.04045)
		{
			result = normalized / 12.92;
		}
		else if (normalized <= 1.0)
		{
			result = Math.Pow((normalized + 0.055) / 1.055, 2.4);
		}
		else if (normalized > 1.0)
		{
			result = 1.0;
		}
		return result;
	}

	internal static int ToSrgb(double linear)
	{
		double g = 0.0;
		if (linear < 0.0)
		{
			g = 0.0;
		}
		else if (linear <= 0.0031308)
		{
			g = linear * 12.92;
		}
		else if (linear < 1.0)
		{
			// 0.41666... is 1/2.4, the inverse of the exponent in ToLinear.
			g = 1.055 * Math.Pow(linear, 0.41666666666666669) - 0.055;
		}
		else
		{
			g = 1.0;
		}
		return (int)Math.Round(g * 255.0, 0, MidpointRounding.AwayFromZero);
	}

	internal static Color WithHue(Color color, double value)
	{
		HsvColor hsl = ToHsl(color);
		// No range checks are done here or in the other set, scale and offset helpers below; the
		// new value goes straight into FromHsl.
		hsl.SetHue(value);
		return FromHsl(hsl);
	}

	internal static Color ScaleHue(Color color, double value)
	{
		HsvColor hsl = ToHsl(color);
		hsl.SetHue(hsl.GetHue() * value);
		return FromHsl(hsl);
	}

	internal static Color OffsetHue(Color color, double value)
	{
		HsvColor hsl = ToHsl(color);
		hsl.SetHue(hsl.GetHue() + value);
		return FromHsl(hsl);
	}

	internal static Color WithSaturation(Color color, double value)
	{
		HsvColor hsl = ToHsl(color);
		hsl.SetSaturation(value);
		return FromHsl(hsl);
	}

	internal static Color ScaleSaturation(Color color, double value)
	{
		HsvColor hsl = ToHsl(color);
		hsl.SetSaturation(hsl.GetSaturation() * value);
		return FromHsl(hsl);
	}

	internal static Color OffsetSaturation(Color color, double value)
	{
		HsvColor hsl = ToHsl(color);
		hsl.SetSaturation(hsl.GetSaturation() + value);
		return FromHsl(hsl);
	}

	internal static Color WithLightness(Color color, double value)
	{
		HsvColor hsl = ToHsl(color);
		hsl.SetBrightness(value);
		return FromHsl(hsl);
	}

	internal static Color ScaleLightness(Color color, double value)
	{
		HsvColor hsl = ToHsl(color);
		hsl.SetBrightness(hsl.GetBrightness() * value);
		return FromHsl(hsl);
	}

	internal static Color OffsetLightness(Color color, double value)
	{
		HsvColor hsl = ToHsl(color);
		hsl.SetBrightness(hsl.GetBrightness() + value);
		return FromHsl(hsl);
	}

	internal static Color EncodeGamma(Color color)
	{
		int[] channels = new int[3] { color.R, color.G, color.B };
		for (int i = 0; i < 3; i++)
		{
			// Uses a plain 1/2.2 power curve with 0.5 added before rounding and a cap at 255:
			// channel 128 gives 186.41 + 0.5, which rounds to 187.
			channels[i] = (int)Math.Round(Math.Min(255.0, 255.0 * Math.Pow((double)channels[i] / 255.0, 0.45454545454545453) + 0.5), 0, MidpointRounding.AwayFromZero);
		}
		return Color.FromArgb(channels[0], channels[1], channels[2]);
	}

	internal static Color DecodeGamma(Color color)
	{
		int[] channels = new int[3] { color.R, color.G, color.B };
		for (int i = 0; i < 3; i++)
		{
			// Inverse 2.2 power curve: channel 128 becomes 55.98, rounded to 56.
			channels[i] = (int)Math.Round(255.0 * Math.Pow((double)channels[i] / 255.0, 2.2), 0, MidpointRounding.AwayFromZero);
		}
		return Color.FromArgb(channels[0], channels[1], channels[2]);
	}

	internal static Color ToGrayscale(Color color)
	{
		// The weights sum to 1 and are applied to the stored channel values: pure red (255, 0, 0)
		// gives 54.
		int gray = (int)Math.Round((double)color.R * 0.2126 + (double)color.G * 0.7152 + (double)color.B * 0.0722, 0, MidpointRounding.AwayFromZero);
		return Color.FromArgb(gray, gray, gray);
	}

	internal static HsbColor ToHsv(Color color)
	{
		double red = (double)color.R / 255.0;
		double green = (double)color.G / 255.0;
		double blue = (double)color.B / 255.0;
		double max = Math.Max(red, Math.Max(green, blue));
		double min = Math.Min(red, Math.Min(green, blue));
		double hue = 0.0;
		// Hue is in degrees: for (255, 128, 0) red is the maximum and green >= blue, so hue = 60 *
		// 0.502 / 1 = 30.1. The +360 branch keeps hue non-negative when blue exceeds green.
		if (max == min)
		{
			hue = 0.0;
		}
		else if (max == red && green >= blue)
		{
			hue = 60.0 * (green - blue) / (max - min);
		}
		else if (max == red && green < blue)
		{
			hue = 60.0 * (green - blue) / (max - min) + 360.0;
		}
		else if (max == green)
		{
			hue = 60.0 * (blue - red) / (max - min) + 120.0;
		}
		else if (max == blue)
		{
			hue = 60.0 * (red - green) / (max - min) + 240.0;
		}
		double saturation = ((!(max == 0.0)) ? (1.0 - min / max) : 0.0);
		return new HsbColor(hue, saturation, max);
	}

	internal static HsvColor ToHsl(Color color)
	{
		double h = 0.0;
		double saturation = 0.0;
		double l = 0.0;
		double red = (double)color.R / 255.0;
		double green = (double)color.G / 255.0;
		double blue = (double)color.B / 255.0;
		double max = Math.Max(red, Math.Max(green, blue));
		double min = Math.Min(red, Math.Min(green, blue));
		if (max == min)
		{
			h = 0.0;
		}
		else if (max == red && green >= blue)
		{
			h = 60.0 * (green - blue) / (max - min);
		}
		else if (max == red && green < blue)
		{
			h = 60.0 * (green - blue) / (max - min) + 360.0;
		}
		else if (max == green)
		{
			h = 60.0 * (blue - red) / (max - min) + 120.0;
		}
		else if (max == blue)
		{
			h = 60.0 * (red - green) / (max - min) + 240.0;
		}
		l = (max + min) / 2.0;
		// Gray or black colors get saturation 0; otherwise the denominator depends on which side
		// of 0.5 the lightness falls, so (255, 0, 0) gets lightness 0.5 and saturation 1.
		if (l == 0.0 || max == min)
		{
			saturation = 0.0;
		}
		else if (0.0 < l && l <= 0.5)
		{
			saturation = (max - min) / (max + min);
		}
		else if (l > 0.5)
		{
			saturation = (max - min) / (2.0 - (max + min));
		}
		return new HsvColor(h, saturation, l);
	}

	internal static Color FromHsl(HsvColor hsl)
	{
		// Zero saturation gives a gray directly from lightness; this branch does not pass through
		// ClampChannel.
		if (hsl.GetSaturation() == 0.0)
		{
			int gray = (int)Math.Round(hsl.GetBrightness() * 255.0, 0, MidpointRounding.AwayFromZero);
			return Color.FromArgb(gray, gray, gray);
		}
		double q = ((hsl.GetBrightness() < 0.5) ? (hsl.GetBrightness() * (1.0 + hsl.GetSaturation())) : (hsl.GetBrightness() + hsl.GetSaturation() - hsl.GetBrightness() * hsl.GetSaturation()));
		double p = 2.0 * hsl.GetBrightness() - q;
		double hue = hsl.GetHue() / 360.0;
		// These are the hue positions for red, green and blue, offset by a third of the circle.
		// Each is wrapped once into 0..1 and mapped piecewise between p and q. Example: hue 0,
		// saturation 1, lightness 0.5 gives q = 1 and p = 0, and the components 1/3, 0 and 2/3 map
		// to 255, 0 and 0.
		double[] components = new double[3]
		{
			hue + 1.0 / 3.0,
			hue,
			hue - 1.0 / 3.0
		};
		for (int i = 0; i < 3; i++)
		{
			if (components[i] < 0.0)
			{
				components[i] += 1.0;
			}
			if (components[i] > 1.0)
			{
				components[i] -= 1.0;
			}
			if (components[i] * 6.0 < 1.0)
			{
				components[i] = p + (q - p) * 6.0 * components[i];
			}
			else if (components[i] * 2.0 < 1.0)
			{
				components[i] = q;
			}
			else if (components[i] * 3.0 < 2.0)
			{
				components[i] = p + (q - p) * (2.0 / 3.0 - components[i]) * 6.0;
			}
			else
			{
				components[i] = p;
			}
		}
		int red = (int)Math.Round(components[0] * 255.0, 0, MidpointRounding.AwayFromZero);
		int green = (int)Math.Round(components[1] * 255.0, 0, MidpointRounding.AwayFromZero);
		int blue = (int)Math.Round(components[2] * 255.0, 0, MidpointRounding.AwayFromZero);
		return Color.FromArgb(ClampChannel(red), ClampChannel(green), ClampChannel(blue));
	}

	private static int ClampChannel(int value)
	{
		if (value < 0)
		{
			return 0;
		}
		if (value > 255)
		{
			return 255;
		}
		return value;
	}
}
