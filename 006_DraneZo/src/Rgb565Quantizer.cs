/// <summary>
/// Reduces one source byte per 2-byte pixel to 5 bits and writes that value into all three fields
/// of a 16-bit little-endian word. For example, 255 gives 31.5, truncated to 31, which makes
/// 0x7FFF, written as 0xFF then 0x7F.
/// </summary>
internal sealed class Rgb565Quantizer : PixelConverterBase
{
	protected override void ConvertPixels(byte[] source, int sourceOffset, int startX, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int row = 0; row < height; row++)
		{
			int sourceIndex = sourceOffset + SourceStride * row;
			int position = row * destinationStride + destinationOffset;
			for (int column = 0; column < width; column++)
			{
				int index = column * 2 + sourceIndex;
				byte value = source[index];
				int color = ((int)(value / 8.225806451612904 + 0.5) & 0x1F) | (((int)(value / 8.225806451612904 + 0.5) & 0x1F) << 5) | (((int)(value / 8.225806451612904 + 0.5) & 0x1F) << 10);
				destination[position++] = (byte)color;
				destination[position++] = (byte)((color & 0xFF00) >> 8);
			}
		}
	}
}
