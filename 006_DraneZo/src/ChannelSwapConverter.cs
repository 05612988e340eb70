/// <summary>
/// Copies three-byte pixels row by row and reverses the byte order inside each pixel: the first and
/// third bytes swap and the middle byte stays. Source rows are SourceStride apart and target rows
/// targetStride apart, each starting from its given offset.
/// </summary>
internal sealed class ChannelSwapConverter : PixelConverterBase
{
    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + SourceStride * row;
            int targetIndex = row * targetStride + targetOffset;
            for (int x = 0; x < width; x++)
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
