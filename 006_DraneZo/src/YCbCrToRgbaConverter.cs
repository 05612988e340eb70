/*
 * Converts luma and two chroma channels to four-byte blue, green, red, alpha pixels with alpha
 * 255, adding per-chroma table terms to luma and passing each sum through a shared clamp table.
 * ConvertPixels reads interleaved triples, while ConvertTile reads a rectangular region from three
 * separate planes.
 */
using System.Drawing.Imaging;

internal sealed class YCbCrToRgbaConverter : ColorConverterBase2
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceSize, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        // Pixels are written contiguously from index 0, four bytes each.
        int outputIndex = 0;
        int index;
        int tableIndex;
        byte cb;
        byte cr;
        int clampOffset = LookupTables.GetClampOffset();
        // Walks the source as packed three-byte luma, cb, cr triples, width times height pixels
        // starting at sourceOffset.
        for (index = sourceOffset; index < sourceOffset + width * height * 3; index += 3)
        {
            byte luma = source[index];
            cb = source[index + 1];
            cr = source[index + 2];
            // clampOffset shifts the index so that luma plus a chroma term as low as minus
            // clampOffset still lands at a non-negative table position.
            tableIndex = clampOffset + luma;
            byte red = LookupTables.GetClampTable()[tableIndex + CrToRed[cr]];
            // Only the green sum is shifted right by 16, so the two green tables hold values
            // scaled by 65536 while the red and blue terms are used as they are.
            byte green = LookupTables.GetClampTable()[tableIndex + ((CbToGreen[cb] + CrToGreen[cr]) >> 16)];
            byte blue = LookupTables.GetClampTable()[tableIndex + CbToBlue[cb]];
            destination[outputIndex++] = blue;
            destination[outputIndex++] = green;
            destination[outputIndex++] = red;
            destination[outputIndex++] = unchecked((byte)255);
        }
    }

    protected override void ConvertTile(PlaneSource source, byte[][] planes, int planeOffset, int originX, int originY, int rows, byte[] destination, int destinationOffset, int destinationStride, int planeStride)
    {
        int outputIndex = 0;
        int position;
        byte[] clampTable;
        int row;
        int column;
        int tableIndex;
        byte cb;
        byte cr;
        // Gap from the end of one region row to the start of the next; e.g. planeStride 640 and
        // width 100 give 540.
        int rowSkip = planeStride - source.GetWidth();
        // All three planes are read at the same position, so they must share layout and
        // planeStride.
        position = planeOffset + source.GetLeft() + (source.GetTop() * planeStride);
        int clampOffset = LookupTables.GetClampOffset();
        clampTable = LookupTables.GetClampTable();
        byte[] lumaPlane = planes[0];
        byte[] cbPlane = planes[1];
        byte[] crPlane = planes[2];
        for (row = 0; row < rows; row++)
        {
            for (column = source.GetLeft(); column < source.GetRight(); column++)
            {
                byte luma = lumaPlane[position];
                cb = cbPlane[position];
                cr = crPlane[position];
                tableIndex = clampOffset + luma;
                byte red = clampTable[tableIndex + CrToRed[cr]];
                byte green = clampTable[tableIndex + ((CbToGreen[cb] + CrToGreen[cr]) >> 16)];
                byte blue = clampTable[tableIndex + CbToBlue[cb]];
                destination[outputIndex++] = blue;
                destination[outputIndex++] = green;
                destination[outputIndex++] = red;
                destination[outputIndex++] = byte.MaxValue;
                position++;
            }

            position += rowSkip;
        }
    }
}
