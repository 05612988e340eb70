/// <summary>
/// Expands rows of three-byte pixels into four-byte pixels, copying the three bytes in order and
/// writing 255 as the fourth. Each row starts at sourceOffset + RowStride*row in the source and at
/// targetOffset + row*targetStride in the target, so width 2 reads 6 bytes and writes 8.
/// </summary>
internal sealed class ByteConverterBase : ByteTransformBase
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + RowStride * row;
            int targetIndex = row * targetStride + targetOffset;
            for (int pixel = 0; pixel < width; pixel++)
            {
                byte red = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte blue = source[sourceIndex++];
                target[targetIndex++] = red;
                target[targetIndex++] = green;
                target[targetIndex++] = blue;
                target[targetIndex++] = 255;
            }
        }
    }
}
