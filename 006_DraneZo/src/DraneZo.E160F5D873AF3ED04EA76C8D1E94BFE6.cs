/// <summary>
/// Converts rows of packed 3-byte Y, U, V pixels into 2-byte pixels. It uses a 16.16 fixed-point
/// table that the constructor builds once from the red, green and blue weights.
/// </summary>
internal sealed class YuvToRgb565Converter : ColorConverterBase
{
	private double redWeight;

	private double greenWeight;

	private double blueWeight;

	private int[] lookupTable;

	public YuvToRgb565Converter()
	{
		this.redWeight = 0.299;
		this.greenWeight = 0.587;
		this.blueWeight = 0.114;
		this.BuildLookupTable();
	}

	private void BuildLookupTable()
	{
		// num scales V into red and num4 scales U into blue. num2 and num3 are the U and V parts
		// of green, each divided by the green weight.
		double num = 2.0 - 2.0 * this.redWeight;
		double num2 = this.blueWeight * (2.0 - 2.0 * this.blueWeight) / this.greenWeight;
		double num3 = this.redWeight * (2.0 - 2.0 * this.redWeight) / this.greenWeight;
		double num4 = 2.0 - 2.0 * this.blueWeight;
		// There are seven 256-entry sections: Y for red, green and blue (each Y shifted left 16),
		// then V→red, U→green, V→green and U→blue. Chroma is centred on 128, so 128 adds nothing.
		this.lookupTable = new int[1792];
		for (int i = 0; i < 256; i++)
		{
			this.lookupTable[i] = 65536 * i;
			this.lookupTable[i + 256] = 65536 * i;
			this.lookupTable[i + 512] = 65536 * i;
			this.lookupTable[i + 768] = YuvToRgb565Converter.ToFixedPoint(num) * (i - 128);
			this.lookupTable[i + 1024] = -YuvToRgb565Converter.ToFixedPoint(num2) * (i - 128);
			this.lookupTable[i + 1280] = -YuvToRgb565Converter.ToFixedPoint(num3) * (i - 128);
			this.lookupTable[i + 1536] = YuvToRgb565Converter.ToFixedPoint(num4) * (i - 128);
		}
	}

	private static int ToFixedPoint(double value)
	{
		// Rounds half up for positive values, so 1.402 gives 91881.
		return (int)(value * 65536.0 + 0.5);
	}

	protected override void ConvertToRgb565(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int row = 0; row < height; row++)
		{
			// Source rows step by the inherited cqqa and destination rows by destinationStride.
			int rowStart = sourceOffset + this.cqqa * row;
			int dst = row * destinationStride + destinationOffset;
			for (int col = 0; col < width; col++)
			{
				int src = col * 3 + rowStart;
				byte y = source[src++];
				byte u = source[src++];
				byte v = source[src++];
				// Because + binds tighter than >>, the whole sum is shifted. For example, y=100
				// and v=200 give 6553600 + 91881*72 = 13169032, and 13169032 >> 16 = 200.
				int red = this.lookupTable[y] + this.lookupTable[v + 768] >> 16;
				int green = this.lookupTable[y + 256] + this.lookupTable[u + 1024] + this.lookupTable[v + 1280] >> 16;
				int blue = this.lookupTable[y + 512] + this.lookupTable[u + 1536] >> 16;
				// Chroma can push a channel outside 0..255, so each channel is clamped.
				if (red < 0)
				{
					red = 0;
				}
				else if (red > 255)
				{
					red = 255;
				}
				if (green < 0)
				{
					green = 0;
				}
				else if (green > 255)
				{
					green = 255;
				}
				if (blue < 0)
				{
					blue = 0;
				}
				else if (blue > 255)
				{
					blue = 255;
				}
				// Dividing by 255/31 and rounding gives 5 bits, so 255→31 and 128→16. Blue goes at
				// bit 0, green at bit 5 and red at bit 10.
				int pixel = (31 & (int)((double)blue / 8.225806451612904 + 0.5)) | (31 & (int)((double)green / 8.225806451612904 + 0.5)) << 5 | (31 & (int)((double)red / 8.225806451612904 + 0.5)) << 10;
				// The low byte is written first.
				destination[dst++] = (byte)(pixel & 0xFF);
				destination[dst++] = (byte)((pixel & 0xFF00) >> 8);
			}
		}
	}
}
