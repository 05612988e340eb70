/// <summary>
/// Copies three-byte pixels into four-byte pixels, swapping the first and third bytes and setting
/// the fourth to 255: source bytes 10,20,30 become 30,20,10,255. Each row starts from RowStride and
/// destinationStride, so padding in either buffer is skipped.
/// </summary>
internal sealed class BgrToRgbaConverter : ByteTransformBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int destinationIndex = default(int);
		for (int i = 0; i < height; i++)
		{
			int sourceRow = sourceOffset + RowStride * i;
			int destinationRow = i * destinationStride + destinationOffset;
			destinationIndex = destinationRow;
			int sourceIndex = sourceRow;
			for (int j = 0; j < width; j++)
			{
				byte first = source[sourceIndex++];
				byte second = source[sourceIndex++];
				byte third = source[sourceIndex++];
				destination[destinationIndex++] = third;
				destination[destinationIndex++] = second;
				destination[destinationIndex++] = first;
				destination[destinationIndex++] = byte.MaxValue;
			}
		}
	}
}
