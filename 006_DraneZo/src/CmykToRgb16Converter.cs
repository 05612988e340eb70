/*
 * Converts 4-byte CMYK-style pixels into 2-byte packed 5-5-5 RGB values. Each source row starts at
 * sourceOffset plus row times the inherited esqg stride. Each target row starts at row times
 * targetStride plus targetOffset.
 */
using System;

internal sealed class CmykToRgb16Converter : PixelConverterBase
{
    // Methods
    public CmykToRgb16Converter()
    {
    }

    protected override void ConvertCmykToRgb16(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        int sourceIndex;
        int row = 0;
        for (; row < height; row++)
        {
            int column, targetIndex, rowStart = sourceOffset + this.esqg * row;
            targetIndex = row * targetStride + targetOffset;
            for (column = 0; column < width; column++)
            {
                double black;
                sourceIndex = column * 4 + rowStart;
                // Each input byte is inverted into a 0..1 ink amount, so a byte of 255 gives 0 and
                // a byte of 0 gives 1. Each channel therefore ends up as 255 times its byte over
                // 255, times the fourth byte over 255.
                double cyan = 1.0 - (source[sourceIndex++] / 255.0);
                double magenta = 1.0 - (source[sourceIndex++] / 255.0);
                double yellow = 1.0 - (source[sourceIndex++] / 255.0);
                black = 1.0 - (source[sourceIndex] / 255.0);
                byte red = (byte)Math.Max(0, Math.Min(255, 255 * (1 - cyan) * (1 - black)));
                byte green = (byte)Math.Max(0, Math.Min(255, 255 * (1 - magenta) * (1 - black)));
                byte blue = (byte)Math.Max(0, Math.Min(255, 255 * (1 - yellow) * (1 - black)));
                // Each channel is divided by 255/31 and rounded into 0..31. Blue takes bits 0-4,
                // green bits 5-9 and red bits 10-14. Example: red 255, green 0, blue 0 gives
                // 31<<10 = 31744, which is written as low byte 0 then high byte 124.
                int packed = (31 & (int)((blue / 8.225806451612904) + 0.5)) | ((31 & (int)((green / 8.225806451612904) + 0.5)) << 5) | ((31 & (int)((red / 8.225806451612904) + 0.5)) << 10);
                target[targetIndex++] = (byte)(packed & 255);
                target[targetIndex++] = (byte)((packed & 65280) >> 8);
            }
        }
    }
}
