/// <summary>
/// Unpacks little-endian 5-5-5 pixels, scaling each channel by 255/31 with rounding. It writes them
/// as blue, green, red, the reverse of their order from high bits to low.
/// </summary>
internal sealed class Rgb555ToRgbConverter : PixelConverterBase {
	public Rgb555ToRgbConverter() {
	}

	protected override void aear(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		int targetIndex;
		int row = 0;
		for (; row < height; row++) {
			int column, pixel;
			int rowStart = sourceOffset + esqg * row;
			targetIndex = row * targetStride + targetOffset;
			for (column = 0; column < width; column++) {
				int byteOffset = column * 2;
				pixel = source[rowStart + byteOffset] | source[rowStart + byteOffset + 1] << 8;
				byte red = (byte)(8.225806451612904 * ((pixel & 31744) >> 10) + 0.5);
				byte green = (byte)(8.225806451612904 * ((pixel & 992) >> 5) + 0.5);
				byte blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
				// Blue is written first, so a pixel with only bits 10 to 14 set produces 0, 0,
				// 255.
				target[targetIndex++] = blue;
				target[targetIndex++] = green;
				target[targetIndex++] = red;
			}
		}
	}
}
