/// <summary>
/// Copies the first three of every four source bytes in their original order and drops the fourth,
/// so 10, 20, 30, 40 becomes 10, 20, 30. Source rows advance by esqg and target rows by
/// targetStride.
/// </summary>
internal sealed class RgbaToRgbConverter : PixelConverterBase {
	public RgbaToRgbConverter() {
	}

	protected override void aear(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		for (int row = 0; row < height; row++) {
			int rowStart = sourceOffset + esqg * row;
			int targetIndex = row * targetStride + targetOffset;
			int sourceIndex = rowStart;
			for (int column = 0; column < width; column++) {
				byte first = source[sourceIndex++];
				byte second = source[sourceIndex++];
				byte third = source[sourceIndex++];
				sourceIndex++;
				target[targetIndex++] = first;
				target[targetIndex++] = second;
				target[targetIndex++] = third;
			}
		}
	}
}
