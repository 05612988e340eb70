/// <summary>
/// Expands each row of two-byte source samples into four-byte opaque pixels, copying the first byte
/// of each pair into three channels and setting the fourth to 255.
/// </summary>
internal sealed class GrayscaleRgbaConverter : ByteTransformBase
{
	protected override void ExpandGrayscaleRows(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			// Each row starts at sourceOffset plus RowStride times the row number, and within a
			// row the source index steps by 2, so a width of 3 reads bytes 0, 2 and 4 and writes
			// 12 bytes.
			int sourceIndex = sourceOffset + RowStride * i;
			int destinationIndex = i * destinationStride + destinationOffset;
			for (int j = 0; j < width; j++)
			{
				byte gray = source[sourceIndex];
				destination[destinationIndex++] = gray;
				destination[destinationIndex++] = gray;
				destination[destinationIndex++] = gray;
				destination[destinationIndex++] = byte.MaxValue;
				sourceIndex += 2;
			}
		}
	}
}
