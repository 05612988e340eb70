/// <summary>
/// Converts three-byte pixels to one gray byte.
/// </summary>
internal sealed class RgbToGrayConverter : PixelConverter
{
	protected override void ConvertRows(byte[] source, int sourceIndex, int top, int width, int height, byte[] target, int targetIndex, int targetStride)
	{
		for (var row = 0; row < height; row++)
		{
			// Source rows advance by cqqa bytes, while target rows advance by targetStride.
			var sourceOffset = sourceIndex + cqqa * row;
			var targetOffset = row * targetStride + targetIndex;
			for (var column = 0; column < width; column++)
			{
				// Pixels are read in blue, green, red order. The weighted sum is truncated, so
				// pure red (0, 0, 255) becomes 54.
				var blue = source[sourceOffset++];
				var green = source[sourceOffset++];
				var red = source[sourceOffset++];
				target[targetOffset++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
			}
		}
	}
}
