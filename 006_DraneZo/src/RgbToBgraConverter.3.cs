/*
 * Widens three-byte pixels to four bytes by copying the three bytes in their original order and
 * adding 255 as the fourth.
 */
#pragma warning disable
internal sealed class RgbToBgraConverter : ala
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
                // No channels are swapped; only the fourth byte is added, so the destination
                // advances four bytes for every three read.
                destination[destinationIndex++] = first;
                destination[destinationIndex++] = second;
                destination[destinationIndex++] = third;
                destination[destinationIndex++] = 255;
            }
        }
    }
}
#pragma warning restore
