/*
 * Splits a buffer into length-prefixed rows and passes each to the graphics state, summing the
 * counts it returns until it signals -1.
 */
using System.IO;

internal sealed class RowDecoder : ImageFilter
{
    public static int DecodeRows(IGraphicsState4 a, byte[] b, int c, DecodeOptions d, bool e)
    {
        int bytesEncoded = 0;
        if (b.Length < 2) return 0;
        // Clamping keeps every read within the buffer.
        if (c > b.Length) c = b.Length;
        System.IO.BinaryReader reader = new System.IO.BinaryReader(new System.IO.MemoryStream(b));
        int currentByte = 0;
        while (currentByte < c && currentByte + 1 < c)
        {
            // BinaryReader reads the 16-bit prefix little-endian, so bytes {3,0} give a 3-byte
            // row.
            int line = reader.ReadInt16();
            currentByte += 2;
            ImageEncoding currentTag = ImageEncoding.DELTA_ROW;
            byte[] lineData = null;
            // A zero length marks a duplicate row with null data.
            if (line == 0)
                currentTag = ImageEncoding.DUPLICATE_ROW;
            else
            {
                // A row longer than the remaining input is truncated to what is left.
                if (currentByte + line > c) line = c - currentByte;
                lineData = reader.ReadBytes(line);
            }
            int lineEncoded = a.__ne1511c6603fee8680bde3be1(lineData, 0, line, currentTag, e);
            if (lineEncoded == -1) break;
            bytesEncoded += lineEncoded;
            currentByte += line;
        }
        return bytesEncoded;
    }
}
