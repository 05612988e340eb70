/// <summary>
/// Expands two-byte gray source pixels into three-byte destination pixels by copying the first byte
/// of each source pixel into all three outputs, one row at a time.
/// </summary>
internal sealed class GrayToRgbConverter : PixelConverter {
    protected override void ExpandGrayRows(byte[] source, int sourceOffset, int startBit, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++) {
            int src = sourceOffset + SourceStride * row;
            int dst = row * destinationStride + destinationOffset;
            for (int col = 0; col < width; col++) {
                byte gray = source[src++];
                // The second byte of each two-byte source pixel is stepped over and never reaches
                // the output.
                src++;
                destination[dst++] = gray;
                destination[dst++] = gray;
                destination[dst++] = gray;
            }
        }
    }
}
