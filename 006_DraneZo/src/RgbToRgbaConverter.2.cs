/// <summary>
/// Copies each three-byte source pixel to four destination bytes in the same order and adds 255 as
/// the fourth. Source rows start cqqa bytes apart, and destination rows start destinationStride
/// bytes apart.
/// </summary>
internal sealed class RgbToRgbaConverter : PixelConverter
{
	protected override void ConvertRgbToRgba(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int num = 0;
		for (int i = 0; i < height; i++)
		{
			num = i * destinationStride + destinationOffset;
			int num3 = sourceOffset + this.cqqa * i;
			for (int j = 0; j < width; j++)
			{
				byte b = source[num3++];
				byte b2 = source[num3++];
				byte b3 = source[num3++];
				destination[num++] = b;
				destination[num++] = b2;
				destination[num++] = b3;
				destination[num++] = byte.MaxValue;
			}
		}
	}
}
