/// <summary>
/// Converts rows of 3-byte blue, green, red pixels into 2-byte output pixels: a weighted gray value
/// followed by a constant 0xFF. Source rows are stepped by ctxh and destination rows by
/// destinationStride.
/// </summary>
internal sealed class GrayscaleConverter : PixelConverterBase
{
    protected override void ConvertToGrayscale(byte[] source, int sourceOffset, int unused, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int destinationIndex;
        for (int row = 0; row < height; row++)
        {
            // ctxh is the source row step in bytes, while pixels within a row are packed 3 bytes
            // apart.
            int sourceRowStart = sourceOffset + ctxh * row;
            int destinationRowStart = row * destinationStride + destinationOffset;
            destinationIndex = destinationRowStart;
            int sourceIndex = sourceRowStart;
            for (int column = 0; column < width; column++)
            {
                byte blue = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte red = source[sourceIndex++];

                // The Rec. 709 luma weights sum to 1, so the result stays within 0–255, and the
                // cast truncates: pure red 255 gives 54.213, stored as 54.
                destination[destinationIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
                destination[destinationIndex++] = 0xFF;
            }
        }
    }
}
