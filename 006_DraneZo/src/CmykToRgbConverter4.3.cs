/*
 * Converts four-byte CMYK pixels to three RGB bytes, row by row. Each ink byte is combined with
 * the fourth byte into a provisional RGB value, which is then mixed through RgbTable to produce
 * each output channel.
 */
using System;

internal sealed class CmykToRgbConverter4 : ColorConverterBase
{
    protected override void ConvertToRgb(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int numrows = 0; numrows < height; ++numrows)
        {
            // Source rows advance by RowStride and pixels by EnvironmentInfo.dyng() bytes; target
            // rows advance by targetStride.
            var startindex = sourceOffset + (RowStride * numrows);
            var writeindex = targetOffset + (numrows * targetStride);

            for (var numcols = 0; numcols < width; ++numcols)
            {
                var index = (numcols * EnvironmentInfo.dyng()) + startindex;
                // Since (1 - invert) equals byte/255 again, red = 255·(b0/255)·(b3/255); for
                // b0=255 and b3=128 that is 128.
                var invert = 1 - (source[index++] / 255D);
                var invert1 = 1 - (source[index++] / 255D);
                var invert2 = 1 - (source[index++] / 255D);
                var invert3 = 1 - (source[index++] / 255D);

                var red = (byte)Math.Max(0D, Math.Min(255D, 255D * (1 - invert) * (1 - invert3)));
                var green = (byte)Math.Max(0D, Math.Min(255D, 255D * (1 - invert1) * (1 - invert3)));
                var blue = (byte)Math.Max(0D, Math.Min(255D, 255D * (1 - invert2) * (1 - invert3)));

                // RgbTable is read in 256-entry blocks at offsets 0 through 1792. Each output
                // channel sums three entries, and >> binds after +, so the sum is a fixed-point
                // value with 16 fractional bits.
                target[writeindex++] = (byte)(RgbTable[red] + RgbTable[green + 256] + RgbTable[blue + 512] >> 16);
                target[writeindex++] = (byte)(RgbTable[red + 768] + RgbTable[green + 1024] + RgbTable[blue + 1280] >> 16);
                target[writeindex++] = (byte)(RgbTable[red + 1280] + RgbTable[green + 1536] + RgbTable[blue + 1792] >> 16);
            }
        }
    }
}
