/// <summary>
/// Turns four-byte pixels into two-byte gray-plus-alpha pixels. Gray weights the third source byte
/// by 0.2126, the second by 0.7152 and the first by 0.0722, and the cast truncates the result. The
/// fourth byte is copied unchanged as alpha.
/// </summary>
internal sealed class AlphaLumaConverter : ChannelConverterBase
{
    protected override void ConvertAlphaLuma(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int dst = 0;
        for (int row = 0; row < height; row++)
        {
            int x;
            int rowStart = sourceOffset + cjnl * row;

            // Each row starts at its own stride offset, so any padding at the end of a row is
            // skipped.
            dst = row * destinationStride + destinationOffset;

            int src = rowStart;

            for (x = 0; x < width; x++)
            {
                byte first = source[src++];
                byte second = source[src++];
                byte third = source[src++];
                byte alpha = source[src++];
                //conversion of RGB to Grayscale
                
                destination[dst++] = ((byte)((0.2126 * third) + (0.7152 * second) + (0.0722 * first)));
                destination[dst++] = alpha;
            }
        }
    }
}
