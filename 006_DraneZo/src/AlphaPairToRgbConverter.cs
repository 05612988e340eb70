/// <summary>
/// Writes the first byte of each two-byte source pair followed by two bytes of 128; the second
/// source byte is dropped.
/// </summary>
internal sealed class AlphaPairToRgbConverter : PixelConverterBase {
	public AlphaPairToRgbConverter() {
	}

	protected override void aear(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		int targetIndex = 0;
		// Loops over the whole source array, ignoring offset, width, height and stride, so the
		// target must hold 3 bytes for every 2 source bytes.
		for (int sourceIndex = 0; sourceIndex < source.Length; sourceIndex += 2) {
			target[targetIndex] = source[sourceIndex];
			target[targetIndex + 1] = 128;
			target[targetIndex + 2] = 128;
			targetIndex += 3;
		}
	}
}
