/*
 * Copies a rectangular window of rows from an IBinaryBuffer into a byte array and fills the area
 * outside the source by repeating edge pixels. The offsets are first clamped so the window touches
 * at least one source row and column. Rows are then copied with BufferArray.Copy, and the last
 * copied row is repeated for the remaining destination rows. A final pass over every destination
 * row fills the left and right margins from the nearest copied pixel.
 */
using System.Runtime.CompilerServices;
internal static class ImageShifter
{
	public static void CopyWithEdgePadding(byte[] destination, int sourceOffset, IBinaryBuffer source, int destinationStride, int sourceStride, int width, int height, int offsetX, int offsetY, int sourceWidth, int sourceHeight)
	{
		int destinationOffset = 0;
		// Example: with sourceHeight 10 and offsetY 12, sourceOffset moves back 3 rows and offsetY
		// becomes 9, so the window starts on the last source row.
		if (offsetY >= sourceHeight)
		{
			sourceOffset += (sourceHeight - 1 - offsetY) * sourceStride;
			offsetY = sourceHeight - 1;
		}
		else if (offsetY <= -height)
		{
			sourceOffset += (1 - height - offsetY) * sourceStride;
			offsetY = 1 - height;
		}
		if (offsetX >= sourceWidth)
		{
			sourceOffset += sourceWidth - 1 - offsetX;
			offsetX = sourceWidth - 1;
		}
		else if (offsetX <= -width)
		{
			sourceOffset += 1 - width - offsetX;
			offsetX = 1 - width;
		}
		int topRows = NumberUtils.Min(0, -offsetY);
		int leftPad = NumberUtils.Min(0, -offsetX);
		int rowEnd = NumberUtils.Max(height, sourceHeight - offsetY);
		int rightEdge = NumberUtils.Max(width, sourceWidth - offsetX);
		sourceWidth = rightEdge - leftPad;
		sourceOffset += topRows * sourceStride + leftPad;
		destinationOffset += leftPad;
		int row;
		for (row = 0; row < topRows; row++)
		{
			BufferArray.Copy(source, sourceOffset, destination, destinationOffset, sourceWidth);
			destinationOffset += destinationStride;
		}
		while (row < rowEnd)
		{
			BufferArray.Copy(source, sourceOffset, destination, destinationOffset, sourceWidth);
			sourceOffset += sourceStride;
			destinationOffset += destinationStride;
			row++;
		}
		// Steps back one stride so the remaining rows copy the last source row again.
		sourceOffset -= sourceStride;
		while (row < height)
		{
			BufferArray.Copy(source, sourceOffset, destination, destinationOffset, sourceWidth);
			destinationOffset += destinationStride;
			row++;
		}
		// Rewinds to the start of the first destination row, removing the leftPad that was added
		// before copying.
		destinationOffset -= height * destinationStride + leftPad;
		while (height-- != 0)
		{
			byte[] pixels = destination;
			int column;
			// Left margin columns take the first copied pixel of the row.
			for (column = 0; column < leftPad; column++)
			{
				pixels[destinationOffset + column] = pixels[destinationOffset + leftPad];
			}
			// Columns from rightEdge up to width take the last copied pixel of the row.
			column = rightEdge;
			while (column < width)
			{
				pixels[destinationOffset + column] = pixels[destinationOffset + rightEdge - 1];
				column++;
			}
			destinationOffset += destinationStride;
		}
	}

	/// <summary>
	/// Ignores all its arguments and returns at once.
	/// </summary>
	public static void NoOp(IBinaryBuffer buffer, int offset, int length, int count)
	{
	}
}
