/// <summary>
/// Copies the first three of every four source bytes, drops the fourth and writes the three in
/// reverse order. Source bytes 10, 20, 30, 40 become 30, 20, 10.
/// </summary>
internal sealed class RgbaToBgrConverter : PixelConverterBase {
	public RgbaToBgrConverter() {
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
				target[targetIndex++] = third;
				target[targetIndex++] = second;
				target[targetIndex++] = first;
			}
		}
	}
}
