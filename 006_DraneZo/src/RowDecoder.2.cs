/*
 * Walks a buffer of length-prefixed rows, hands each row to image.EncodeRows and sums the counts
 * returned. Each row begins with a 16-bit length read by BinaryReader in little-endian order. Zero
 * selects DUPLICATE_ROW with no data; any other value reads that many delta-row bytes, cut short
 * at the end of the usable length. Decoding stops at the end of the buffer or when EncodeRows
 * returns -1.
 */
using System.IO;

internal sealed class RowDecoder : SettingsStore2
{
    public static int DecodeRows(IImageData image, byte[] data, int length, DecodeContext context, bool flag)
    {
        int total = 0;
        if (data.Length < 2)
        {
            return 0;
        }
        // A length past the array is clamped so reads never run beyond data.
        if (length > data.Length)
        {
            length = data.Length;
        }
        BinaryReader binaryReader = new BinaryReader(new MemoryStream(data));
        int i = 0;
        // Two bytes must remain for a prefix. With length 7 and prefix 3 at offset 0, the row
        // covers bytes 2–4, and the next prefix is read at offset 5.
        while (i < length && i + 1 < length)
        {
            int rowLength = binaryReader.ReadInt16();
            i += 2;
            RasterEncoding encoding = RasterEncoding.DELTA_ROW;
            byte[] rowData = null;
            if (rowLength == 0)
            {
                encoding = RasterEncoding.DUPLICATE_ROW;
            }
            else
            {
                if (i + rowLength > length)
                {
                    rowLength = length - i;
                }
                rowData = binaryReader.ReadBytes(rowLength);
            }
            int encoded = image.EncodeRows(rowData, 0, rowLength, encoding, flag);
            if (encoded == -1)
            {
                break;
            }
            total += encoded;
            i += rowLength;
        }
        return total;
    }
}
