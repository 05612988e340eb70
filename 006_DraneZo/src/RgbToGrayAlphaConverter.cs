/// <summary>
/// Writes the first byte of every three-byte source group followed by 255, giving two bytes per
/// pixel.
/// </summary>
internal sealed class RgbToGrayAlphaConverter : PixelConverterBase {
	public RgbToGrayAlphaConverter() {
	}

	protected override void aear(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		int targetIndex = 0;
		// Walks the whole source array and ignores offset, stride and dimensions.
		for (int sourceIndex = 0; sourceIndex < source.Length; sourceIndex += 3) {
			target[targetIndex] = source[sourceIndex];
			target[targetIndex + 1] = 255;
			targetIndex += 2;
		}
	}
}
