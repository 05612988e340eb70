/// <summary>
/// Does a per-pixel table lookup into the inherited lookupTable, reading the source bytes in
/// reverse order. The third byte feeds blocks 0, 768 and 1280, the second feeds 256, 1024 and 1536,
/// and the first feeds 512, 1280 and 1792. Each sum is shifted right 16 bits before the byte cast.
/// </summary>
internal sealed class YcbcrFastConverter : ImageConverterBase
{
    public YcbcrFastConverter()
    {
    }
    protected override void YccToRgbFast(byte[] src, int srcOffset, int srcCount, int width, int height, byte[] dst, int dstOffset, int dstStride)
    {
        // Output rows start at dstOffset + dstStride * y, and input rows start at
        // srcOffset + rowStride * y.
        int dstIndex;
        for (var y = 0; y < height; ++y)
        {
            int srcIndex = srcOffset + rowStride * y;
            dstIndex = dstOffset + dstStride * y;
            for (var x = 0; x < width; ++x)
            {
                byte first = src[srcIndex++];
                byte second = src[srcIndex++];
                byte third = src[srcIndex++];
                dst[dstIndex++] = (byte)((lookupTable[third] + lookupTable[second + 256] + lookupTable[first + 512]) >> 16);
                dst[dstIndex++] = (byte)((lookupTable[third + 768] + lookupTable[second + 1024] + lookupTable[first + 1280]) >> 16);
                dst[dstIndex++] = (byte)((lookupTable[third + 1280] + lookupTable[second + 1536] + lookupTable[first + 1792]) >> 16);
            }
        }
    }
}
