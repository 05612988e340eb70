/// <summary>
/// Copies a block of three-byte pixels row by row from the source buffer to the destination buffer,
/// reversing the byte order inside each pixel. For example, source bytes 10, 20, 30 become 30, 20,
/// 10. Source rows are SourceStride apart from sourceOffset, and destination rows are
/// destinationStride apart from destinationOffset.
/// </summary>
internal sealed class BgrSwapConverter : PixelConverter {
    protected override void SwapBgrRows(byte[] source, int sourceOffset, int startBit, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++) {
            int src = sourceOffset + SourceStride * row;
            int dst = row * destinationStride + destinationOffset;
            for (int col = 0; col < width; col++) {
                byte first = source[src++];
                byte second = source[src++];
                byte third = source[src++];
                destination[dst++] = third;
                destination[dst++] = second;
                destination[dst++] = first;
            }
        }
    }
}
