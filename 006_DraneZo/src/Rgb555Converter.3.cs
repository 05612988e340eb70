/// <summary>
/// Packs rows of four-byte source pixels into two-byte 5-5-5 values, written low byte first. Each
/// source pixel is read as blue, green, red, and its fourth byte is ignored. Each channel is
/// divided by 255/31 and rounded, which maps the range 0..255 onto 0..31.
/// </summary>
internal sealed class Rgb555Converter : PixelConverterBase
{
	public Rgb555Converter()
	{
	}

	protected override void ConvertRows(byte[] source, int sourceOffset, int format, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int row = 0; row < height; row++)
		{
			int rowStart;
			int outIndex;
			int x;
			int inIndex;
			int packed;
			rowStart = sourceOffset + stride * row;
			outIndex = row * destinationStride + destinationOffset;
			for (x = 0; x < width; x++)
			{
				inIndex = x * 4 + rowStart;
				byte blue = source[inIndex++];
				byte green = source[inIndex++];
				byte red = source[inIndex];
				// Blue fills bits 0-4, green bits 5-9 and red bits 10-14, and bit 15 stays 0. For
				// 128: 128 / 8.2258 + 0.5 = 16.06, giving 16. For 255 the sum is 31.5, truncated
				// to 31.
				packed = (31 & (int)((double)blue / 8.225806451612904 + 0.5)) | ((31 & (int)((double)green / 8.225806451612904 + 0.5)) << 5) | ((31 & (int)((double)red / 8.225806451612904 + 0.5)) << 10);
				destination[outIndex++] = (byte)(packed & 255);
				// The mask 65280 keeps bits 8-15, and the shift moves them into the second output
				// byte.
				destination[outIndex++] = (byte)((packed & 65280) >> 8);
			}
		}
	}
}
