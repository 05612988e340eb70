/*
 * Reduces three-byte pixels to one byte each, weighting the third byte 0.2126, the second 0.7152
 * and the first 0.0722.
 */
#pragma warning disable
internal sealed class LumaConverter : ala
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + aher * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int x = 0; x < width; x++)
            {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                // The weights sum to 1, so the result stays within 0–255. The cast truncates:
                // bytes 10, 20, 30 give 21.404 and store 21.
                destination[destinationIndex++] = (byte)(0.2126 * third + 0.7152 * second + 0.0722 * first);
            }
        }
    }
}
#pragma warning restore
