internal sealed partial class YCbCrToRgbConverter : ImageConverterBase
{
	public YCbCrToRgbConverter()
	{
		lumaRedWeight = 0.299;
		lumaGreenWeight = 0.587;
		lumaBlueWeight = 0.114;
		BuildConversionTable();
	}

	/// <summary>
	/// Builds seven 256-entry segments in 16.16 fixed point. The first three hold luma times 65536
	/// for red, green and blue. The other four hold Cr-to-red, Cb-to-green, Cr-to-green and
	/// Cb-to-blue terms centred on 128, with the green terms negated so the pixel loop only adds.
	/// Example: 2 - 2*0.299 = 1.402 is stored as 91881.
	/// </summary>
	private void BuildConversionTable()
	{
		double crToRed = 2.0 - 2.0 * lumaRedWeight;
		double cbToGreen = lumaBlueWeight * (2.0 - 2.0 * lumaBlueWeight) / lumaGreenWeight;
		double crToGreen = lumaRedWeight * (2.0 - 2.0 * lumaRedWeight) / lumaGreenWeight;
		double cbToBlue = 2.0 - 2.0 * lumaBlueWeight;
		conversionTable = new int[1792];
		for (int i = 0; i < 256; i++)
		{
			conversionTable[i] = 65536 * i;
			conversionTable[i + 256] = 65536 * i;
			conversionTable[i + 512] = 65536 * i;
			conversionTable[i + 768] = ToFixedPoint(crToRed) * (i - 128);
			conversionTable[i + 1024] = -ToFixedPoint(cbToGreen) * (i - 128);
			conversionTable[i + 1280] = -ToFixedPoint(crToGreen) * (i - 128);
			conversionTable[i + 1536] = ToFixedPoint(cbToBlue) * (i - 128);
		}
	}

	/// <summary>
	/// Rounds a positive factor to 16.16 fixed point by adding 0.5 before truncating; callers
	/// negate afterwards, so negative terms round the same way.
	/// </summary>
	private static int ToFixedPoint(double value)
	{
		double factor = value;
		return (int)(factor * 65536.0 + 0.5);
	}

	protected override void ConvertPixelRows(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			// Each row start is computed from a stride, not from the width, so bytes past a row's
			// last pixel are never read; each pixel is three bytes, Y, then Cb, then Cr.
			int sourceIndex = sourceOffset + rowStride * i;
			int destinationIndex = destinationOffset + destinationStride * i;
			for (int j = 0; j < width; j++)
			{
				int luma = source[sourceIndex++];
				int cb = source[sourceIndex++];
				int cr = source[sourceIndex++];
				// Addition binds tighter than >>, so the whole 16.16 sum is shifted back; with Y =
				// 255 and Cr = 255, red is (16711680 + 11668887) >> 16 = 433, which the clamp
				// below caps at 255.
				int red = conversionTable[luma] + conversionTable[cr + 768] >> 16;
				int green = conversionTable[luma + 256] + conversionTable[cb + 1024] + conversionTable[cr + 1280] >> 16;
				int blue = conversionTable[luma + 512] + conversionTable[cb + 1536] >> 16;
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
				destination[destinationIndex++] = (byte)red;
				destination[destinationIndex++] = (byte)green;
				destination[destinationIndex++] = (byte)blue;
			}
		}
	}
}
