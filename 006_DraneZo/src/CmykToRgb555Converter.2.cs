/// <summary>
/// Converts four-byte pixels to 15-bit RGB. Each byte is inverted to a 0..1 ink level and
/// multiplied against black, then scaled to five bits and written as two little-endian bytes per
/// pixel.
/// </summary>
internal sealed class CmykToRgb555Converter : PixelConverter
{
	protected override void PackCmykRows(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int row = 0; row < height; row++)
		{
			int rowStart = sourceOffset + cqqa * row;
			int target = row * destinationStride + destinationOffset;
			int x = 0;
			while (x < width)
			{
				int index = x * 4 + rowStart;
				double cyan = 1.0 - (double)source[index++] / 255.0;
				double magenta = 1.0 - (double)source[index++] / 255.0;
				double yellow = 1.0 - (double)source[index++] / 255.0;
				double black = 1.0 - (double)source[index] / 255.0;
				byte red = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1.0 - cyan) * (1.0 - black)));
				byte green = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1.0 - magenta) * (1.0 - black)));
				byte blue = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1.0 - yellow) * (1.0 - black)));
				// 8.225806451612904 is 255/31, so adding 0.5 rounds each channel to 0..31. Blue
				// fills bits 0-4, green bits 5-9 and red bits 10-14. All source bytes at 255 give
				// 255 per channel, 31 each, and packed 0x7FFF, written as FF then 7F.
				int packed = (31 & (int)((double)blue / 8.225806451612904 + 0.5)) | ((31 & (int)((double)green / 8.225806451612904 + 0.5)) << 5) | ((31 & (int)((double)red / 8.225806451612904 + 0.5)) << 10);
				destination[target++] = (byte)(packed & 0xFF);
				destination[target++] = (byte)((packed & 0xFF00) >> 8);
				x++;
			}
		}
	}
}
