using System;

/// <summary>
/// Reads four inverted CMYK bytes per pixel and writes two output bytes: luma, then opaque 0xFF.
/// </summary>
internal sealed class CmykToRgbConverter4 : PixelConverter
{
    protected override void ConvertCmykToRgb(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; ++row)
        {
            int rowStart = sourceOffset + cqqa * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            int sourceIndex = rowStart;
            for (int column = 0; column < width; ++column)
            {
                // Each channel is stored inverted, so byte 255 means zero ink.
                double cyan = 1.0 - (double)source[sourceIndex++] / 255.0;
                double magenta = 1.0 - (double)source[sourceIndex++] / 255.0;
                double yellow = 1.0 - (double)source[sourceIndex++] / 255.0;
                double black = 1.0 - (double)source[sourceIndex++] / 255.0;
                // The clamp keeps each component in 0–255. Inputs 255,255,255,255 give white, 255.
                double red = Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - cyan) * (1.0 - black)));
                double green = Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - magenta) * (1.0 - black)));
                double blue = Math.Max(0.0, Math.Min(255.0, 255.0 * (1.0 - yellow) * (1.0 - black)));
                destination[destinationIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
                // The second output byte is always fully opaque, so the destination needs two
                // bytes per pixel.
                destination[destinationIndex++] = 0xFF;
            }
        }
    }
}
