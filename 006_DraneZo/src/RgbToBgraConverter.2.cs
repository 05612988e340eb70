/// <summary>
/// Expands packed 3-byte RGB pixels into 4-byte BGRA with alpha fixed at 255, so (10, 20, 30)
/// becomes (30, 20, 10, 255). Each row restarts from the offsets plus its stride, so padding bytes
/// are skipped.
/// </summary>
internal sealed class RgbToBgraConverter : PixelConverterBase
{
	protected override void ConvertRows(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		int targetIndex = 0;
		for (int row = 0; row < height; row++)
		{
			int rowStart = sourceOffset + SourceStride * row;
			targetIndex = row * targetStride + targetOffset;
			int sourceIndex = rowStart;
			for (int column = 0; column < width; column++)
			{
				byte red = source[sourceIndex++];
				byte green = source[sourceIndex++];
				byte blue = source[sourceIndex++];
				target[targetIndex++] = blue;
				target[targetIndex++] = green;
				target[targetIndex++] = red;
				target[targetIndex++] = 255;
			}
		}
	}
}
