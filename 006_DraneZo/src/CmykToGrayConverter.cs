/*
 * Converts rows of four-byte CMYK pixels into two-byte gray and alpha pixels, reading rows
 * SourceStride apart and writing them destinationStride apart.
 */
using System;

internal sealed class CmykToGrayConverter : PixelConverterBase
{
    protected override void ConvertToGray(byte[] source, int sourceOffset, int sourceSize, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + SourceStride * row;
            int outputIndex = row * destinationStride + destinationOffset;
            int inputIndex = rowStart;
            for (int column = 0; column < width; column++)
            {
                byte cyanByte = source[inputIndex++];
                // Each byte becomes an ink level here and is inverted back in the formulas below,
                // so red comes out as cyanByte times blackByte over 255; e.g. bytes 128 and 255
                // give 128.
                double cyan = 1.0 - unchecked(cyanByte / 255.0);
                byte magentaByte = source[inputIndex++];
                double magenta = 1.0 - unchecked(magentaByte / 255.0);
                byte yellowByte = source[inputIndex++];
                double yellow = 1.0 - unchecked(yellowByte / 255.0);
                byte blackByte = source[inputIndex++];
                double black = 1.0 - unchecked(blackByte / 255.0);

                double red = Math.Max(0, Math.Min(255, 255 * (1 - cyan) * (1 - black)));
                double green = Math.Max(0, Math.Min(255, 255 * (1 - magenta) * (1 - black)));
                double blue = Math.Max(0, Math.Min(255, 255 * (1 - yellow) * (1 - black)));

                // Rec. 709 luma weights, which sum to 1, so equal red, green and blue keep their
                // value; the cast truncates any fraction.
                destination[outputIndex++] = (byte)((0.2126 * red) + (0.7152 * green) + (0.0722 * blue));
                destination[outputIndex++] = 255;
            }
        }
    }
}
