/// <summary>
/// Expands one-byte pixels to four bytes by copying the same value into all four, including the
/// fourth. A source byte of 128 becomes 128,128,128,128, unlike the 255 that BgrToRgbaConverter
/// writes into the fourth byte. Rows are located with RowStride and destinationStride.
/// </summary>
internal sealed class GrayscaleExpander : ByteTransformBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			int sourceRow = sourceOffset + RowStride * i;
			int destinationIndex = i * destinationStride + destinationOffset;
			for (int j = 0; j < width; j++)
			{
				int sourceIndex = j + sourceRow;
				byte gray = source[sourceIndex];
				destination[destinationIndex++] = gray;
				destination[destinationIndex++] = gray;
				destination[destinationIndex++] = gray;
				destination[destinationIndex++] = gray;
			}
		}
	}
}
