/*
 * Turns 4-byte YCbCr+K pixels into inverted RGB followed by the unchanged fourth byte. The
 * constants fold the 128 offsets into the usual YCbCr formulas (1.402 × 128 = 179.456, 1.772 × 128
 * = 226.816). Each channel is subtracted from 255 and clamped to 0–255; e.g. Y 255 with Cb and Cr
 * at 128 gives 0, 0, 0.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class YcbcrToRgbConverter : PixelConverterBase
{
    protected override void ConvertYcbcrToRgb(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int j;
        for (int i = 0; i < height; i++)
        {
            int x = sourceOffset + exzd * i;
            int y = i * destinationStride + destinationOffset;

            j = y;

            int k = x;

            for (int l = 0; l < width; l++)
            {
                byte Y = source[k++];
                byte Cb = source[k++];
                byte Cr = source[k++];
                byte K = source[k++];

                double r = 255d - (Y + Cr * 1.402 - 179.456);

                // Color Value G = Y - 0.34414 (Cb-128) - 0.71414 (Cr-128)
                double g = 255d - (Y - 0.34414 * Cb - 0.71414 * Cr + 135.45984);

                // Color Value B = Y + 1.772 (Cb-128)
                double b = 255d - (Y + 1.772 * Cb - 226.816);

                destination[j++] = (byte)Math.Max(0.0, Math.Min(255d, r));
                destination[j++] = (byte)Math.Max(0.0, Math.Min(255d, g));
                destination[j++] = (byte)Math.Max(0.0, Math.Min(255d, b));
                destination[j++] = K;
            }
        }
    }
}
