/// <summary>
/// Expands gray pixels into 4-byte pixels that repeat the gray value in the first three bytes and
/// set the fourth to 255.
/// </summary>
internal sealed class GrayToRgbaConverter : PixelConverterBase
{
    protected override void ConvertGrayRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int destinationIndex;
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + exzd * row;
            destinationIndex = row * destinationStride + destinationOffset;
            int sourceIndex = rowStart;
            for (int x = 0; x < width; x++)
            {
                byte gray = source[sourceIndex];
                destination[destinationIndex++] = gray;
                destination[destinationIndex++] = gray;
                destination[destinationIndex++] = gray;
                destination[destinationIndex++] = 255;
                // Source pixels are two bytes apart and only the first byte of each is read; rows
                // still start exzd bytes apart.
                sourceIndex += 2;
            }
        }
    }
}
