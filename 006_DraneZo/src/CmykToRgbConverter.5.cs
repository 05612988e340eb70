/*
 * Converts 4-byte CMYK pixels into two bytes each: a luma-weighted gray and an opaque 255. Each
 * channel becomes 1 - byte/255, and each color is 255 × (1 - C) × (1 - K), clamped to 0–255.
 */
using System;

internal sealed class CmykToRgbConverter : PixelConverterBase
{
    protected override void ConvertCmykToRgb(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int j;
        for (int i = 0; i < height; i++)
        {
            int x = sourceOffset + exzd * i;

            // Start DestIndex
            j = i * destinationStride + destinationOffset;

            // Now convert data.
            int k = x;

            for (int l = 0; l < width; l++)
            {
                double C = 1 - ((source[k++]) / 255.0);
                double M = 1 - ((source[k++]) / 255.0);
                double Y = 1 - ((source[k++]) / 255.0);
                double K = 1 - ((source[k++]) / 255.0);
                // E.g. all four bytes 128: 1 - C is about 0.502, so each color is about 64 and the
                // gray byte is 64.
                double r = Math.Max(Math.Min(255, 255 * (1 - C) * (1 - K)), 0);
                double g = Math.Max(Math.Min(255, 255 * (1 - M) * (1 - K)), 0);
                double b = Math.Max(Math.Min(255, 255 * (1 - Y) * (1 - K)), 0);

                destination[j++] = (byte)((r * 0.2126) + (g * 0.7152) + (b * 0.0722));
                destination[j++] = 255;
            }
        }
    }
}
