/// <summary>
/// Converts three-byte blue, green, red pixels into one gray byte each, row by row, using separate
/// offsets and strides for source and destination.
/// </summary>
internal sealed class GrayscaleConverter : ColorFilterBase {
    protected override void ConvertToGrayscale(byte[] source, int sourceOffset, int bitsPerComponent, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++) {
            // Source rows start bkrt bytes apart.
            int sourceIndex = sourceOffset + bkrt * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int column = 0; column < width; column++) {
                byte blue = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte red = source[sourceIndex++];
                // The luma weights sum to 1, so the result stays within 0 to 255, and the cast
                // drops the fraction.
                destination[destinationIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
            }
        }
    }
}
