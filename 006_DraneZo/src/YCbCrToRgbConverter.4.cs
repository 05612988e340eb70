using System;

/// <summary>
/// Fills a 2048-entry table of 16.16 fixed-point products, in eight blocks of 256, using the JFIF
/// luma and chroma weights. It then converts each 3-byte pixel by summing three lookups per output
/// byte and shifting right by 16. Rows start cqqa bytes apart in the source and destinationStride
/// bytes apart in the destination.
/// </summary>
internal sealed class YCbCrToRgbConverter: PixelConverter
{
	protected override void BuildColorTables()
	{
		this.arwx = new int[2048];
		for (int value = 0; value <= 255; value++)
		{
			this.arwx[value] = ToFixedPoint(0.299) * value;
			this.arwx[value + 256] = ToFixedPoint(0.587) * value;
			this.arwx[value + 512] = ToFixedPoint(0.114) * value + 32768;
			this.arwx[value + 768] = -ToFixedPoint(0.16874) * value;
			this.arwx[value + 1024] = -ToFixedPoint(0.33126) * value;
			// 8388608 is 128 in 16.16 and the extra 32767 rounds. This block serves both chroma
			// outputs, so white (255,255,255) gives 255, 128, 128.
			this.arwx[value + 1280] = ToFixedPoint(0.5) * value + 8388608 + 32768 - 1;
			this.arwx[value + 1536] = -ToFixedPoint(0.41869) * value;
			this.arwx[value + 1792] = -ToFixedPoint(0.08131) * value;
		}

	}

	protected override void ConvertYCbCrToRgb(System.Byte[] source, int sourceOffset, int sourceStride, int width, int height, System.Byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int row = 0; row < height; row++)
		{
			int sourceRow = sourceOffset + (cqqa * row);
			int target = ((row * destinationStride) + destinationOffset);
			int position = sourceRow;
			for (int column = 0; column < width; column++)
			{
				byte first = source[position++];
				byte second = source[position++];
				byte third = source[position++];
				destination[target++] = ((byte)((this.arwx[first] + this.arwx[second + 256] + this.arwx[third + 512]) >> 16));
				destination[target++] = ((byte)((this.arwx[first + 768] + this.arwx[second + 1024] + this.arwx[third + 1280]) >> 16));
				destination[target++] = ((byte)((this.arwx[first + 1280] + this.arwx[second + 1536] + this.arwx[third + 1792]) >> 16));
			}

		}

	}

	private static int ToFixedPoint(double factor)
	{
		// Adding 0.5 before truncation rounds the product, so 0.299 becomes 19595.
		int result = (int)(factor * 65536 + 0.5);
		return result;
	}
}
