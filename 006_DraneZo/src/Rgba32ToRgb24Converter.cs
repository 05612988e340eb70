/// <summary>
/// Drops the fourth byte of each four-byte pixel and copies the first three, in order, into
/// three-byte destination pixels.
/// </summary>
internal sealed class Rgba32ToRgb24Converter : ChannelConverterBase
{
    protected override void ConvertRgba32ToRgb24(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int i;

            int x;

            int rowStart = sourceOffset + cjnl * row;

            i = row * destinationStride + destinationOffset;

            for (x = 0; x < width; x++)
            {
                // Each pixel is read at x*4 from the row start, so the fourth byte is skipped
                // without being read.
                int src = x * 4 + rowStart;
                byte first = source[src++];
                byte second = source[src++];
                byte third = source[src];
                destination[i++] = first;
                destination[i++] = second;
                destination[i++] = third;
            }
        }
    }
}
