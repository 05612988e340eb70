/// <summary>
/// Each source pixel holds four stored bytes that are inverted into cyan, magenta, yellow and
/// black, with an optional fifth byte for alpha. Each output pixel is four bytes in RGBA order.
/// </summary>
internal sealed class CmykPixelConverter : PixelConverter
{
	protected override void ConvertRows(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		// A fifth component is taken as alpha; with any other count, alpha is fixed at 255.
		bool hasAlpha = this.ColorSpace.GetComponentCount() == 5;
		for (int row = 0; row < height; row++)
		{
			int rowStart = sourceOffset + this.RowStride * row;
			int target = row * destinationStride + destinationOffset;
			for (int column = 0; column < width; column++)
			{
				// The per-pixel stride is the component count, so with five components the alpha
				// byte is skipped over correctly.
				int index = column * this.ColorSpace.GetComponentCount() + rowStart;
				double cyan = 1.0 - (double)source[index++] / 255.0;
				double magenta = 1.0 - (double)source[index++] / 255.0;
				double yellow = 1.0 - (double)source[index++] / 255.0;
				double black = 1.0 - (double)source[index++] / 255.0;
				// The formulas undo the inversion, so each channel equals the stored byte times
				// the stored black byte divided by 255. For example, stored 200 and black 255 give
				// 200, while stored 200 and black 0 give 0.
				destination[target++] = (byte)Clamp(255.0 * (1.0 - cyan) * (1.0 - black), 0.0, 255.0);
				destination[target++] = (byte)Clamp(255.0 * (1.0 - magenta) * (1.0 - black), 0.0, 255.0);
				destination[target++] = (byte)Clamp(255.0 * (1.0 - yellow) * (1.0 - black), 0.0, 255.0);
				destination[target++] = (byte)(hasAlpha ? source[index] : 255);
			}
		}
	}

	private static double Clamp(double value, double minimum, double maximum)
	{
		if (value < minimum)
		{
			return minimum;
		}
		if (value > maximum)
		{
			return maximum;
		}
		return value;
	}
}
