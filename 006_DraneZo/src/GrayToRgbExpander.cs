/*
 * Expands one-byte gray pixels into three equal RGB bytes, either for whole rows or for a
 * rectangle of a component plane.
 */
using System.Runtime.CompilerServices;

internal sealed class GrayToRgbExpander : PixelConverter2
{
    protected override void akcz(byte[] source, int sourceOffset, int count, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int i = 0; i < height; i++)
        {
            // Source rows are aylt bytes apart, and each source pixel is one byte.
            int rowStart = sourceOffset + this.aylt * i;
            int targetIndex = i * destinationStride + destinationOffset;
            for (int j = 0; j < width; j++)
            {
                byte gray = source[rowStart + j];
                destination[targetIndex++] = gray;
                destination[targetIndex++] = gray;
                destination[targetIndex++] = gray;
            }
        }
    }

    protected override void akcz(Bounds2 bounds, byte[][] array, int arrayRowIndex, int srcColorSpaceArrayIndex, int srcComponentIndex, int rectangleHeight, byte[] colors, int firstPixelNumber, int numberOfColors, int colorsRowWidth)
    {
        // The start offset is arrayRowIndex plus row chyh() times colorsRowWidth. Columns run from
        // chyf() up to, but not including, chyj().
        int bitIndex = arrayRowIndex + bounds.chyh() * colorsRowWidth;
        int rowStart = firstPixelNumber;
        for (int i = 0; i < rectangleHeight; i++)
        {
            int targetIndex = rowStart;
            for (int j = bounds.chyf(); j < bounds.chyj(); j++)
            {
                int pointer = bitIndex + j;
                // Only the first plane, array[0], is read.
                byte gray = array[0][pointer];
                colors[targetIndex++] = gray;
                colors[targetIndex++] = gray;
                colors[targetIndex++] = gray;
            }
            bitIndex += colorsRowWidth;
            // Output rows start numberOfColors bytes apart. For example, 10 columns write 30
            // bytes, so a smaller numberOfColors would overlap the next row.
            rowStart += numberOfColors;
        }
    }
}
