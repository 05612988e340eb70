/// <summary>
/// Writes each source byte followed by two bytes of 128, walking from index 0 over the whole
/// source, so target needs three times source.Length bytes.
/// </summary>
internal sealed class PixelExpander : PixelConverter
{
    protected override void ExpandPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int targetIndex = 0;
        int sourceIndex = 0;
        while (sourceIndex < source.Length)
        {
            target[targetIndex++] = source[sourceIndex];
            target[targetIndex++] = 128;
            target[targetIndex++] = 128;
            sourceIndex++;
        }
    }
}
