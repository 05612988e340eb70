/// <summary>
/// Copies the first byte of each two-byte pixel in the given region, one byte per pixel, to the
/// destination region.
/// </summary>
internal sealed class EveryOtherByteCopier : ByteTransformBase {
    protected override void CopyEverySecondByte(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int y = 0; y < height; y++) {
            int sourceIndex = sourceOffset + y * RowStride;
            int destIndex = destinationOffset + y * destinationStride;
            for (int x = 0; x < width; x++) {
                destination[destIndex + x] = source[sourceIndex + 2 * x];
            }
        }
    }
}
