/// <summary>
/// Converts four-byte pixels to a gray byte followed by the alpha byte.
/// </summary>
internal sealed class RgbaToGrayAlphaConverter : PixelConverter
{
	protected override void ConvertRows(byte[] source, int sourceIndex, int top, int width, int height, byte[] target, int targetIndex, int targetStride)
	{
		for (var row = 0; row < height; row++)
		{
			// Each source row starts cqqa bytes after the previous one, and each target row starts
			// targetStride bytes after the previous one.
			var sourceOffset = sourceIndex + cqqa * row;
			var targetOffset = row * targetStride + targetIndex;
			for (var column = 0; column < width; column++)
			{
				var blue = source[sourceOffset++];
				var green = source[sourceOffset++];
				var red = source[sourceOffset++];
				var alpha = source[sourceOffset++];
				// Four source bytes (blue, green, red, alpha) become two target bytes: the
				// truncated weighted gray, then alpha unchanged. For example, (0, 255, 0, 128)
				// gives 182 and 128.
				target[targetOffset++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
				target[targetOffset++] = alpha;
			}
		}
	}
}
