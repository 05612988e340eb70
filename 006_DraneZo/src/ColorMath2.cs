/*
 * Static helpers that convert colours between float, double and byte components, gray,
 * four-component ink values, hue/saturation/value and System.Drawing.Color. They also map
 * colour-space names to component counts and arrays. Name-based methods compare against decoded
 * strings and return null, or a default count, for unknown names. Pixel writers flatten alpha
 * against white, so the output never carries transparency.
 */
using System;
using System.Drawing;

internal sealed class ColorMath2
{
	/// <summary>
	/// Returns 1, 4 or 3. Any name that matches none of the decoded strings falls to 3. Only the
	/// first comparison in each of the first two tests is case-insensitive, and a null name throws.
	/// </summary>
	public static int ParseCategory(string name)
	{
		bool isSingleComponent = name.ToUpper().Equals(StringDecoder2.GetString(1580222789)) || name.Equals(StringDecoder2.GetString(1580633118));
		int category;
		if (isSingleComponent)
		{
			category = 1;
		}
		else
		{
			bool isFourComponent = name.ToUpper().Equals(StringDecoder2.GetString(1580292651)) || name.Equals(StringDecoder2.GetString(1580633103));
			if (isFourComponent)
			{
				category = 4;
			}
			else
			{
				bool isThreeComponent = name.Equals(StringDecoder2.GetString(1580222737)) || name.Equals(StringDecoder2.GetString(1581235318));
				if (isThreeComponent)
				{
					category = 3;
				}
				else
				{
					bool isOtherFourComponent = name.Equals(StringDecoder2.GetString(1581235200));
					if (isOtherFourComponent)
					{
						category = 4;
					}
					else
					{
						bool isOtherSingleComponent = name.Equals(StringDecoder2.GetString(1580222721));
						if (isOtherSingleComponent)
						{
							category = 1;
						}
						else
						{
							category = 3;
						}
					}
				}
			}
		}
		return category;
	}

	public static Color FromFloatRgb(float red, float green, float blue)
	{
		// Components are expected in 0..1; the byte cast truncates, so 0.5 gives 127.
		Color color = Color.FromArgb((byte)(255f * red), (byte)(255f * green), (byte)(255f * blue));
		return color;
	}

	public static Color FromDoubleRgb(double red, double green, double blue)
	{
		Color color = Color.FromArgb((byte)(255.0 * red), (byte)(255.0 * green), (byte)(255.0 * blue));
		return color;
	}

	public static Color GrayFromFloat(float gray)
	{
		byte level = (byte)(255f * gray);
		Color color = Color.FromArgb(level, level, level);
		return color;
	}

	public static Color BlendOverWhiteFloat(float cyan, float magenta, float yellow, float black)
	{
		// Each channel is 255·(1−ink)·(1−black). With cyan 0 and black 0.5, red is 127.
		byte red = (byte)(255f * (1f - cyan) * (1f - black));
		byte green = (byte)(255f * (1f - magenta) * (1f - black));
		byte blue = (byte)(255f * (1f - yellow) * (1f - black));
		Color color = Color.FromArgb(red, green, blue);
		return color;
	}

	public static Color BlendOverWhiteBytes(byte cyan, byte magenta, byte yellow, byte black)
	{
		// Byte version of the same product, using integer division. With cyan 0 and black 128, red
		// is 255·127/255 = 127.
		byte red = (byte)((255 - cyan) * (255 - black) / 255);
		byte green = (byte)((255 - magenta) * (255 - black) / 255);
		byte blue = (byte)((255 - yellow) * (255 - black) / 255);
		Color color = Color.FromArgb(red, green, blue);
		return color;
	}

