/// <summary>
/// Reduces three-byte pixel rows to one weighted byte per pixel, and interleaves separate component
/// planes into a single pixel-ordered buffer over a rectangular region.
/// </summary>
internal sealed class GrayscaleConverter2 : ByteTransformBase
{
    protected override void ConvertToGrayscale(byte[] array, int offset, int stride, int wide, int high, byte[] dst, int dstOffset, int dstStride)
    {
        int dstLine;
        for (int line = 0; line < high; line++)
        {
            // Source rows advance by the inherited RowStride and destination rows by dstStride;
            // each pixel consumes three source bytes and produces one destination byte.
            int srcLine = offset + RowStride * line;
            int num = line * dstStride + dstOffset;
            dstLine = num;
            int srcPixel = srcLine;
            for (int x1 = 0; x1 < wide; x1++)
            {
                byte bt = array[srcPixel++];
                byte gt = array[srcPixel++];
                byte rt = array[srcPixel++];

                // The weights add up to one and the cast truncates, so a pure green 255 gives
                // 182.376, which is stored as 182.
                dst[dstLine++] = (byte)(0.2126 * rt + 0.7152 * gt + 0.0722 * bt);
            }
        }
    }
}

internal sealed class PlanarInterleaver : ByteTransformBase
{
    protected override void ProcessBytes(byte[] array, int offset, int stride, int wide, int high, byte[] dst, int dstOffset, int dstStride)
    {
    }

    /// <summary>
    /// Fills dst from index 0 in row, column, component order. With three components and a
    /// two-pixel region, dst receives c0, c1, c2 of the first pixel and then of the second, so it
    /// needs width × height × components bytes.
    /// </summary>
    protected override void GatherPlanarPixels(PixelRegion region, byte[][] componentArrays, int offset, int stride, int wide, int high, byte[] dst, int dstOffset, int dstOpt, int dstStride)
    {
        int y;
        int x;
        int c;
        int count = 0;
        int numComps = EnvironmentInfo.dyng();

        for (y = region.bjfy(); y < region.bjgc(); y++)
        {
            int lineIndex = y * dstStride;

            for (x = region.bjfw(); x < region.bjga(); x++)
            {
                for (c = 0; c < numComps; c++)
                {
                    dst[count++] = componentArrays[c][lineIndex + x];
                }
            }
        }
    }
}
