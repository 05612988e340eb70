/*
 * Expands one-byte gray pixels to four-byte RGBA, putting the gray value in the first three bytes
 * and an opaque 255 in the fourth. It works row by row at the given source and destination
 * strides.
 */
using System.Runtime.CompilerServices;

internal sealed class GrayToRgbaExpander : PixelConverter2
{
    protected override void akcz(byte[] source, int sourceOffset, int count, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int i = 0; i < height; i++)
        {
            int rowStart = sourceOffset + this.aylt * i;
            int targetIndex = i * destinationStride + destinationOffset;
            for (int j = 0; j < width; j++)
            {
                byte gray = source[rowStart + j];
                destination[targetIndex++] = gray;
                destination[targetIndex++] = gray;
                destination[targetIndex++] = gray;
                destination[targetIndex++] = byte.MaxValue;
            }
        }
    }
}
