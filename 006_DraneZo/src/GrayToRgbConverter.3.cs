/// <summary>
/// Expands one gray byte per pixel into three equal bytes, through two overloads. One walks a
/// packed buffer row by row. The other reads plane 0 of a planar source across the region's column
/// range.
/// </summary>
internal sealed class GrayToRgbConverter : PixelConverterBase {
	public GrayToRgbConverter() {
	}

	protected override void aear(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride) {
		int targetIndex;
		int row = 0;
		for (; row < height; row++) {
			int column;
			byte gray;
			int rowStart = sourceOffset + esqg * row;
			targetIndex = row * targetStride + targetOffset;
			for (column = 0; column < width; column++) {
				int sourceIndex = column + rowStart;
				gray = source[sourceIndex];
				target[targetIndex++] = gray;
				target[targetIndex++] = gray;
				target[targetIndex++] = gray;
			}
		}
	}

	protected override void aear(ImageRegion region, byte[][] planes, int sourceOffset, int width, int height, int rowCount, byte[] target, int targetOffset, int targetStride, int sourceStride) {
		int targetIndex, column;
		int sourceRowStart = sourceOffset;
		int targetRowStart = targetOffset;
		for (int row = 0; row < rowCount; row++) {
			targetIndex = targetRowStart;
			// Columns run from ehnl() up to but not including ehnp() and index the source row
			// directly, while output starts at the row's target start. For ehnl() 4 and ehnp() 7,
			// source bytes 4 to 6 fill target bytes 0 to 8.
			for (column = region.ehnl(); column < region.ehnp(); column++) {
				byte gray;
				int sourceIndex = sourceRowStart + column;
				gray = planes[0][sourceIndex];
				target[targetIndex++] = gray;
				target[targetIndex++] = gray;
				target[targetIndex++] = gray;
			}
			sourceRowStart += sourceStride;
			targetRowStart += targetStride;
		}
	}
}
