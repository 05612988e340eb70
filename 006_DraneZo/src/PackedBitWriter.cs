/// <summary>
/// Packs 3-byte red, green, blue pixels into palette indices, several per byte, using the inherited
/// shift, mask and byte accumulator. It follows the same fill-and-flush scheme as
/// IndexedColorConverter, but takes the channels as they are and looks up indices through
/// BitDepthHelper.
/// </summary>
internal sealed class PackedBitWriter : BitConverterBase
{
	protected override void WriteBitPacked(byte[] source, int sourceOffset, int startX, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
	{
		int shift = 0;
		int position = 0;
		for (int row = 0; row < height; row++)
		{
			int sourceIndex = sourceOffset + SourceStride * row;
			position = row * destinationStride + destinationOffset;
			shift = startShift;
			int column = 0;
			while (column < width)
			{
				byte red = source[sourceIndex++];
				byte green = source[sourceIndex++];
				byte blue = source[sourceIndex++];
				int color = -16777216 | (red << 16) | (green << 8) | blue;
				int index = BitDepthHelper.FindNearestIndex(color);
				if (index > MaxColorIndex)
				{
					index = DefaultIndex;
				}
				byte bits = (byte)(index << shift);
				CurrentByte |= bits;
				shift -= OutputBitsPerPixel;
				// Flushing at the row's last column makes each row start on a new byte.
				if (shift < 0 || column + 1 == width)
				{
					shift = InitialShift;
					destination[position++] = CurrentByte;
					CurrentByte = 0;
				}
				column++;
			}
		}
	}
}