	/// <summary>
	/// Returns {hue, saturation, value}, each in 0..1. The third element is max/255, not a
	/// lightness average.
	/// </summary>
	public static float[] RgbToHsl(int red, int green, int blue)
	{
		float[] result = new float[3];
		int max = red > green ? red : green;
		if (blue > max)
		{
			max = blue;
		}
		int min = red < green ? red : green;
		if (blue < min)
		{
			min = blue;
		}
		float value = max / 255f;
		float saturation;
		if (max != 0)
		{
			saturation = (float)(max - min) / (float)max;
		}
		else
		{
			saturation = 0f;
		}
		float hue;
		// Gray input, or all zero, has no hue, so hue is set to 0.
		if (saturation == 0f)
		{
			hue = 0f;
		}
		else
		{
			float redDistance = (float)(max - red) / (float)(max - min);
			float greenDistance = (float)(max - green) / (float)(max - min);
			float blueDistance = (float)(max - blue) / (float)(max - min);
			if (red == max)
			{
				// The hue sector is picked by the largest channel. Pure blue (0,0,255) takes the
				// last branch: 4 + 1 − 1 = 4, and 4/6 gives 0.667.
				hue = blueDistance - greenDistance;
			}
			else if (green == max)
			{
				hue = 2f + redDistance - blueDistance;
			}
			else
			{
				hue = 4f + greenDistance - redDistance;
			}
			hue /= 6f;
			if (hue < 0f)
			{
				// Red-dominant colours can give a negative hue. Adding 1 wraps it back into 0..1.
				hue++;
			}
		}
		result[0] = hue;
		result[1] = saturation;
		result[2] = value;
		return result;
	}

	public static Color HsvToRgb(float hue, float saturation, float value)
	{
		int red = 0;
		int green = 0;
		int blue = 0;
		if (saturation == 0f)
		{
			// Zero saturation gives gray. The + 0.5 rounds to nearest instead of truncating.
			int gray = (int)(value * 255f + 0.5f);
			blue = gray;
			green = gray;
			red = gray;
		}
		else
		{
			// Only the fractional part of hue is used, so 1.0 acts like 0. Hue 0.5 gives sector
			// 3.0 and fraction 0.
			float sector = (hue - (float)Math.Floor(hue)) * 6f;
			float fraction = sector - (float)Math.Floor(sector);
			float low = value * (1f - saturation);
			float falling = value * (1f - saturation * fraction);
			float rising = value * (1f - saturation * (1f - fraction));
			Console.Error.Write(string.Empty);
			// Each case gives one channel the full value, one the floor value and one a ramp. Hue
			// 0.5 at full saturation and value gives (0, 255, 255).
			switch ((int)sector)
			{
			case 0:
				red = (int)(value * 255f + 0.5f);
				green = (int)(rising * 255f + 0.5f);
				blue = (int)(low * 255f + 0.5f);
				break;
			case 1:
				red = (int)(falling * 255f + 0.5f);
				green = (int)(value * 255f + 0.5f);
				blue = (int)(low * 255f + 0.5f);
				break;
			case 2:
				red = (int)(low * 255f + 0.5f);
				green = (int)(value * 255f + 0.5f);
				blue = (int)(rising * 255f + 0.5f);
				break;
			case 3:
				red = (int)(low * 255f + 0.5f);
				green = (int)(falling * 255f + 0.5f);
				blue = (int)(value * 255f + 0.5f);
				break;
			case 4:
				red = (int)(rising * 255f + 0.5f);
				green = (int)(low * 255f + 0.5f);
				blue = (int)(value * 255f + 0.5f);
				break;
			case 5:
				red = (int)(value * 255f + 0.5f);
				green = (int)(low * 255f + 0.5f);
				blue = (int)(falling * 255f + 0.5f);
				break;
			}
		}
		Color color = Color.FromArgb(red, green, blue);
		return color;
	}

