/*
 * Turns rows of blue, green and red bytes into packed palette indices. Each pixel is read at its
 * position, which steps by dsvz, and its colour is mapped through dsvw.cyil. The index is OR-ed
 * into the shared byte accumulator cyfp at a shift that starts at bitShift on every row and falls
 * by ewaz per pixel.
 */
using System.Runtime.CompilerServices;





internal sealed class PixelPacker : PixelPackerBase
{
	protected override void PackPixels(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int bitShift)
	{
		int shift = default(int);
		int outputIndex = default(int);
		for (int row = 0; row < height; row++)
		{
			int rowStart = sourceOffset + RowStride * row;
			int outputStart = row * destinationStride + destinationOffset;
			outputIndex = outputStart;
			shift = bitShift;
			int pixelIndex;
			int column;
			int position = rowStart;
			for (column = 0; column < width; column++)
			{
				pixelIndex = position;
				int paletteIndex;
				byte blue = source[pixelIndex++];
				byte green = source[pixelIndex++];
				byte red = source[pixelIndex];
				// The top byte is forced to 0xFF, so the lookup always receives an opaque ARGB
				// value.
				int color = -16777216 | (int)(red << 16) | (int)(green << 8) | (int)blue;
				paletteIndex = dsvw.cyil(color);
				// Indices above dsvv are replaced by ewbn, because the byte cast below would
				// otherwise drop their high bits.
				if (paletteIndex > dsvv)
				{
					paletteIndex = ewbn;
				}
				byte bits = (byte)(paletteIndex << shift);
				cyfp |= bits;
				shift -= ewaz;
				// A byte is written when the shift goes negative or the row ends, so a partly
				// filled byte is flushed at the end of each row and never carries into the next.
				// For example, a start shift of 4 with a step of 4 puts two indices into each
				// byte.
				if (shift < 0 || column + 1 == width)
				{
					shift = dsvx;
					destination[outputIndex++] = cyfp;
					cyfp = 0;
				}
				position += dsvz;
			}
		}
	}
}
