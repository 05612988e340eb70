/// <summary>
/// Reorders 4-byte pixels from blue, green, red, alpha to red, green, blue, alpha, row by row. Each
/// row starts at its own stride on either side, so any padding at row ends is skipped in the source
/// and left untouched in the destination.
/// </summary>
internal sealed class BgrSwapConverter : PixelConverterBase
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
				byte alpha = source[sourceIndex++];
				destination[position++] = red;
				destination[position++] = green;
				destination[position++] = blue;
				destination[position++] = alpha;
				column++;
			}
		}
	}
}
