/// <summary>
/// Copies 4-byte pixels row by row while swapping the first and third byte, so 10,20,30,40 becomes
/// 30,20,10,40; the fourth byte stays in place.
/// </summary>
internal sealed class ChannelSwapper : ByteTransformBase
{
    protected override void SwapChannels(byte[] source, int sourceOffset, int reserved, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            // Source rows advance by the inherited RowStride and destination rows by
            // destinationStride, so either buffer may hold padding beyond width*4 bytes.
            int sourceIndex = sourceOffset + RowStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int column = 0; column < width; column++)
            {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                byte fourth = source[sourceIndex++];
                destination[destinationIndex++] = third;
                destination[destinationIndex++] = second;
                destination[destinationIndex++] = first;
                destination[destinationIndex++] = fourth;
            }
        }
    }
}
