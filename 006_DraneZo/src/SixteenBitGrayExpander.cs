/// <summary>
/// Expands 16-bit gray samples to three equal bytes per pixel, copying only the byte at each
/// sample's first offset. Source rows step by cqqa bytes and destination rows by destinationStride.
/// </summary>
internal sealed class SixteenBitGrayExpander : PixelConverter
{
	protected override void ExpandGrayToRgb(byte[] source, int sourceOffset, int format, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int y = 0; y < height; y++)
		{
			int rowStart = sourceOffset + cqqa * y;
			int target = y * destinationStride + destinationOffset;
			int index = rowStart;
			for (int x = 0; x < width; x++)
			{
				byte value = source[index];
				destination[target++] = value;
				destination[target++] = value;
				destination[target++] = value;
				index += 2;
			}
		}
	}
}
