/// <exclude/>
internal sealed class GrayscaleExpander : PixelConverter2
{
    /// <exclude/>
    protected override void ExpandGrayscale(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        // Each source byte is one pixel and is written four times, so 0x80 becomes 80 80 80 80.
        // Destination rows need at least 4 × width bytes, while source rows start aylt bytes
        // apart.
        for (int row = 0; row < height; row++)
        {
            int index = (sourceOffset + (aylt * row));
            int target = (row * destinationStride) + destinationOffset;
            for (int i = 0; i < width; i++)
            {
                int position = i + index;
                byte value = source[position];
                destination[target++] = value;
                destination[target++] = value;
                destination[target++] = value;
                destination[target++] = value;
            }
        }
    }
}
