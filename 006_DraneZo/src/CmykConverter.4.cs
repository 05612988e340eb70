/*
 * Reads three bytes per pixel from a row-strided source buffer and writes four bytes per pixel
 * into a row-strided target buffer. Each pixel goes through a CMY/K decomposition and is then
 * recombined. The net effect is that the three input channels come out in reverse order, followed
 * by the largest of them. All-zero and all-255 pixels are handled directly.
 */
using System;
using DraneZo;

internal sealed class CmykConverter : PixelConverterBase
{
    protected override void ConvertCmykToRgb(byte[] source, int sourceOffset, int reserved, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int sourceIndex;
        for (int index = 0; index < height; index++)
        {
            // Source rows advance by the rowStride field and target rows by the targetStride
            // parameter, so either buffer may have row padding.
            int rowStart = sourceOffset + rowStride * index;
            int targetIndex = index * targetStride + targetOffset;
            sourceIndex = rowStart;
            for (int column = 0; column < width; column++)
            {
                byte ga = source[sourceIndex++];
                byte gb = source[sourceIndex++];
                byte gc = source[sourceIndex++];
                // Skips any bytes beyond the three read, e.g. 32 bits per pixel skips one byte and
                // 24 skips none.
                sourceIndex += (bitsPerPixel - 24) / 8;
                // Black needs its own case because K would be 1 and the divisions by (1 - K) below
                // would divide by zero.
                if (ga == 0 && gb == 0 && gc == 0)
                {
                    target[targetIndex++] = 0;
                    target[targetIndex++] = 0;
                    target[targetIndex++] = 0;
                    target[targetIndex++] = 0;
                }
                else if (ga == 255 && gb == 255 && gc == 255)
                {
                    target[targetIndex++] = 255;
                    target[targetIndex++] = 255;
                    target[targetIndex++] = 255;
                    target[targetIndex++] = 255;
                }
                else
                {
                    double d = 1 - ga / 255d;
                    double d0 = 1 - gb / 255d;
                    double d1 = 1 - gc / 255d;
                    // K is the smallest of the three inverted channels; the 1D term never lowers
                    // it because each value is already at most 1.
                    double d2 = Math.Min(Math.Min(Math.Min(1D, d1), d0), d);
                    d1 = (d1 - d2) / (1d - d2);
                    d0 = (d0 - d2) / (1d - d2);
                    d = (d - d2) / (1d - d2);
                    // Algebraically (1 - c)(1 - K) equals the original channel over 255, so input
                    // (51,102,204) gives K=0.2 and ideally outputs (204,102,51,204); the byte cast
                    // truncates, so floating-point error can lower a channel by one.
                    byte g02 = (byte)Math.Max(0, Math.Min(255, 255 * (1 - d1) * (1 - d2)));
                    byte g03 = (byte)Math.Max(0, Math.Min(255, 255 * (1 - d0) * (1 - d2)));
                    byte g04 = (byte)Math.Max(0, Math.Min(255, 255 * (1 - d) * (1 - d2)));
                    // The fourth byte is 255*(1 - K), which equals the largest input channel.
                    byte g05 = (byte)Math.Max(0, Math.Min(255, 255 * (1 - d2)));
                    target[targetIndex++] = g02;
                    target[targetIndex++] = g03;
                    target[targetIndex++] = g04;
                    target[targetIndex++] = g05;
                }
            }
        }
    }
}
