/// <summary>
/// Copies four-byte pixels row by row, swapping the first and third bytes and keeping the second
/// and fourth, so 10,20,30,40 becomes 30,20,10,40.
/// </summary>
internal sealed class ChannelSwapConverter : PixelConverterBase
{
    public ChannelSwapConverter()
    {
    }
    protected override void ReorderChannels(byte[] src, int srcOffset, int srcCount, int width, int height, byte[] dst, int dstOffset, int dstStride)
    {
        for (var y = 0; y < height; y++)
        {
            // Source rows advance by the inherited rowStride, and output rows by dstStride.
            var px = srcOffset + rowStride * y;
            var sy = y * dstStride + dstOffset;
            var sx = px;
            for (var x = 0; x < width; x++)
            {
                var r = src[sx++];
                var g = src[sx++];
                var b = src[sx++];
                var alpha = src[sx++];
                dst[sy++] = b;
                dst[sy++] = g;
                dst[sy++] = r;
                dst[sy++] = alpha;
            }
        }
    }
}
