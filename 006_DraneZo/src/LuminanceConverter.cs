/// <summary>
/// Turns three-byte pixels into two-byte pixels: first a luma byte weighted 0.2126, 0.7152 and
/// 0.0722 over the third, second and first bytes, then 255. For example, a third byte of 255 with
/// the others at zero gives 54.2, truncated to 54. Rows follow SourceStride and targetStride.
/// </summary>
internal sealed class LuminanceConverter : PixelConverterBase
{
    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + SourceStride * row;
            int targetIndex = row * targetStride + targetOffset;
            for (int x = 0; x < width; x++)
            {
                byte blue = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte red = source[sourceIndex++];
                target[targetIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
                target[targetIndex++] = 255;
            }
        }
    }
}
