/// <summary>
/// Copies 3-byte pixels row by row and reverses their byte order, so source bytes A, B, C land in
/// the target as C, B, A. Each source row starts at sourceOffset plus row times the inherited esqg
/// stride.
/// </summary>
internal sealed class ChannelSwapper : PixelConverterBase
{
    // Methods
    public ChannelSwapper()
    {
    }

    protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int row = 0; row < height; row++)
        {
            // Example: with esqg 30 and sourceOffset 4, row 2 starts at source index 64. The inner
            // loop then advances 3 bytes per pixel.
            int rowStart = sourceOffset + this.esqg * row;
            int targetIndex = row * targetStride + targetOffset;
            int sourceIndex = rowStart;
            int x;
            for (x = 0; x < width; x++)
            {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                target[targetIndex++] = third;
                target[targetIndex++] = second;
                target[targetIndex++] = first;
            }
        }
    }
}
