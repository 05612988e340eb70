/// <summary>
/// Reorders four-byte pixels from blue, green, red, alpha into red, green, blue, alpha, row by row,
/// so only the first and third bytes of each pixel trade places.
/// </summary>
internal sealed class BgrToRgbaConverter2 : PixelConverterBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			// Source rows begin exzd bytes apart, counted from sourceOffset.
			int index = sourceOffset + this.exzd * i;
			int target = i * destinationStride + destinationOffset;
			for (int j = 0; j < width; j++)
			{
				byte blue = source[index];
				index++;
				byte green = source[index];
				index++;
				byte red = source[index];
				index++;
				byte alpha = source[index];
				index++;
				destination[target + 0] = red;
				destination[target + 1] = green;
				destination[target + 2] = blue;
				destination[target + 3] = alpha;
				target += 4;
			}
		}
	}
}
