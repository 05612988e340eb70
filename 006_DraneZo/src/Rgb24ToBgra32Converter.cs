/// <summary>
/// Widens three-byte pixels into four-byte pixels by writing the three source bytes in reverse
/// order and then 0xff.
/// </summary>
internal sealed class Rgb24ToBgra32Converter : ChannelConverterBase
{
    protected override void ConvertRgb24ToBgra32(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int dst = 0;
        for (int row = 0; row < height; row++)
        {
            int x;
            int rowStart = sourceOffset + cjnl * row;

            // Destination rows start at destinationStride steps past destinationOffset, and src
            // restarts at each source row, so either side may carry row padding.
            dst = row * destinationStride + destinationOffset;

            int src = rowStart;

            for (x = 0; x < width; x++)
            {
                byte first = source[src++];
                byte second = source[src++];
                byte third = source[src++];
                destination[dst++] = third;
                destination[dst++] = second;
                destination[dst++] = first;
                destination[dst++] = 0xff;
            }
        }
    }
}
