/*
 * Turns each three-byte source pixel into four output bytes. The first three are the inverted
 * channels with their common minimum removed; the fourth is that minimum. For example, 255,0,255
 * inverts to 0,1,0, the minimum is 0, and the output is 0,255,0,0.
 */
using System;

internal sealed class CmykToRgbConverter2 : PixelConverterBase
{
    public CmykToRgbConverter2()
    {
    }
    protected override void CmykToRgb(byte[] src, int srcOffset, int srcCount, int width, int height, byte[] dst, int dstOffset, int dstStride)
    {
        ColorSpaceInfo.EnsureInitialized();
        {
            int y, sx;
            double black;
            for (var i = 0; i < height; i++)
            {
                int rowStart = srcOffset + rowStride * i;
                y = i * dstStride + dstOffset;
                sx = rowStart;
                {
                    double r, g, b;
                    for (var x = 0; x < width; x++)
                    {
                        r = 1 - (src[sx++] / 255.0);
                        g = 1 - (src[sx++] / 255.0);
                        b = 1 - (src[sx++] / 255.0);
                        black = Math.Min(Math.Min(Math.Min(1, r), g), b);
                        // When all three sources are 0 the minimum is 1, and the rescale below
                        // would divide by zero. The channels are forced to 0 instead, so the
                        // output is 0,0,0,255.
                        if (Math.Abs(black - 1) < 0.001)
                        {
                            r = g = b = 0.0;
                        }
                        else
                        {
                            r = (r - black) / (1 - black);
                            g = (g - black) / (1 - black);
                            b = (b - black) / (1 - black);
                        }
                        // Each value is clamped to 0..255 before the byte cast.
                        dst[y++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * r));
                        dst[y++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * g));
                        dst[y++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * b));
                        dst[y++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * black));
                    }
                }
            }
        }
    }
}
