/*
 * Converts rows of CMYK-style pixels into four-byte blue, green, red, alpha output, reading the
 * first three bytes of each pixel and skipping the rest. Pixels whose three bytes are all zero or
 * all 255 take fixed shortcuts; every other pixel has its smallest ink pulled out as a shared
 * black that also sets alpha.
 */
using System;
using System.Drawing.Imaging;

internal sealed class CmykToRgbConverter : PixelConverterBase
{
    protected override void ConvertCmykRows(byte[] source, int sourceOffset, int sourceSize, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + SourceStride * row;
            int outputIndex = row * destinationStride + destinationOffset;
            int inputIndex = rowStart;
            for (int column = 0; column < width; column++)
            {
                byte first = source[inputIndex++];
                double firstInk = 1.0 - unchecked(first / 255.0);
                byte second = source[inputIndex++];
                double secondInk = 1.0 - unchecked(second / 255.0);
                byte third = source[inputIndex++];
                double thirdInk = 1.0 - unchecked(third / 255.0);
                // Skips any bytes beyond the three read; at 32 bits per pixel this steps over one
                // byte, at 24 over none.
                inputIndex += (BitsPerPixel - 24) / 8;
                // All three bytes zero give fully transparent black; handling that case here also
                // keeps 1 - black below from reaching zero, since black is 1 only for this input.
                if (first == 0 && second == 0 && third == 0)
                {
                    destination[outputIndex++] = 0;
                    destination[outputIndex++] = 0;
                    destination[outputIndex++] = 0;
                    destination[outputIndex++] = 0;
                    continue;
                }

                if (first == 255 && second == 255 && third == 255)
                {
                    destination[outputIndex++] = 255;
                    destination[outputIndex++] = 255;
                    destination[outputIndex++] = 255;
                    destination[outputIndex++] = 255;
                }
                else
                {
                    // Black is the smallest of the three inks, so after the division each ink lies
                    // in 0..1; e.g. bytes 100, 100, 100 give inks of about 0.61, black about 0.61,
                    // normalized inks of 0, and about 100 for each color and for alpha.
                    double black = Math.Min(Math.Min(Math.Min(1, thirdInk), secondInk), firstInk);
                    thirdInk = (thirdInk - black) / (1 - black);
                    secondInk = (secondInk - black) / (1 - black);
                    firstInk = (firstInk - black) / (1 - black);
                    byte blue = (byte)Math.Max(0, Math.Min(255, 255 * (1 - thirdInk) * (1 - black)));
                    byte green = (byte)Math.Max(0, Math.Min(255, 255 * (1 - secondInk) * (1 - black)));
                    byte red = (byte)Math.Max(0, Math.Min(255, 255 * (1 - firstInk) * (1 - black)));
                    byte alpha = (byte)Math.Max(0, Math.Min(255, 255 * (1 - black)));

                    destination[outputIndex++] = blue;
                    destination[outputIndex++] = green;
                    destination[outputIndex++] = red;
                    destination[outputIndex++] = alpha;
                }
            }
        }
    }
}
