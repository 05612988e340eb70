/*
 * Reduces four-byte CMYK pixels to one gray byte each, passing through an intermediate RGB value
 * per pixel.
 */
using System;

internal sealed class CmykToGrayscaleConverter : PixelConverter
{
    protected override void ConvertPixels(byte[] src, int pos, int stride, int width, int height, byte[] dest, int destPos, int destStride)
    {
        for (int y = 0; y < height; y++)
        {
            int sPos = pos + cqqa * y;
            int dPos = y * destStride + destPos;

            for (int x = 0; x < width; x++)
            {
                // Each channel is inverted here (c = 1 - byte/255), so r works out to 255 *
                // (C/255) * (K/255). For example, bytes C=128 and K=255 give r = 128.
                double c = 1 - (double)src[sPos++] / 0xFF;
                double m = 1 - (double)src[sPos++] / 0xFF;
                double yko = 1 - (double)src[sPos++] / 0xFF;
                double k = 1 - (double)src[sPos++] / 0xFF;

                double r = Math.Max(0, Math.Min(0xFF, (0xFF * (1 - c) * (1 - k))));
                double g = Math.Max(0, Math.Min(0xFF, (0xFF * (1 - m) * (1 - k))));
                double b = Math.Max(0, Math.Min(0xFF, (0xFF * (1 - yko) * (1 - k))));

                // The weights are the Rec. 709 luma coefficients and sum to 1, so the result stays
                // within 0..255. The cast truncates: r=128 with g=b=0 gives 27.2, stored as 27.
                dest[dPos++] = (byte)(0.2126 * r + 0.7152 * g + 0.0722 * b);
            }
        }
    }
}
