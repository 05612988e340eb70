/*
 * Builds the binary payload of a record with type 0x13 describing a named cell. The first byte
 * holds flags, followed by the name, then an optional reference block and an optional text-run
 * block. WriteRecord first computes the full size, then allocates once and writes the blocks in
 * the same order as the flag bits. Font identifiers are stored as positions in the workbook's font
 * list.
 */
using Aspose.Cells;
using System;

internal sealed class DefinedNameRecord2 : RecordBase
{
    internal DefinedNameRecord2()
    {
        this.recordType = 0x13;
    }

    internal void SetName(string name)
    {
        // The size implies a flag byte plus a string of four bytes and two per character, written
        // from offset 1.
        this.data = new byte[(0x5 + (name.Length * 2))];
        int offset = 1;
        offset = BinaryRecordCodec.WriteEmptyableString(this.data, offset, name);
    }

    internal void WriteRecord(CellData2 cell, Aspose.Cells.Workbook workbook)
    {
        int index;
        byte[] bytes = null;
        int referenceLength = 0;
        // Running buffer size: flag byte plus name, then 4 bytes plus the reference data, then for
        // a RowData the text, a 4-byte run count, 6 bytes per run and a 4-byte trailer.
        int sourceIndex = 5 + (cell.Name.Length * 2);
        if (cell.HasReferences())
        {
            bytes = cell.GetReferenceData();
            // Reference data missing from the cell is rebuilt from the workbook's worksheets.
            if (bytes == null)
            {
                bytes = cell.BuildReferenceData(workbook.Worksheets);
            }
            referenceLength = bytes.Length;
            sourceIndex += 4 + referenceLength;
        }
        RowData row = cell as RowData;
        EntryCollection7 runs = null;
        string s = null;
        if (row != null)
        {
            runs = row.Runs;
            s = row.GetText();
            sourceIndex += 4 + (s.Length * 2);
            sourceIndex += (4 + (row.Runs.Count * 6)) + 4;
        }
        this.data = new byte[sourceIndex];
        if (referenceLength != 0)
        {
            // Bit 1 marks a reference block and bit 2 a text-run block.
            this.data[0] = (byte) (this.data[0] | 1);
        }
        if (row != null)
        {
            this.data[0] = (byte) (this.data[0] | 2);
        }
        int dstOffset = 1;
        dstOffset = BinaryRecordCodec.WriteEmptyableString(this.data, dstOffset, cell.Name);
        if (referenceLength != 0)
        {
            // The count is of 4-byte entries, so 8 bytes of reference data write a count of 2.
            Array.Copy(BitConverter.GetBytes((int) (bytes.Length / 4)), 0, this.data, dstOffset, 4);
            dstOffset += 4;
            for (index = 0; index < referenceLength; index += 4)
            {
                int reference = BitConverter.ToUInt16(bytes, index);
                int fontId = BitConverter.ToUInt16(bytes, index + 2);
                // Each entry keeps its first 2-byte field and replaces the font id with its
                // position in the font list. An id that is not found becomes -1, which is written
                // as two 0xFF bytes.
                int value = this.FindFontIndex(fontId, workbook.Worksheets);
                Array.Copy(BitConverter.GetBytes(reference), 0, this.data, dstOffset, 2);
                dstOffset += 2;
                Array.Copy(BitConverter.GetBytes(value), 0, this.data, dstOffset, 2);
                dstOffset += 2;
            }
        }
        if (row != null)
        {
            dstOffset = BinaryRecordCodec.WriteEmptyableString(this.data, dstOffset, s);
            Array.Copy(BitConverter.GetBytes(runs.Count), 0, this.data, dstOffset, 4);
            dstOffset += 4;
            int runOffset = 0;
            for (int i = 0; i < runs.Count; i++)
            {
                CellRun record = runs[i];
                // Each run's offset is the total length of the earlier runs' text. For runs "ab"
                // and "cde" the offsets written are 0 and 2.
                Array.Copy(BitConverter.GetBytes(runOffset), 0, this.data, dstOffset, 2);
                Array.Copy(BitConverter.GetBytes(record.FontIndex), 0, this.data, dstOffset + 2, 2);
                Array.Copy(BitConverter.GetBytes(record.Options), 0, this.data, dstOffset + 4, 2);
                runOffset += record.Text.Length;
                dstOffset += 6;
            }
            Array.Copy(BitConverter.GetBytes(this.FindFontIndex(row.FontId, workbook.Worksheets)), 0, this.data, dstOffset, 2);
            // The row's font position takes two bytes and the flags one byte; the fourth byte of
            // the trailer stays zero.
            this.data[dstOffset + 2] = row.Flags;
            dstOffset += 4;
        }
    }

    /// <summary>
    /// Linear search by font index over the workbook's font list; returns -1 when nothing matches.
    /// </summary>
    private int FindFontIndex(int fontId, WorksheetCollection worksheets)
    {
        for (int i = 0; i < worksheets.GetFonts().Count; i++)
        {
            Aspose.Cells.Font font = worksheets.GetFonts()[i];
            if (fontId == font.GetFontIndex())
            {
                return i;
            }
        }
        return -1;
    }
}
