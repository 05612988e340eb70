/// <exclude/>
internal sealed class AlternateByteCopier : PixelConverter2
{
    /// <exclude/>
    protected override void CopyAlternateBytes(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        // Keeps the first byte of each two-byte pixel in the given region, one byte per pixel.
        for (int y = 0; y < height; y++)
        {
            int sourceIndex = sourceOffset + y * SourceStride;
            int count = destinationOffset + y * destinationStride;
            for (int x = 0; x < width; x++)
            {
                destination[count + x] = source[sourceIndex + 2 * x];
            }
        }
    }
}
