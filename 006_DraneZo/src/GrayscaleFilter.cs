/// <summary>
/// Turns each 4-byte source pixel, read as blue, green, then red, into one grayscale byte by
/// weighting the three colour channels. The fourth byte of each pixel is skipped without being
/// read.
/// </summary>
internal sealed class GrayscaleFilter : ByteTransformBase {
    /// <summary>
    /// Converts rows of 32-bit BGR pixels to 8-bit grayscale.
    /// </summary>
    protected override void ConvertPixelData(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++) {
            // Rows start RowStride bytes apart, so padded source rows work. Destination rows step
            // by destinationStride.
            int sourceIndex = sourceOffset + RowStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;

            for (int column = 0; column < width; column++) {
                byte blue = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte red = source[sourceIndex++];
                sourceIndex++;
                // The cast truncates: pure red 255 gives 0.2126 × 255 = 54.2, stored as 54.
                destination[destinationIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
            }
        }
    }
}
