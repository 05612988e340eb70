/*
 * Converts four-byte CMYK pixels to three-byte pixels with the same 1 - byte/255 and
 * 255*(1-channel)*(1-k) formulas as the gray converter. It writes the yellow-derived channel
 * first, then magenta, then cyan, which gives blue, green, red order.
 */
using System;

internal sealed class CmykToRgbConverter : ByteTransformBase
{
    protected override void ConvertPixels(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h)
    {
        int i = b;
        for (int j = 0; j < e; j++)
        {
            int m = j*h + g;
            int k = i;
            for (int l = 0; l < d; l++)
            {
                double cmyk_c = 1.0 - a[k++]/255.0;
                double cmyk_m = 1.0 - a[k++]/255.0;
                double cmyk_ye = 1.0 - a[k++]/255.0;
                double cmyk_k = 1.0 - a[k++]/255.0;

                // Source bytes 255, 0, 0, 255 produce output bytes 0, 0, 255.
                f[m++] = (byte) Math.Max(0, Math.Min(255, 255*(1 - cmyk_ye)*(1 - cmyk_k)));
                f[m++] = (byte) Math.Max(0, Math.Min(255, 255*(1.0 - cmyk_m)*(1 - cmyk_k)));
                f[m++] = (byte) Math.Max(0, Math.Min(255, 255*(1 - cmyk_c)*(1 - cmyk_k)));
            }

            i += RowStride;
        }
    }
}
