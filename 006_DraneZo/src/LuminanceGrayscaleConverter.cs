/*
 * Reduces four-byte pixels to one-byte gray using the Rec. 709 luma weights, skipping each pixel's
 * fourth byte.
 */
using System.Runtime.CompilerServices;

internal sealed class LuminanceGrayscaleConverter : PixelConverter2
{
    protected override void akcz(byte[] source, int sourceOffset, int count, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int i = 0; i < height; i++)
        {
            int sourceIndex = sourceOffset + this.aylt * i;
            int targetIndex = i * destinationStride + destinationOffset;
            for (int j = 0; j < width; j++)
            {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                sourceIndex++;
                // The third byte takes the 0.2126 weight and the first byte takes 0.0722. For
                // example, bytes (0, 255, 0) give 182.376, which the cast truncates to 182.
                destination[targetIndex++] = (byte)(0.2126 * (double)third + 0.7152 * (double)second + 0.0722 * (double)first);
            }
        }
    }
}
