/// <summary>
/// Converts rows of 3-byte blue-green-red pixels into 2-byte pixels of luminance plus a constant
/// 255, using the Rec. 709 weights.
/// </summary>
internal sealed class GrayscaleFilter2 : PixelConverter {
    protected override void ConvertToGrayscale(byte[] source, int sourceOffset, int mode, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int y = 0; y < height; y++) {
            // Source rows advance by cqqa bytes, while destination rows advance by
            // destinationStride.
            int sourceIndex = sourceOffset + cqqa * y;
            int destinationIndex = y * destinationStride + destinationOffset;
            for (int x = 0; x < width; x++) {
                byte blue = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte red = source[sourceIndex++];
                // The cast truncates: red 200, green 100 and blue 50 give 42.52 + 71.52 + 3.61 =
                // 117.65, which is stored as 117.
                destination[destinationIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
                destination[destinationIndex++] = 255;
            }
        }
    }
}
