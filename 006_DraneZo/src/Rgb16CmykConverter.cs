/*
 * Converts rows of 16-bit pixels, read low byte first, in either a 5-5-5 or a 5-6-5 layout into
 * four output bytes per pixel. Each channel is widened to 8 bits with rounding and handed to
 * WritePixel, which splits it into CMYK terms and writes the result.
 */
using System;

internal sealed class Rgb16CmykConverter : Rgb16ConverterBase
{
    protected override void ConvertRgb555Rows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int i = 0; i < height; i++)
        {
            int rowStart = sourceOffset + this.sourceStride * i;
            int targetIndex = i * targetStride + targetOffset;
            int byteOffset = 0;
            for (int j = 0; j < width; j++)
            {
                int pixel = source[rowStart + byteOffset] | source[rowStart + byteOffset + 1] << 8;
                // The 5-bit fields are multiplied by 255/31 and rounded, so 0 gives 0 and 31 gives
                // 255. Bits 10 to 14 are red, 5 to 9 green and 0 to 4 blue; bit 15 is ignored.
                byte red = (byte)(8.225806451612904 * ((pixel & 31744) >> 10) + 0.5);
                byte green = (byte)(8.225806451612904 * ((pixel & 992) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
                WritePixel(red, green, blue, target, ref targetIndex);
                byteOffset += 2;
            }
        }
    }

    protected override void ConvertRgb565Rows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int i = 0; i < height; i++)
        {
            int rowStart = sourceOffset + this.sourceStride * i;
            int targetIndex = i * targetStride + targetOffset;
            int byteOffset = 0;
            for (int j = 0; j < width; j++)
            {
                int pixel = source[rowStart + byteOffset] | source[rowStart + byteOffset + 1] << 8;
                byte red = (byte)(8.225806451612904 * ((pixel & 63488) >> 11) + 0.5);
                // Green has 6 bits here and is scaled by 255/63, while red comes from the top 5
                // bits.
                byte green = (byte)(4.0476190476190474 * ((pixel & 2016) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
                WritePixel(red, green, blue, target, ref targetIndex);
                byteOffset += 2;
            }
        }
    }

    private static void WritePixel(byte red, byte green, byte blue, byte[] target, ref int targetIndex)
    {
        // Pure black and pure white are written directly. The black case also keeps the later
        // division by 1 - key from dividing by zero, since key reaches 1 only when all three
        // channels are 0.
        if (blue == 0 && green == 0 && red == 0)
        {
            target[targetIndex++] = 0;
            target[targetIndex++] = 0;
            target[targetIndex++] = 0;
            target[targetIndex++] = 0;
        }
        else if (blue == 255 && green == 255 && red == 255)
        {
            target[targetIndex++] = byte.MaxValue;
            target[targetIndex++] = byte.MaxValue;
            target[targetIndex++] = byte.MaxValue;
            target[targetIndex++] = byte.MaxValue;
        }
        else
        {
            double yellow = 1.0 - blue / 255d;
            double magenta = 1.0 - green / 255d;
            double cyan = 1.0 - red / 255d;
            // Key is the smallest of cyan, magenta and yellow. Because (1 - (c - k)/(1 - k))(1 -
            // k) equals 1 - c, the first three bytes come back as about red, green and blue, and
            // the fourth is the largest channel. For example, (255, 0, 0) gives cyan 0, key 0 and
            // bytes 255, 0, 0, 255.
            double key = Math.Min(Math.Min(Math.Min(1.0, cyan), magenta), yellow);
            cyan = (cyan - key) / (1.0 - key);
            magenta = (magenta - key) / (1.0 - key);
            yellow = (yellow - key) / (1.0 - key);
            byte first = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - cyan) * (1.0 - key)));
            byte second = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - magenta) * (1.0 - key)));
            byte third = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - yellow) * (1.0 - key)));
            byte fourth = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - key)));
            target[targetIndex++] = first;
            target[targetIndex++] = second;
            target[targetIndex++] = third;
            target[targetIndex++] = fourth;
        }
    }
}
