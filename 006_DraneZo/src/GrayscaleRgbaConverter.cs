/// <summary>
/// Reads two-byte gray pixels, keeping only the first byte of each, and writes it to red, green and
/// blue with an opaque 255 alpha.
/// </summary>
internal sealed class GrayscaleRgbaConverter : PixelConverterBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int target;
		for (int i = 0; i < height; i++)
		{
			int index = sourceOffset + this.exzd * i;
			target = i * destinationStride + destinationOffset;
			for (int j = 0; j < width; j++)
			{
				byte gray = source[index];
				destination[target++] = gray;
				destination[target++] = gray;
				destination[target++] = gray;
				destination[target++] = byte.MaxValue;
				index += 2;
			}
		}
	}
}
