/// <summary>
/// Packs three-byte pixels into two-byte 15-bit pixels. Each channel is divided by 255/31, rounded
/// and masked to 5 bits. The first byte goes into bits 0–4, the second into bits 5–9 and the third
/// into bits 10–14, and the low byte is written first.
/// </summary>
internal sealed class RgbToRgb555Converter : ahj
{
	protected override void __nb31b549b332c7d9dcf626767(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
		for (int row = 0; row < height; ++row)
		{
			int sourceIndex;
			int destinationIndex;
			int column;
			int packed;
			int rowStart = sourceOffset + agmt * row;
			destinationIndex = row * destinationStride + destinationOffset;
			for (column = 0; column < width; ++column)
			{
				// Computes the index from the column each time, at three bytes per pixel from the
				// row start.
				sourceIndex = column * 3 + rowStart;
				byte first = source[sourceIndex++];
				byte second = source[sourceIndex++];
				byte third = source[sourceIndex];
				// For example, 255 / 8.2258 + 0.5 = 31.5, which truncates to 31. The mask keeps
				// each value within 5 bits so it cannot spill into the next field.
				packed = 31 & (int)((double)first / 8.225806451612904 + 0.5) | (31 & (int)((double)second / 8.225806451612904 + 0.5)) << 5 | (31 & (int)((double)third / 8.225806451612904 + 0.5)) << 10;
				destination[destinationIndex++] = (byte)packed;
				destination[destinationIndex++] = (byte)((packed & 0xff00) >> 8);
			}
		}
	}
}
