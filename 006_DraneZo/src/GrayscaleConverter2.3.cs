/// <summary>
/// Reduces four-byte pixels to one luminance byte each, weighting the third byte by 0.2126, the
/// second by 0.7152 and the first by 0.0722 (the Rec. 709 luma weights) and skipping the fourth;
/// bytes 0,0,255 give 54.213, truncated to 54.
/// </summary>
internal sealed class GrayscaleConverter2 : PixelConverter
{
	protected override void ConvertToGrayscale(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			int rowStart = sourceOffset + this.SourceStride * i;
			int num = i * destinationStride + destinationOffset;
			int j = num;
			int num2 = rowStart;
			for (int k = 0; k < width; k++)
			{
				byte b = source[num2++];
				byte b2 = source[num2++];
				byte b3 = source[num2++];
				num2++;
				destination[j++] = (byte)(0.2126 * (double)b3 + 0.7152 * (double)b2 + 0.0722 * (double)b);
			}
		}
	}
}
