internal sealed class GrayscaleRowExpander : PixelConverterBase
{
	/// <summary>
	/// Turns two-byte samples into three equal bytes, keeping the first byte of each pair.
	/// </summary>
	protected override void ExpandGrayRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		for (int row = 0; row < height; row++)
		{
			int rowStart = sourceOffset + rowStride * row;
			int targetIndex = row * targetStride + targetOffset;
			int sourceIndex = rowStart;
			for (int column = 0; column < width; column++)
			{
				byte gray = source[sourceIndex];
				target[targetIndex++] = gray;
				target[targetIndex++] = gray;
				target[targetIndex++] = gray;
				// Skips the second byte of the source pair.
				sourceIndex += 2;
			}
		}
	}
}
