/*
 * Builds one cell from a variable-length record: a value type byte at offset+2, a flags word at
 * offset+4, then optional sections, each read only when its flag bits are set and each returning
 * the next read position.
 */
using System;

internal sealed class CellRecordReader : CellRecordReader4
{
    internal CellRecordReader(SheetTableBuilder builder)
        : base(builder)
    {
    }

    internal override Aspose.Cells.Cell CreateRunCell(byte[] data, int offset, int end, Aspose.Cells.Row row, int column)
    {
        LastXfIndex = -1;
        int position = offset;
        Aspose.Cells.Cell cell = row.chnx(column);
        byte valueType = data[position + 2];
        position += 4;
        int flags = BitConverter.ToInt32(data, position);
        position += 4;
        // Each set flag bit accounts for one 4-byte slot, so valueOffset points past them; for
        // example flags 0x6 has two bits and gives valueOffset = offset+16.
        int fieldCount = SheetHelpers.CountSetBits(flags);
        int valueOffset = position + 4 * fieldCount;
        bool hasInlineValue = (flags & 0x200) != 0;
        position += 4;
        if ((flags & 2) != 0)
        {
            position = ApplyStyleIndex(data, position, cell, 0);
        }

        if ((flags & 0x80) != 0)
        {
            position = ApplyStyleIndex(data, position, cell, 1);
        }

        // A section under either bit 0x400 or 0x800 takes 8 bytes and is skipped.
        if ((flags & 0xC00) != 0)
        {
            position += 8;
        }

        if ((flags & 0x270) != 0)
        {
            position = ReadCustomFormat(data, position, cell);
        }

        if ((flags & 0x108) != 0)
        {
            position = ReadSharedFormula(data, position, cell);
        }

        if (hasInlineValue)
        {
            valueOffset -= 4;
            position = ReadCellValue(data, position, cell, valueType, false);
        }

        if ((flags & 0x1000) != 0)
        {
            position = ReadCellRangeLink(data, position, cell);
        }

        if ((flags & 0x2000) != 0)
        {
            position = ReadFormulaText(data, position, cell);
        }

        // Without an inline value, the value is read from valueOffset instead of the running
        // position.
        if ((flags & 4) != 0 && !hasInlineValue)
        {
            position = valueOffset;
            position = ReadCellValue(data, position, cell, valueType, false);
        }

        // A trailing custom format is read only when one of the reads left LastXfIndex other than
        // -1 and exactly 3 bytes remain before end.
        if (LastXfIndex != -1 && position + 3 == end)
        {
            position = ReadCustomFormat(data, position, cell);
        }

        return cell;
    }
}
