/// <summary>
/// Unpacks little-endian 16-bit pixels into three bytes in red, green, blue order. One method
/// handles the 5-5-5 layout and the other handles 5-6-5, and both scale with rounding.
/// </summary>
internal sealed class Rgb16PixelConverter : Rgb16ConverterBase {
	public Rgb16PixelConverter() {
	}

	protected override void ConvertRgb555Pixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		int targetIndex;
		int row = 0;
		for (; row < height; row++) {
			int byteOffset, column, pixel;
			int rowStart = sourceOffset + esqg * row;
			targetIndex = row * targetStride + targetOffset;
			byteOffset = 0;
			for (column = 0; column < width; column++) {
				// The low byte comes first. For bytes 0x1F and 0x7C the pixel is 0x7C1F, so red
				// and blue are 31 and green is 0, giving output 255, 0, 255.
				pixel = source[rowStart + byteOffset] | source[rowStart + byteOffset + 1] << 8;
				byte red = (byte)(8.225806451612904 * ((pixel & 31744) >> 10) + 0.5);
				byte green = (byte)(8.225806451612904 * ((pixel & 992) >> 5) + 0.5);
				byte blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
				target[targetIndex++] = red;
				target[targetIndex++] = green;
				target[targetIndex++] = blue;
				byteOffset += 2;
			}
		}
	}

	protected override void ConvertRgb565Pixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		int targetIndex;
		int row = 0;
		for (; row < height; row++) {
			int byteOffset, column, pixel;
			int rowStart = sourceOffset + esqg * row;
			targetIndex = row * targetStride + targetOffset;
			byteOffset = 0;
			for (column = 0; column < width; column++) {
				pixel = source[rowStart + byteOffset] | source[rowStart + byteOffset + 1] << 8;
				// In 5-6-5, red is bits 11 to 15 scaled by 255/31, and green is six bits scaled by
				// 255/63. Green 63 gives 255.5, truncated to 255, and green 32 gives 130.
				byte red = (byte)(8.225806451612904 * ((pixel & 63488) >> 11) + 0.5);
				byte green = (byte)(4.0476190476190474 * ((pixel & 2016) >> 5) + 0.5);
				byte blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
				target[targetIndex++] = red;
				target[targetIndex++] = green;
				target[targetIndex++] = blue;
				byteOffset += 2;
			}
		}
	}
}
