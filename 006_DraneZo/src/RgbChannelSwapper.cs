/// <summary>
/// Copies rows of three-byte pixels, writing each pixel's bytes in reverse order, so the first and
/// third bytes swap and the middle one stays. Source rows step by RowStride from sourceOffset, and
/// destination rows step by destinationStride from destinationOffset, with width pixels per row.
/// </summary>
internal sealed class RgbChannelSwapper : ByteTransformBase
{
    protected override void CopyRowsSwappingRedBlue(byte[] source, int sourceOffset, int options, int width, int rows, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < rows; row++) {
            int sourceIndex = sourceOffset + RowStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int x = 0; x < width; x++) {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                destination[destinationIndex++] = third;
                destination[destinationIndex++] = second;
                destination[destinationIndex++] = first;
            }
        }
    }
}
