/// <summary>
/// Expands rows of 8-bit gray into 4 bytes per pixel, repeating the gray value three times and
/// ending with 255. Source rows advance by sourceStride and target rows by targetStride, so row
/// padding on either side is skipped. A 3-pixel row writes 12 bytes.
/// </summary>
internal sealed class Gray8ToArgbConverter : PixelConverterBase
{
    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int i = 0;
        int targetIndex;
        while (i < height)
        {
            int rowStart = sourceOffset + this.sourceStride * i;
            targetIndex = i * targetStride + targetOffset;
            int j = 0;
            while (j < width)
            {
                int sourceIndex = j + rowStart;
                byte gray = source[sourceIndex];
                // Each gray byte fills the three color bytes, and the alpha byte is fully opaque.
                target[targetIndex++] = gray;
                target[targetIndex++] = gray;
                target[targetIndex++] = gray;
                target[targetIndex++] = 255;
                j++;
            }
            i++;
        }
    }
}
