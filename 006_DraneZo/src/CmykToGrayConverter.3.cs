/*
 * Converts rows of four-byte CMYK pixels into one gray byte each. Each channel byte becomes 1 -
 * byte/255, an RGB triple is built as 255*(1-channel)*(1-k), and weighted luminance reduces that
 * triple to one byte. Source rows start at b and advance by RowStride, and destination rows start
 * at g and advance by h.
 */
using System;

internal sealed class CmykToGrayConverter : ByteTransformBase
{
    protected override void ConvertPixels(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h)
    {
        int j, m;
        for (int l = 0; l < e; l++)
        {
            m = l * h + g;
            j = b + RowStride * l;
            for (int k = 0; k < d; k++)
            {
                double cmyk_k;
                double cmyk_c = 1.0 - a[j++]/255.0;
                double cmyk_m = 1.0 - a[j++]/255.0;
                double cmyk_ye = 1.0 - a[j++]/255.0;
                cmyk_k = 1.0 - a[j++]/255.0;

                // Source bytes 255, 0, 0, 255 give red 255, green 0 and blue 0, so the gray value
                // is 0.2126*255 = 54.2, which the byte cast truncates to 54.
                double red = Math.Max(0, Math.Min(255, 255*(1 - cmyk_c)*(1 - cmyk_k)));
                double green = Math.Max(0, Math.Min(255, 255*(1.0 - cmyk_m)*(1 - cmyk_k)));
                double blue = Math.Max(0, Math.Min(255, 255*(1.0 - cmyk_ye)*(1 - cmyk_k)));
                // Notion of Luminance comes from ITU-R specification BT.709
                f[m++] = (byte) ((0.2126*red) + (0.7152*green) + (0.0722*blue));
            }
        }
    }
}
