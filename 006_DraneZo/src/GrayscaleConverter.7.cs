/*
 * Converts rows of four-byte blue, green, red and padding pixels into two-byte pairs of luminance
 * followed by full opacity. Source rows are read at the base class's RowStride, and destination
 * rows are written at the caller's stride from its offset.
 */
using System.Runtime.CompilerServices;

internal sealed class GrayscaleConverter : ByteTransformBase {
    protected override void ConvertToGrayscale(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++) {
            // Rows advance by RowStride rather than width times four, so any padding at the end of
            // a source row is stepped over.
            int sourceIndex = sourceOffset + RowStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int column = 0; column < width; column++) {
                byte blue = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte red = source[sourceIndex++];
                // The fourth byte of each pixel is skipped without being read.
                sourceIndex++;
                // The cast truncates. Pure green at 255 gives 0.7152 × 255 = 182.376, which is
                // stored as 182. Pure blue at 255 gives 18.411, which is stored as 18.
                destination[destinationIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
                // Every output pixel gets opacity 255, whatever the skipped fourth byte held.
                destination[destinationIndex++] = 255;
            }
        }
    }
}
