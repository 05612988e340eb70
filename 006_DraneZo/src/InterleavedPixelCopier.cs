/// <summary>
/// Copies a block of pixels from four bytes per pixel to three bytes per pixel. It keeps the first
/// three bytes of each pixel in order and drops the fourth.
/// </summary>
internal sealed class InterleavedPixelCopier : ByteTransformBase {
    protected override void CopyPixelRows(byte[] source, int sourceOffset, int reserved, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        {
            int destinationIndex;
            int row = 0;
            for (; row < height; row++) {
                int sourceIndex, column;
                // Source rows are spaced by RowStride, not width*4, so any padding at the end of a
                // row is skipped. For example, row 2 starts at sourceOffset + 2*RowStride.
                int rowStart = sourceOffset + RowStride * row;
                // Each destination row starts again at its own stride and then moves on 3 bytes
                // per pixel, so destinationStride must be at least width*3 or rows will overwrite
                // each other.
                destinationIndex = row * destinationStride + destinationOffset;
                for (column = 0; column < width; column++) {
                    // Column 2 reads bytes rowStart+8 to rowStart+10; rowStart+11 is never read.
                    sourceIndex = column * 4 + rowStart;
                    byte first = source[sourceIndex++];
                    byte second = source[sourceIndex++];
                    byte third = source[sourceIndex];
                    destination[destinationIndex++] = first;
                    destination[destinationIndex++] = second;
                    destination[destinationIndex++] = third;
                }
            }
        }
    }
}
