/// <summary>
/// Converts 15-bit little-endian pixels to one gray byte each. The channels are masked out as bits
/// 10–14, 5–9 and 0–4, scaled by 255/31, and combined with 0.2126, 0.7152 and 0.0722 weights.
/// </summary>
internal sealed class Rgb555ToGrayscaleConverter : ahj
{
	protected override void __nb31b549b332c7d9dcf626767(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
		for (int row = 0; row < height; ++row)
		{
			int offset;
			int column;
			int packed;
			int rowStart = sourceOffset + agmt * row;
			int destinationIndex = row * destinationStride + destinationOffset;
			offset = 0;
			for (column = 0; column < width; ++column)
			{
				packed = source[rowStart + offset] | (source[rowStart + offset + 1] << 8);
				// Adding 0.5 before the cast rounds the result. For example, 31 × 8.2258 + 0.5 =
				// 255.5, which truncates to 255.
				byte red = (byte)((8.225806451612904 * (double)((packed & 31744) >> 10)) + 0.5);
				byte green = (byte)((8.225806451612904 * (double)((packed & 992) >> 5)) + 0.5);
				byte blue = (byte)((8.225806451612904 * (double)(packed & 31)) + 0.5);
				destination[destinationIndex++] = (byte)((0.2126 * (double)red) + (0.7152 * (double)green) + (0.0722 * (double)blue));
				offset += 2;
			}
		}
	}
}
