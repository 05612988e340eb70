/// <summary>
/// Converts rows of four-byte source pixels into two-byte output pixels. Each source pixel is read
/// as blue, green, red, and its fourth byte is skipped. Each output pixel is a weighted gray value
/// followed by a constant 255. Source rows start stride bytes apart from sourceOffset, and output
/// rows start destinationStride bytes apart.
/// </summary>
internal sealed class GrayscaleConverter3 : PixelConverterBase
{
	public GrayscaleConverter3()
	{
	}

	protected override void ConvertRows(byte[] source, int sourceOffset, int format, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int row = 0; row < height; row++)
		{
			int rowStart = sourceOffset + stride * row;
			int outIndex = row * destinationStride + destinationOffset;
			int inIndex = rowStart;
			for (int x = 0; x < width; x++)
			{
				byte blue = source[inIndex++];
				byte green = source[inIndex++];
				byte red = source[inIndex++];
				inIndex++;
				// The weights sum to 1, so white stays 255. Pure red 255 gives 0.2126 × 255 =
				// 54.213, which the byte cast truncates to 54.
				destination[outIndex++] = (byte)(0.2126 * (double)red + 0.7152 * (double)green + 0.0722 * (double)blue);
				destination[outIndex++] = byte.MaxValue;
			}
		}
	}
}
