/// <summary>
/// Lays out a run of BorderStyles entries as variable-length encoded byte rows inside BitWriter
/// blocks. The entries must be sorted by RowIndex, because the search and split logic assume it.
/// The five-argument Transform splits a range into groups whose RowIndex values stay below a
/// 32-step limit. For each group, it encodes the entries with the three-argument Transform (which
/// fills encodedRows, aoll, Limit and the bounds) and then calls the four-argument Transform. That
/// method copies the rows into the writer's block and spreads the extra bytes (aolo − Limit) as
/// gaps between rows.
/// </summary>
internal sealed class ByteRunTable : StreamCodecBase
{
    private BorderStyles[] entries;
    private byte[][] encodedRows;
    public ByteRunTable()
    {
    }
    public void SetEntries(BorderStyles[] values)
    {
        entries = values;
    }
    /// <summary>
    /// Returns the row count from the most recent encoding, so SetEntries and an encoding call must
    /// come first.
    /// </summary>
    public override int Checksum()
    {
        return encodedRows.Length;
    }
    public override int Skip(int index)
    {
        return entries[index].RowIndex;
    }
    /// <summary>
    /// Starting from the start index, walks backward or forward to the position where row belongs.
    /// It returns an index holding that row, or the first index with a larger row. For example,
    /// with rows [2,5,5,9], start 3 and row 5, it walks back and returns 2. With start 0 and row 6,
    /// it walks forward and returns 3. If no entry is large enough, it returns entries.Length.
    /// </summary>
    public override int Transform(int start, int row)
    {
        if (entries[start].RowIndex == row)
        {
            return start;
        }
        if (entries[start].RowIndex >= row)
        {
            for (; start > -1; start--)
            {
                if (entries[start].RowIndex < row)
                {
                    return start + 1;
                }
                if (entries[start].RowIndex == row)
                {
                    return start;
                }
            }
            return 0;
        }
        for (; start < entries.Length; start++)
        {
            if (entries[start].RowIndex >= row)
            {
                return start;
            }
        }
        return entries.Length;
    }
    public override void Transform(int start, int count, int padding)
    {
        aoll = start;
        byte[][] rows = new byte[count][];
        encodedRows = rows;
        int total, k;
        byte[] buffer;
        total = 0;
        BorderStyles[] source = entries;
        for (k = 0; k < count; k++)
        {
            // asua encodes each entry into the shared aoli scratch buffer and returns the encoded
            // length, and only that many bytes are copied out.
            buffer = new byte[BlockMath.asua(aoli, 0, aoli.Length, source[start + k])];
            System.Array.Copy(aoli, 0, buffer, 0, buffer.Length);
            rows[k] = buffer;
            total += buffer.Length;
        }
        Limit = total;
        // A negative padding means Mark per row, otherwise padding per row. For example, count 3
        // and padding 2 give 6 before asuk and asuj turn that into the upper and lower bounds.
        padding = padding < 0 ? Mark * count : padding * count;
        UpperBound = total + BlockMath.asuk(padding);
        LowerBound = total + BlockMath.asuj(padding);
    }
    public override void Transform(BitWriter writer, int block, int start, int end, int padding)
    {
        int k, count, j;
        BorderStyles[] source = entries;
        int[] splits;
        // A new group starts at the first entry whose RowIndex reaches AlignDown of the current
        // group's first row plus 32. The splits array is sized for at most one group per 32 rows
        // plus one, capped at the entry count.
        int limit = BitWriter.AlignDown(source[start].RowIndex) + 32;
        splits = new int[System.Math.Min(end - start, (source[end - 1].RowIndex - source[start].RowIndex >> 5) + 2)];
        count = 0;
        for (j = start + 1; j < end; j++)
        {
            if (source[j].RowIndex >= limit)
            {
                splits[count++] = j;
                limit = 32 + BitWriter.AlignDown(source[j].RowIndex);
            }
        }
        // end is always added as the last split, so the final group is written.
        splits[count++] = end;
        writer.SetNextBlockCount(block, count);
        for (k = 0; k < count; k++)
        {
            int length = splits[k] - start;
            Transform(start, length, padding);
            // Each group is laid out with its upper bound as the available size (aolo).
            aolo = UpperBound;
            writer.SetSlotCapacity(block + k, this, true);
            writer.SetSlotValue(block + k, length, Transform(writer, block + k, 0, 0));
            start = splits[k];
        }
    }
    public override int Transform(BitWriter writer, int block, int slot, int offset)
    {
        int position, k, gap;
        int rowCount = encodedRows.Length;
        byte[] target, row;
        int remainder;
        int first = aoll;
        // The extra bytes are spread evenly, and the first rows take one more byte each. For
        // example, 10 extra bytes over 3 rows gives gap 3 and remainder 1, so the rows are
        // followed by 4, 3 and 3 bytes.
        gap = (aolo - Limit) / rowCount;
        remainder = aolo - Limit - gap * rowCount;
        target = writer.GetBlock(block);
        position = offset;
        BorderStyles[] source = entries;
        for (k = 0; k < rowCount; k++)
        {
            row = encodedRows[k];
            System.Array.Copy(row, 0, target, position, row.Length);
            position += row.Length;
            if (gap > 0)
            {
                // Only the first byte of each gap is zeroed, and the rest of the gap keeps
                // whatever the block already held.
                target[position] = 0;
                position += gap;
            }
            if (remainder > 0)
            {
                if (gap == 0)
                {
                    target[position] = 0;
                }
                position++;
                remainder--;
            }
            // Every row except the last records its following position in the slot, while the last
            // row is recorded from its entry alone.
            if (k < rowCount - 1)
            {
                writer.SetSlotFromEntryAt(block, slot + k, source[first + k], position);
            }
            else
            {
                writer.SetSlotFromEntry(block, slot + k, source[first + k]);
            }
            writer.SetSlotValue(block, slot + k, BlockMath.asul(row.Length));
        }
        if (writer.IsOpen())
        {
            // The span passed to adzs runs from offset to the end of the last row, leaving out the
            // final gap. The returned position includes that gap.
            writer.adzs(block, target, offset, position - gap - offset);
        }
        return position;
    }
}
