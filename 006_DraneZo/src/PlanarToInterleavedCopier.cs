/// <summary>
/// Interleaves planar component data: for every pixel in a region it copies one byte from each
/// component plane into a single output buffer. ConvertPixels leaves the buffer untouched, so the
/// work happens only in CopyComponents.
/// </summary>
internal sealed class PlanarToInterleavedCopier : PixelConverterBase
{
    protected override void ConvertPixels(byte[] bytes, int pos, int position, int width, int height, byte[] bytesFlip, int destinationOffset, int destinationStride)
    {
    }

    protected override void CopyComponents(PixelRegion region, byte[][] planes, int stride, int unused1, int unused2, int bitsPerPixel, byte[] output, int outputOffset, int outputStride, int rowStride)
    {
        int x;
        int component;
        int outputIndex = 0;
        // The number of planes read for each pixel comes from the source format, not from the
        // length of planes.
        int componentCount = SourceFormat.ComponentCount();
        for (int i = region.GetTop(); i < region.GetBottom(); i++)
        {
            // Rows are addressed with rowStride. The stride argument is not read here.
            int rowStart = i * rowStride;
            for (x = region.GetLeft(); x < region.GetRight(); x++)
            {
                for (component = 0; component < componentCount; component++)
                {
                    // Output is filled contiguously from index zero. For 3 components, pixel x
                    // writes planes[0], planes[1] and planes[2] at rowStart + x, one after
                    // another.
                    output[outputIndex++] = (planes[component])[rowStart + x];
                }
            }
        }
    }
}
