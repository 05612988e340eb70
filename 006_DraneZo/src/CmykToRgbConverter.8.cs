/// <summary>
/// Converts rows of packed CMYK-style pixels into four output bytes per pixel.
/// ColorSpaceInfo.eywn() gives the input bytes per pixel and esqg the input bytes per row. Each
/// colour channel becomes 255 × (its byte / 255) × (fourth byte / 255), clamped to 0–255. A fifth
/// input byte is copied as the fourth output byte; otherwise 255 is written.
/// </summary>
internal sealed class CmykToRgbConverter : PixelConverterBase
{
    public CmykToRgbConverter()
    {
    }
    protected override void ConvertPixels(byte[] array, int off, int length, int w, int h, byte[] data, int index, int scanlineStride)
    {
        double k;
        int n = ColorSpaceInfo.eywn();
        bool hasAlpha = n == 5;
        for (int i = 0; i < h; i++)
        {
            int inOff = off + this.esqg * i;
            int dataOff = i * scanlineStride + index;
            for (int j = 0; j < w; j++)
            {
                n = j * ColorSpaceInfo.eywn();
                n += inOff;
                // The two inversions cancel: byte 128 with a fourth byte of 255 gives 255 × 0.502
                // × 1 = 128.
                double r = 1.0 - (array[n++] / 255.0);
                double g = 1.0 - (array[n++] / 255.0);
                double b = 1.0 - (array[n++] / 255.0);
                k = 1.0 - (array[n++] / 255.0);
                data[dataOff++] = (byte)(CmykToRgbConverter.Clamp(255.0 * (1 - r) * (1 - k), 0.0, 255.0));
                data[dataOff++] = (byte)(CmykToRgbConverter.Clamp(255.0 * (1 - g) * (1 - k), 0.0, 255.0));
                data[dataOff++] = (byte)(CmykToRgbConverter.Clamp(255.0 * (1 - b) * (1 - k), 0.0, 255.0));
                data[dataOff++] = (byte)(hasAlpha ? array[n] : 255);
            }
        }
    }
    private static double Clamp(double a, double b, double c)
    {
        if (a < b)
        {
            return b;
        }
        if (a > c)
        {
            return c;
        }
        return a;
    }
}
