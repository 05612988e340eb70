/*
 * Converts rows of four-byte CMYK-style pixels to four-byte output pixels, with source rows aylt
 * bytes apart and destination rows destinationStride apart. Each channel byte becomes a fraction,
 * is combined with black, then clamped to 0..255 and truncated.
 */
using System;

/// <exclude/>
internal sealed class CmykToRgbDecoder : PixelConverter2
{
    /// <exclude/>
    protected override void ConvertCmykToRgb(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int column = 0;
        double black;
        bool hasAlpha = ColorProfileState.ecmt() == 5;
        for (int row = 0; row < height; row++)
        {
            int position = sourceOffset + aylt * row;
            int rowStart = (row * destinationStride) + destinationOffset;

            int target = rowStart;
            int current = position;
            for (column = 0; column < width; column++)
            {
                double cyan = 1.0 - (((double)source[current++]) / 255.0);
                double magenta = 1.0 - (((double)source[current++]) / 255.0);
                double yellow = 1.0 - (((double)source[current++]) / 255.0);
                black = 1.0 - (((double)source[current++]) / 255.0);
                // Output order reverses the source order: the first byte comes from the third
                // source byte and the third from the first. Source 255,0,0,255 gives cyan 0,
                // magenta 1, yellow 1 and black 0, so the output is 0, 0, 255.
                destination[target++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - yellow) * (1.0 - black)));
                destination[target++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - magenta) * (1.0 - black)));
                destination[target++] = (byte)Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - cyan) * (1.0 - black)));
                // When alpha is present this byte is read and current advances past it, so the next
                // pixel starts five bytes on.
                destination[target++] = hasAlpha ? source[current++] : (byte)255;
            }
        }
    }
}
