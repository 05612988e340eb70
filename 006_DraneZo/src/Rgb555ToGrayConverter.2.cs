/// <summary>
/// Converts rows of 16-bit little-endian RGB555 pixels into two output bytes each. Every 5-bit
/// channel is scaled by 255/31 and rounded, so 31 becomes 255. The channels are then weighted
/// 0.2126/0.7152/0.0722 into one gray byte, followed by 255. Source rows step by cqqa bytes.
/// </summary>
internal sealed class Rgb555ToGrayConverter : PixelConverter
{
	protected override void ConvertRgb555ToGray(byte[] source, int sourceOffset, int format, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int y = 0; y < height; y++)
		{
			int rowStart = sourceOffset + cqqa * y;
			int target = y * destinationStride + destinationOffset;
			int offset = 0;
			for (int x = 0; x < width; x++)
			{
				int pixel = source[rowStart + offset] | source[rowStart + offset + 1] << 8;
				byte red = (byte)(8.225806451612904 * ((pixel & 0x7C00) >> 10) + 0.5);
				byte green = (byte)(8.225806451612904 * ((pixel & 0x3E0) >> 5) + 0.5);
				byte blue = (byte)(8.225806451612904 * (pixel & 0x1F) + 0.5);
				destination[target++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
				destination[target++] = 255;
				offset += 2;
			}
		}
	}
}
