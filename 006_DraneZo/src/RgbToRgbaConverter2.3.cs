/// <summary>
/// Expands three-byte pixels to four bytes row by row, copying the three channels in order and
/// setting the fourth to 255.
/// </summary>
internal sealed class RgbToRgbaConverter2 : PixelConverterBase
{
    public RgbToRgbaConverter2()
    {
    }
    protected override void ExpandRgbToRgba(byte[] src, int srcOffset, int srcCount, int width, int height, byte[] dst, int dstOffset, int dstStride)
    {
        for (var y = 0; y < height; y++)
        {
            var px = srcOffset + rowStride * y;
            var sy = y * dstStride + dstOffset;
            for (var x = 0; x < width; x++)
            {
                // Each source pixel starts three bytes per x from the row start, so x = 2 reads
                // bytes 6 to 8 of the row.
                var sx = x * 3 + px;
                var r = src[sx++];
                var g = src[sx++];
                var b = src[sx];
                dst[sy++] = r;
                dst[sy++] = g;
                dst[sy++] = b;
                dst[sy++] = 255;
            }
        }
    }
}
