/// <summary>
/// Converts rows of 3-byte pixels stored blue, green, red into 4-byte pixels in red, green, blue
/// order with the fourth byte fixed at 255.
/// </summary>
internal sealed class BgrToRgbaConverter : PixelConverterBase
{
    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int destinationIndex;
        for (int row = 0; row < height; row++)
        {
            int sourceIndex;
            // Rows start exzd bytes apart, so any source padding past width * 3 bytes is skipped;
            // within a row the index simply advances byte by byte.
            int rowStart = sourceOffset + exzd * row;
            destinationIndex = row * destinationStride + destinationOffset;
            sourceIndex = rowStart;
            for (int x = 0; x < width; x++)
            {
                byte blue = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte red = source[sourceIndex++];
                destination[destinationIndex++] = red;
                destination[destinationIndex++] = green;
                destination[destinationIndex++] = blue;
                destination[destinationIndex++] = 255;
            }
        }
    }
}
