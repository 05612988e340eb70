/// <summary>
/// Packs three-byte pixels into two-byte little-endian 15-bit values. The first source byte fills
/// bits 0–4, the second bits 5–9 and the third bits 10–14, each divided by 255/31 and rounded, so
/// 255 becomes 31 and 128 becomes 16.
/// </summary>
internal sealed class Rgb888ToRgb555Converter : PixelConverter
{
	protected override void ConvertRgbToRgb555(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			int j = sourceOffset + this.cqqa * i;
			int k = i * destinationStride + destinationOffset;
			for (int l = 0; l < width; l++)
			{
				int num = l * 3 + j;
				byte b = source[num++];
				byte b2 = source[num++];
				byte b3 = source[num];
				int num2 = (31 & (int)((double)b / 8.225806451612904 + 0.5)) | (31 & (int)((double)b2 / 8.225806451612904 + 0.5)) << 5 | (31 & (int)((double)b3 / 8.225806451612904 + 0.5)) << 10;
				destination[k++] = (byte)(num2 & 255);
				destination[k++] = (byte)((num2 & 65280) >> 8);
			}
		}
	}
}
