/// <summary>
/// Packs three-byte red, green, blue pixels into two bytes each, keeping five bits per channel,
/// with red highest and blue lowest.
/// </summary>
internal sealed class Rgb565Converter : ByteTransformBase {
	protected override void ConvertToRgb565(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		for (int row = 0; row < height; ++row) {
			int rowStart = sourceOffset + this.RowStride * row;
			int packed;
			int targetIndex = row * targetStride + targetOffset;
			for (int column = 0; column < width; ++column) {
				int sourceIndex = column * 3 + rowStart;
				byte red = source[sourceIndex++];
				byte green = source[sourceIndex++];
				byte blue = source[sourceIndex];
				// Each channel is divided by the constant, rounded by adding 0.5, and masked to
				// five bits: 255 gives 31 and 0 gives 0.
				int blueBits = 31 & (int) ((double) blue / 8.225806451612904 + 0.5);
				byte greenBits = (byte) (31 & (int) ((double) green / 8.225806451612904 + 0.5));
				packed =
					blueBits
					| (31 & (int) ((double) red / 8.225806451612904 + 0.5)) << 10
					| (int) greenBits << 5;
				// The low byte is written first, then the high byte.
				target[targetIndex++] = (byte) (packed & (int) byte.MaxValue);
				target[targetIndex++] = (byte) ((packed & 65280) >> 8);
			}
		}
	}
}
