/*
 * Reads a fixed-size table of 16-bit values from a BinaryStreamReader and wraps each row in an
 * ItemCollection19. The constructor fixes the expected row and column counts. Read seeks to
 * dataLength and checks the stored count against the expected rows. It then reads every row in
 * full, and only after that builds the collections that GetEntry returns by index.
 */
using System.Collections.Generic;
using System.Runtime;

internal sealed class EntryTable13 : RecordBase
{
    private readonly int columnCount;

    private int rowCount;

    private readonly List<ItemCollection19> entries = new List<ItemCollection19>();

    internal
    EntryTable13 (long offset, int rowCount, int columnCount) : base(offset)
    {
        SetRowCount (rowCount);
        this.columnCount = columnCount;
    }

    internal int
    GetRowCount()
    {
        return rowCount;
    }

    private void
    SetRowCount (int value)
    {
        rowCount = value;
    }

    public ItemCollection19
    GetEntry (int index)
    {
        return entries[index];
    }

    public override void
    Read (BinaryStreamReader reader)
    {
        reader.SeekTo (dataLength);
        int count = reader.ReadUInt16();
        if (count != GetRowCount())
        {
            throw new System.InvalidOperationException (string.Format (
                StringDecoder2.GetString (1580364911), count, GetRowCount()));
        }

        int c;
        int d;
        int e;
        List<List<ushort>> rows = new List<List<ushort>>();
        // Reads count × columnCount values before any ItemCollection19 is built. With 2 rows and 3
        // columns that is six values, or 12 bytes after the 2-byte count, and any zero value stops
        // the read with an exception.
        for (d = 0; d < count; d++)
        {
            List<ushort> row = new List<ushort>();
            for (e = 0; e < columnCount; e++)
            {
                ushort item = reader.ReadUInt16();
                row.Add (item);
                if (item == 0)
                {
                    throw new System.InvalidOperationException (
                        string.Format (StringDecoder2.GetString (1580365018), dataLength));
                }
            }

            rows.Add (row);
        }

        for (c = 0; c < count; c++)
        {
            entries.Add (new ItemCollection19 (dataLength, columnCount, rows[c], reader));
        }
    }
}
