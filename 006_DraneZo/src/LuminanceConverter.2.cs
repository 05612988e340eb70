/// <summary>
/// Turns rows of four-byte pixels, stored blue, green, red, into one weighted gray byte per pixel.
/// Each source row starts at a multiple of RowStride, and each target row at a multiple of the
/// given stride.
/// </summary>
internal sealed class LuminanceConverter : ByteTransformBase {
	protected override void ConvertToGrayscale(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		for (int row = 0; row < height; ++row) {
			int rowStart = sourceOffset + this.RowStride * row;
			int targetIndex = row * targetStride + targetOffset;
			int sourceIndex = rowStart;
			for (int column = 0; column < width; ++column) {
				byte blue = source[sourceIndex++];
				byte green = source[sourceIndex++];
				byte red = source[sourceIndex++];
				// The fourth byte of each pixel is skipped and never read.
				++sourceIndex;
				target[targetIndex++] = (byte) (0.2126 * (double) red + 0.7152 * (double) green + 0.0722 * (double) blue);
			}
		}
	}
}
