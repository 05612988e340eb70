/*
 * Walks a byte block as a run of records. Each record is a 16-bit count followed by that many
 * bytes. Each record goes to the drawing context, and the row counts the context reports are added
 * up.
 */
using System.IO;

internal sealed class RowDecoder : RowDecoderBase
{
    /// <summary>
    /// Returns the summed rows. A block under two bytes gives 0, and a length larger than the block
    /// is clamped to the block size.
    /// </summary>
    public static int DecodeRows(IDrawingContext2 content, byte[] block, int length, xll state, bool downblock)
    {
        int res = 0;
        if (block.Length < 2)
            return 0;

        if (length > block.Length)
            length = block.Length;

        BinaryReader reader = new BinaryReader(new MemoryStream(block));
        // The loop needs two bytes left for a count. For example, with length 5 and a count of 2,
        // bytes 2 and 3 are read, i becomes 4, and the loop stops because 5 is not greater than 5.
        for (int i = 0; i < length && i + 1 < length;)
        {
            //read the number of unchanged rows
            int unchanged = (short)reader.ReadInt16();
            i += 2;

            ImageEncoding operation = ImageEncoding.DELTA_ROW;
            byte[] opcode = null;

            //if operation is duplicate no need to read rest of the data
            if (unchanged == 0)
                operation = ImageEncoding.DUPLICATE_ROW;
            else
            {
                // Truncates a count that runs past the end. For example, length 10, i 4 and count
                // 8 become count 6.
                if (i + unchanged > length)
                    unchanged = length - i;

                opcode = reader.ReadBytes(unchanged);
            }

            int rows = content.__nad1c57de82cc2e142327e0bd(opcode, 0, unchanged, operation, downblock);
            // A result of -1 stops decoding and keeps the rows counted so far.
            if (rows == -1)
                break;
            res += rows;
            i += unchanged;
        }
        return res;
    }
}
