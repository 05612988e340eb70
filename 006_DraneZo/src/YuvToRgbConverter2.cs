/// <summary>
/// Converts four-byte pixels (luma, Cb, Cr and a fourth byte) into three bytes written in the order
/// blue, green, red. Each channel is the standard YCbCr result subtracted from 255, clamped to
/// 0..255, scaled by the fourth byte divided by 255 and rounded by adding 0.5. The constants are
/// the chroma factors times 128; for example, 179.456 is 1.402 × 128.
/// </summary>
internal sealed class YuvToRgbConverter2 : PixelConverterBase
{
    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int sourceStride = SourceStride;
        int sourceRow = sourceOffset;
        int targetRow = targetOffset;
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceRow;
            int targetIndex = targetRow;
            for (int x = 0; x < width; x++)
            {
                byte luma = source[sourceIndex++];
                byte cb = source[sourceIndex++];
                byte cr = source[sourceIndex++];
                byte black = source[sourceIndex++];
                // With luma 100, Cb and Cr at 128 and the fourth byte at 255, all three channels
                // become 155.
                double red = 255 - (luma + cr * 1.402 - 179.456);
                double green = 255 - (luma - 0.34414 * cb - 0.71414 * cr + 135.45984);
                double blue = 255 - (luma + 1.772 * cb - 226.816);
                double factor = black / 255d;
                target[targetIndex++] = (byte)(Clamp(blue) * factor + 0.5);
                target[targetIndex++] = (byte)(Clamp(green) * factor + 0.5);
                target[targetIndex++] = (byte)(Clamp(red) * factor + 0.5);
            }

            sourceRow += sourceStride;
            targetRow += targetStride;
        }
    }

    /// <summary>
    /// Keeps each channel in byte range before it is scaled and cast.
    /// </summary>
    private static double Clamp(double value)
    {
        return value < 0 ? 0 : value > 255 ? 255 : value;
    }
}
