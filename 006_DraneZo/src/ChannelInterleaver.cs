/// <summary>
/// Copies every third source byte into the destination, starting at index zero.
/// </summary>
internal sealed class ChannelInterleaver : PixelConverter
{
    protected override void InterleaveBytes(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int destinationIndex = 0;
        int sourceIndex = 0;
        // The loop ignores the offsets, length, size and stride arguments and walks the whole
        // source array. Six source bytes yield two output bytes.
        while (sourceIndex < source.Length)
        {
            destination[destinationIndex++] = source[sourceIndex];
            sourceIndex += 3;
        }
    }
}
