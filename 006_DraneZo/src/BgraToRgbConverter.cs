/// <summary>
/// Converts 4-byte source pixels into 3-byte destination pixels, dropping each fourth byte and
/// reversing the order of the other three. Each row is addressed separately on both sides, so any
/// padding set by SourceStride or destinationStride is stepped over.
/// </summary>
internal sealed class BgraToRgbConverter : ImageConverter {
    public BgraToRgbConverter() {
    }
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++) {
            int rowStart = sourceOffset + SourceStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            int sourceIndex = rowStart;
            for (int column = 0; column < width; column++) {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                // The fourth byte is skipped, so source bytes 10,20,30,255 are written as
                // 30,20,10.
                sourceIndex++;
                destination[destinationIndex++] = third;
                destination[destinationIndex++] = second;
                destination[destinationIndex++] = first;
            }
        }
    }
}
