/// <summary>
/// Produces one truncated luminance byte per 4-byte source pixel, weighting red 0.2126, green
/// 0.7152 and blue 0.0722 and skipping the fourth byte. Source rows start sourceStride apart and
/// target rows targetStride apart.
/// </summary>
internal sealed class Rec709LuminanceConverterAlt : PixelConverterBase
{
    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int i = 0; i < height; i++)
        {
            int sourceIndex = sourceOffset + this.sourceStride * i;
            int targetIndex = i * targetStride + targetOffset;
            for (int j = 0; j < width; j++)
            {
                byte blue = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte red = source[sourceIndex++];
                sourceIndex++;
                target[targetIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
            }
        }
    }
}
