/// <summary>
/// Maps three-byte pixels to three bytes using the well-known luma and chroma weights in 16.16
/// fixed point. BuildTables precomputes every product into eight 256-entry blocks. table is set
/// only there, so BuildTables must run before conversion.
/// </summary>
internal sealed class YcbcrColorConverter : PixelConverterBase
{
    private int[] table;

    public YcbcrColorConverter()
    {
    }
    protected override void BuildTables()
    {
        table = new int[2048];
        for (var i = 0; i <= 255; i++)
        {
            table[i] = ToFixed(0.299) * i;
            table[i + 256] = ToFixed(0.587) * i;
            // Example: 19595 + 38470 + 7471 = 65536, so source 255,255,255 gives (255*65536 +
            // 32768) >> 16 = 255.
            table[i + 512] = ToFixed(0.114) * i +
                             32768; // Adds one half so that the shift rounds instead of truncating
            table[i + 768] = -ToFixed(0.16874) * i;
            table[i + 1024] = -ToFixed(0.33126) * i;
            // 8388608 is 128 times 65536. The minus one keeps the top value in range: input 255
            // alone sums to 16777215, which shifts to 255, whereas 16777216 would shift to 256 and
            // wrap to 0.
            table[i + 1280] = ToFixed(0.5) * i + 8388608 + 32768 -
                              1; // Adds one half so that the shift rounds instead of truncating
            table[i + 1536] = -ToFixed(0.41869) * i;
            table[i + 1792] = -ToFixed(0.08131) * i;
        }
    }
    protected override void YcbcrToRgb(byte[] src, int srcOffset, int srcCount, int width, int height, byte[] dst, int dstOffset, int dstStride)
    {
        for (var y = 0; y < height; y++)
        {
            var px = srcOffset + rowStride * y;
            var sy = y * dstStride + dstOffset;
            var sx = px;
            for (var x = 0; x < width; x++)
            {
                var r = src[sx++];
                var g = src[sx++];
                var b = src[sx++];
                dst[sy++] = (byte)((table[r] + table[g + 256] + table[b + 512]) >> 16);
                dst[sy++] = (byte)((table[r + 768] + table[g + 1024] + table[b + 1280]) >> 16);
                dst[sy++] = (byte)((table[r + 1280] + table[g + 1536] + table[b + 1792]) >> 16);
            }
        }
    }
    private static int ToFixed(double x)
    {
        return ((int)((x) * 65536 + 0.5));
    }
}
