/// <summary>
/// Packs three-byte pixels into two little-endian bytes. The first byte goes to bits 10–14 and the
/// third to bits 0–4, each divided by 255/31, rounded and masked to five bits, so 255 gives 31.
/// </summary>
internal sealed class Rgb555Encoder : PixelConverter
{
	protected override void EncodeBlock(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			int j = sourceOffset + cqqa * i;
			int num = i * destinationStride + destinationOffset;
			for (int k = 0; k < width; k++)
			{
				int num2 = k * 3;
				int num3 = num2 + j;
				byte b2 = source[num3++];
				byte b3 = source[num3++];
				byte b4 = source[num3];
				int num4 = (0x1F & (int)((double)b4 / 8.225806451612904 + 0.5)) | ((0x1F & (int)((double)b3 / 8.225806451612904 + 0.5)) << 5) | ((0x1F & (int)((double)b2 / 8.225806451612904 + 0.5)) << 10);
				destination[num++] = (byte)(num4 & 0xFF);
				destination[num++] = (byte)((uint)(num4 & 0xFF00) >> 8);
			}
		}
	}
}
