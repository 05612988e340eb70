/// <exclude/>
internal sealed class AlternateByteCopier : PixelConverter2
{
    /// <exclude/>
    protected override void CopyAlternateBytes(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int count = 0;
        // This walks the whole source array and ignores offsets and dimensions. The destination
        // must hold at least half as many bytes as the source.
        for (int i = 0; i < source.Length; i += 2)
        {
            destination[count++] = source[i];
        }
    }
}
