/// <summary>
/// Converts rows of four-byte blue, green, red, alpha pixels into two-byte luminance and alpha
/// pairs. esqg is used as the source row stride.
/// </summary>
internal sealed class LuminanceGrayscaleFilter : PixelConverterBase
{
	protected override void ApplyLuminance(byte[] source, int sourceOffset, int sourceComponents, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			int rowStart = sourceOffset + this.esqg * i;
			int target = i * destinationStride + destinationOffset;
			int position = rowStart;
			for (int j = 0; j < width; j++)
			{
				byte blue = source[position++];
				byte green = source[position++];
				byte red = source[position++];
				byte alpha = source[position++];
				// The weighted sum is truncated by the byte cast. For example, pure red 255 gives
				// 54.213, stored as 54.
				destination[target++] = (byte)(0.2126 * (double)red + 0.7152 * (double)green + 0.0722 * (double)blue);
				destination[target++] = alpha;
			}
		}
	}
}
