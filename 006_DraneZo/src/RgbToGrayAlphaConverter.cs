/// <summary>
/// Writes the first byte of every three-byte source group followed by 255, giving two bytes per
/// pixel.
/// </summary>
internal sealed class RgbToGrayAlphaConverter : PixelConverterBase {
	public RgbToGrayAlphaConverter() {
	}

	protected override void aear(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		// Walks each row of the image using the given offsets, strides and dimensions.
		for (int y = 0; y < height; y++) {
			int sourceIndex = sourceOffset + esqg * y;
			int targetIndex = targetOffset + y * targetStride;
			for (int x = 0; x < width; x++) {
				target[targetIndex] = source[sourceIndex];
				target[targetIndex + 1] = 255;
				sourceIndex += 3;
				targetIndex += 2;
			}
		}
	}
}
