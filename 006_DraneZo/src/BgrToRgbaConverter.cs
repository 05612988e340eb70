/// <summary>
/// Expands 3-byte blue, green, red pixels to 4-byte red, green, blue pixels with alpha fixed at
/// 255, which is opaque. Rows are located by each side's stride, so each destination row needs 4 ×
/// width bytes against 3 × width read.
/// </summary>
internal sealed class BgrToRgbaConverter : PixelConverterBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int startX, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int row = 0; row < height; row++)
		{
			int sourceIndex = sourceOffset + SourceStride * row;
			int rowStart = row * destinationStride + destinationOffset;
			int position = rowStart;
			int column = 0;
			while (column < width)
			{
				byte blue = source[sourceIndex++];
				byte green = source[sourceIndex++];
				byte red = source[sourceIndex++];
				destination[position++] = red;
				destination[position++] = green;
				destination[position++] = blue;
				destination[position++] = byte.MaxValue;
				column++;
			}
		}
	}
}
