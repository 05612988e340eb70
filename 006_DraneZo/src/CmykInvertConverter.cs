/// <summary>
/// Converts four-byte CMYK pixels to three-byte RGB by multiplying each ink byte's complement with
/// black's complement. Source rows are aylt bytes apart, and output rows are destinationStride
/// bytes apart.
/// </summary>
internal sealed class CmykInvertConverter : PixelConverter2
{
    protected override void akcz(byte[] source, int sourceOffset, int count, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        ColorProfileState.ecmt();
        for (int i = 0; i < height; i++)
        {
            int sourceIndex = sourceOffset + this.aylt * i;
            int targetIndex = i * destinationStride + destinationOffset;
            for (int j = 0; j < width; j++)
            {
                double cyan = 1.0 - (double)source[sourceIndex++] / 255.0;
                double magenta = 1.0 - (double)source[sourceIndex++] / 255.0;
                double yellow = 1.0 - (double)source[sourceIndex++] / 255.0;
                double black = 1.0 - (double)source[sourceIndex++] / 255.0;
                // Since 1 - cyan equals the source byte over 255, each output is inkByte ×
                // blackByte / 255. For example, bytes 255 and 128 give 128.
                destination[targetIndex++] = (byte)CmykInvertConverter.Clamp(255.0 * (1.0 - cyan) * (1.0 - black), 0.0, 255.0);
                destination[targetIndex++] = (byte)CmykInvertConverter.Clamp(255.0 * (1.0 - magenta) * (1.0 - black), 0.0, 255.0);
                destination[targetIndex++] = (byte)CmykInvertConverter.Clamp(255.0 * (1.0 - yellow) * (1.0 - black), 0.0, 255.0);
            }
        }
    }

    /// <summary>
    /// Returns the nearest bound when the value falls outside [min, max].
    /// </summary>
    private static double Clamp(double value, double min, double max)
    {
        if (value < min)
        {
            return min;
        }
        if (value > max)
        {
            return max;
        }
        return value;
    }
}
