/// <summary>
/// Converts rows of 3-byte red, green, blue pixels into 4-byte pixels with the fourth byte fixed at
/// 255.
/// </summary>
internal sealed class RgbToRgbaConverter3 : PixelConverterBase
{
    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex;
            int rowStart = sourceOffset + exzd * row;
            int destinationIndex;
            destinationIndex = row * destinationStride + destinationOffset;
            for (int x = 0; x < width; x++)
            {
                // Each pixel is addressed from its row start at x * 3, so bytes after width * 3
                // and before the next exzd-spaced row are never read.
                sourceIndex = x * 3 + rowStart;
                byte red = source[sourceIndex + 0];
                byte green = source[sourceIndex + 1];
                byte blue = source[sourceIndex + 2];
                destination[destinationIndex++] = red;
                destination[destinationIndex++] = green;
                destination[destinationIndex++] = blue;
                destination[destinationIndex++] = 255;
            }
        }
    }
}
