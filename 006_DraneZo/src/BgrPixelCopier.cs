/// <summary>
/// Copies three-byte pixels into a destination buffer, reversing the order of the three samples of
/// each pixel. The source can be one interleaved buffer or three separate planes. Both paths
/// compute each destination row start from the row number and destinationStride, and they write
/// only width times three bytes per row, so padding at the end of a destination row is left as it
/// was.
/// </summary>
internal sealed class BgrPixelCopier : PixelConverterBase
{
    public BgrPixelCopier()
    {
    }
    protected override void CopyInterleavedPixels(byte[] source, int sourceOffset, int bitOffset, int width, int rowCount, byte[] destination, int destinationOffset, int destinationStride)
    {
        int destinationIndex;
        int sourceIndex;
        int row;
        int column;
        int stride = SourceStride;
        for (row = 0; row < rowCount; row++)
        {
            // Source rows advance by SourceStride rather than by width times three, so any padding
            // at the end of a source row is skipped.
            int rowStart = sourceOffset + (stride * row);
            destinationIndex = ((row * destinationStride) + destinationOffset);
            sourceIndex = rowStart;
            for (column = 0; column < width; column++)
            {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                destination[destinationIndex++] = third;
                destination[destinationIndex++] = second;
                destination[destinationIndex++] = first;
            }
        }
    }
    protected override void CopyPlanarPixels(ImageRegion region, byte[][] planes, int planeOffset, int sourceWidth, int sourceHeight, int rowCount, byte[] destination, int destinationOffset, int destinationStride, int planeStride)
    {
        int destinationIndex;
        int column;
        int planeRowOffset = planeOffset;
        int destinationRowOffset = destinationOffset;
        for (int row = 0; row < rowCount; row++)
        {
            destinationIndex = destinationRowOffset;
            // column runs over absolute positions from the region's left edge to its right edge.
            // With left 4, right 6, planeStride 10 and planeOffset 20, row 0 reads samples 24 and
            // 25 and row 1 reads 34 and 35.
            for (column = region.GetLeft(); column < region.GetRight(); column++)
            {
                int sampleIndex = planeRowOffset + column;
                destination[destinationIndex++] = planes[2][sampleIndex];
                destination[destinationIndex++] = planes[1][sampleIndex];
                destination[destinationIndex++] = planes[0][sampleIndex];
            }
            planeRowOffset += planeStride;
            destinationRowOffset += destinationStride;
        }
    }
}
