/// <summary>
/// Copies the first three bytes of each four-byte source pixel into a packed three-byte output
/// pixel and drops the fourth. Source rows are aylt bytes apart and destination rows
/// destinationStride apart.
/// </summary>
internal sealed class FourToThreeChannelCopier : PixelConverter2
{
    protected override void akcz(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int destinationIndex = row * destinationStride + destinationOffset;
            int sourceIndex = sourceOffset + aylt * row;
            for (int column = 0; column < width; column++)
            {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                // Skips the fourth byte so that the next pixel starts on its four-byte boundary.
                sourceIndex++;
                destination[destinationIndex++] = first;
                destination[destinationIndex++] = second;
                destination[destinationIndex++] = third;
            }
        }
    }
}
