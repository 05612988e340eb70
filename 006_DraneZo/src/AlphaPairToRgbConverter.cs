/// <summary>
/// Writes the first byte of each two-byte source pair followed by two bytes of 128; the second
/// source byte is dropped.
/// </summary>
internal sealed class AlphaPairToRgbConverter : PixelConverterBase {
	public AlphaPairToRgbConverter() {
	}

	protected override void aear(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		// Walks each row of the image using the given offsets, strides and dimensions.
		for (int y = 0; y < height; y++) {
			int sourceIndex = sourceOffset + esqg * y;
			int targetIndex = targetOffset + y * targetStride;
			for (int x = 0; x < width; x++) {
				target[targetIndex] = source[sourceIndex];
				target[targetIndex + 1] = 128;
				target[targetIndex + 2] = 128;
				sourceIndex += 2;
				targetIndex += 3;
			}
		}
	}
}