	public static float[] ToDeviceComponents(float[] components, string colorSpace)
	{
		// Gray and RGB inputs are clamped to 0..1. The four-component branch is not clamped.
		// Unrecognised names return null.
		bool isGray = colorSpace.Equals(StringDecoder2.GetString(1580493378)) || colorSpace.Equals(StringDecoder2.GetString(1580633118));
		float[] result;
		if (isGray)
		{
			float gray = Math.Max(0f, Math.Min(1f, components[0]));
			result = new float[]
			{
				gray,
				gray,
				gray
			};
		}
		else
		{
			bool isRgb = colorSpace.Equals(StringDecoder2.GetString(1580292625)) || colorSpace.Equals(StringDecoder2.GetString(1580633129));
			if (isRgb)
			{
				float red = Math.Max(0f, Math.Min(1f, components[0]));
				float green = Math.Max(0f, Math.Min(1f, components[1]));
				float blue = Math.Max(0f, Math.Min(1f, components[2]));
				result = new float[]
				{
					red,
					green,
					blue
				};
			}
			else
			{
				bool isCmyk = colorSpace.Equals(StringDecoder2.GetString(1580292651)) || colorSpace.Equals(StringDecoder2.GetString(1580633103));
				if (isCmyk)
				{
					// Each output is (1 − ink)·(1 − black), read from components[0..3].
					float red = (1f - components[0]) * (1f - components[3]);
					float green = (1f - components[1]) * (1f - components[3]);
					float blue = (1f - components[2]) * (1f - components[3]);
					result = new float[]
					{
						red,
						green,
						blue
					};
				}
				else
				{
					result = null;
				}
			}
		}
		return result;
	}

	public static float[] ColorToFloats(Color color)
	{
		return new float[]
		{
			color.R / 255f,
			color.G / 255f,
			color.B / 255f
		};
	}

	public static float[] ConvertComponents(string colorSpace, float[] rgb)
	{
		float[] result;
		// This dispatch matches names exactly, with none of the upper-casing used in
		// ParseCategory.
		if (colorSpace.Equals(StringDecoder2.GetString(1580633118)))
		{
			result = new float[1];
			// Weighted luminance. The weights add up to 1, so white (1,1,1) maps to 1.
			result[0] = (float)(0.3 * rgb[0] + 0.59 * rgb[1] + 0.11 * rgb[2]);
		}
		else if (colorSpace.Equals(StringDecoder2.GetString(1580633129)))
		{
			// The caller's array is returned as is, not a new one.
			result = rgb;
		}
		else if (colorSpace.Equals(StringDecoder2.GetString(1580633103)))
		{
			float cyan = 1f - rgb[0];
			float magenta = 1f - rgb[1];
			float yellow = 1f - rgb[2];
			// Black is the smallest of the three inverted channels. The three ink values are still
			// clamped without removing it.
			float black = Math.Min(cyan, Math.Min(magenta, yellow));
			result = new float[4];
			result[0] = Math.Min(1f, Math.Max(0f, cyan));
			result[1] = Math.Min(1f, Math.Max(0f, magenta));
			result[2] = Math.Min(1f, Math.Max(0f, yellow));
			result[3] = Math.Min(1f, Math.Max(0f, black));
		}
		else
		{
			result = null;
		}
		return result;
	}

	public static byte[] ColorsToBytes(Color[] colors)
	{
		// Three bytes per colour, in R, G, B order, with no alpha byte.
		byte[] pixels = new byte[colors.Length * 3];
		for (int index = 0; index < colors.Length; index++)
		{
			WritePixel(colors[index], pixels, index * 3);
		}
		return pixels;
	}

	public static void WritePixel(Color color, byte[] pixels, int offset)
	{
		// Blends over white: channel·A/255 + (255 − A). With R = 200 and A = 128: 200·0.502 + 127
		// ≈ 227.4, which truncates to 227. Fully opaque colours pass through unchanged.
		pixels[offset] = (byte)(color.R * (color.A / 255f) + (255 - color.A));
		pixels[offset + 1] = (byte)(color.G * (color.A / 255f) + (255 - color.A));
		pixels[offset + 2] = (byte)(color.B * (color.A / 255f) + (255 - color.A));
	}

	public static double[] ColorToDoubles(Color color)
	{
		double[] result = new double[3];
		// Same white blend as WritePixel, then scaled to 0..1 without truncation.
		result[0] = (color.R * (color.A / 255.0) + (255 - color.A)) / 255.0;
		result[1] = (color.G * (color.A / 255.0) + (255 - color.A)) / 255.0;
		result[2] = (color.B * (color.A / 255f) + (255 - color.A)) / 255.0;
		return result;
	}
}
