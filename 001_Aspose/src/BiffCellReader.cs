/*
 * Reads one cell record from a byte buffer into the cell already at row[column]. A 32-bit flags
 * word decides which optional blocks follow and in what order. Each block reader takes the current
 * offset and returns the offset just past its block, so the calls must stay in this order to keep
 * the buffer in step.
 */
using System;
using Aspose.Cells;

internal sealed class BiffCellReader : CellRecordReader4
{
    internal BiffCellReader(SheetTableBuilder builder) : base(builder)
    {
    }

    internal override Cell CreateRunCell(byte[] data, int start, int end, Row row, int column)
    {
        // Reset so that the tail check at the end only sees an index recorded during this call,
        // not one left from the previous record.
        this.LastXfIndex = -1;
        int offset = start;
        Cell cell = row[column];
        // The byte after start selects the value type, and the flags word starts at start+4, so
        // after these steps offset is start+8.
        byte valueType = data[offset + 1];
        offset += 4;
        int flags = BitConverter.ToInt32(data, offset);
        offset += 4;

        int valueOffset;
        int fieldCount = SheetHelpers.CountSetBits(flags & 65535);
        // The value block lies 4 bytes per counted low-half flag bit past the flags word; with a
        // count of 3 it starts at start+20.
        valueOffset = offset + 4 * fieldCount;
        bool hasEqFormula = (flags & 512) != 0;
        offset += 4;
        if ((flags & 2) != 0)
        {
            offset = ApplyStyleIndex(data, offset, cell, 0);
        }
        if ((flags & 128) != 0)
        {
            offset = ApplyStyleIndex(data, offset, cell, 1);
        }
        if ((flags & 3072) != 0)
        {
            offset += 8;
        }
        // Mask 624 includes the 512 bit, so this block is read whenever hasEqFormula is set.
        if ((flags & 624) != 0)
        {
            offset = ReadCustomFormat(data, offset, cell);
        }
        if ((flags & 264) != 0)
        {
            offset = ReadSharedFormula(data, offset, cell);
        }
        if (hasEqFormula)
        {
            valueOffset -= 4;
            offset = ReadCellValue(data, offset, cell, valueType, false);
        }
        if ((flags & 4096) != 0)
        {
            offset = ReadCellRangeLink(data, offset, cell);
        }
        if ((flags & 8192) != 0)
        {
            offset = ReadFormulaText(data, offset, cell);
        }
        if ((flags & 4) != 0 && !hasEqFormula)
        {
            // The value is read at the precomputed valueOffset, jumping over any blocks not parsed
            // above.
            offset = valueOffset;
            offset = ReadCellValue(data, offset, cell, valueType, false);
            // For type 7 with DurationValue not -1.0, text formatted from the column info for
            // LastXfIndex replaces the value as a string, and DurationValue drops to 0.0.
            if (valueType == 7 && DurationValue != -1.0)
            {
                FormatRecord3 format = this.Context.GetColumnInfo(LastXfIndex);
                string text = FormatDuration(format);
                if (text != null)
                {
                    cell.SetTypedValue(ValueKind5.String, text);
                    DurationValue = 0.0;
                }
                if (!string.IsNullOrEmpty(text) && CurrentStyle == null)
                {
                    CurrentStyle = cell.GetStyle(false);
                }
            }
        }
        if (LastXfIndex == -1)
        {
            return cell;
        }
        // The trailing format is read only when an index was recorded and exactly 3 bytes remain
        // before end.
        if (offset + 3 != end)
        {
            return cell;
        }
        offset = ReadCustomFormat(data, offset, cell);
        return cell;
    }
}
