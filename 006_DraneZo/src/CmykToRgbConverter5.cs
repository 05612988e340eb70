/// <summary>
/// Converts CMYK pixels, with an optional fifth alpha byte, into four-byte RGBA output; bytes per
/// pixel come from exzf.dfyc(), and each colour channel is inverted, multiplied by the inverted
/// black factor and clamped.
/// </summary>
internal sealed class CmykToRgbConverter5 : PixelConverterBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		bool hasAlpha = base.exzf.dfyc() == 5;
		for (int i = 0; i < height; i++)
		{
			int rowStart = sourceOffset + this.exzd * i;
			int target = i * destinationStride + destinationOffset;
			for (int j = 0; j < width; j++)
			{
				int index = j * base.exzf.dfyc() + rowStart;
				double cyan = 1.0 - (double)source[index++] / 255.0;
				double magenta = 1.0 - (double)source[index++] / 255.0;
				double yellow = 1.0 - (double)source[index++] / 255.0;
				double black = 1.0 - (double)source[index++] / 255.0;
				// Since 1 - cyan equals the raw byte over 255, red is the raw cyan byte times the
				// raw black byte over 255: bytes 255 and 128 give 128.
				destination[target++] = (byte)CmykToRgbConverter5.Clamp(255.0 * (1.0 - cyan) * (1.0 - black), 0.0, 255.0);
				destination[target++] = (byte)CmykToRgbConverter5.Clamp(255.0 * (1.0 - magenta) * (1.0 - black), 0.0, 255.0);
				destination[target++] = (byte)CmykToRgbConverter5.Clamp(255.0 * (1.0 - yellow) * (1.0 - black), 0.0, 255.0);
				int alpha;
				// With four bytes per pixel alpha is an opaque 255; with five it is the byte after
				// black.
				if (!hasAlpha)
				{
					alpha = 255;
				}
				else
				{
					alpha = (int)source[index];
				}
				destination[target++] = (byte)alpha;
			}
		}
	}

	private static double Clamp(double value, double min, double max)
	{
		if (value < min)
		{
			return min;
		}
		if (value > max)
		{
			return max;
		}
		return value;
	}
}
