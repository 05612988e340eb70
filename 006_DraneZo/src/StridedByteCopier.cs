/// <summary>
/// Copies every third byte of the whole source array, from index 0, into consecutive target bytes
/// from index 0, whatever offsets and sizes are passed.
/// </summary>
sealed class StridedByteCopier : PixelConverterBase
{
    protected override void CopyStridedBytes(byte[] source, int sourceOffset, int sourceLength, int width, int rows, byte[] target, int targetOffset, int targetStride)
    {
        int targetIndex = 0;
        int sourceIndex = 0;
        while (sourceIndex < source.Length)
        {
            target[targetIndex++] = source[sourceIndex];
            sourceIndex += 3;
        }
    }
}
