/*
 * Fills the byte payload of a tagged record with tag 29, using BitConverter's byte order for the
 * 16-bit fields.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed class FilterValueRecord : TaggedBlock
{
    internal FilterValueRecord()
    {
        SetTag(29);
    }

    internal void WriteMergedAreas(CellRangeSelection selection)
    {
        // Layout: byte 0 holds the kind, the row is at 1, the column at 3, the area index at 5 and
        // the area count at 7, followed by 6 bytes per area. Two areas give 9 + 12 = 21 bytes.
        SetSize((short)(9 + selection.GetAreas().Count * 6));
        Data = new byte[GetSize()];
        Data[0] = selection.GetKind();
        Array.Copy(BitConverter.GetBytes((ushort)selection.GetRow()), 0, Data, 1, 2);
        Array.Copy(BitConverter.GetBytes((ushort)selection.GetColumn()), 0, Data, 3, 2);
        Array.Copy(BitConverter.GetBytes((ushort)selection.GetAreaIndex()), 0, Data, 5, 2);
        ArrayList range = selection.GetAreas();
        Array.Copy(BitConverter.GetBytes((ushort)range.Count), 0, Data, 7, 2);
        int i = 9;
        for (int j = 0; j < range.Count; j++)
        {
            CellArea cellArea = (CellArea)range[j];
            Array.Copy(BitConverter.GetBytes((ushort)cellArea.StartRow), 0, Data, i, 2);
            Array.Copy(BitConverter.GetBytes((ushort)cellArea.EndRow), 0, Data, i + 2, 2);
            // Rows are stored as 16-bit values, but each column gets a single byte, so only its
            // low 8 bits are kept.
            Data[i + 4] = (byte)cellArea.StartColumn;
            Data[i + 5] = (byte)cellArea.EndColumn;
            i += 6;
        }
    }

    internal void WriteHeaderRecord(byte kind, int row, int column)
    {
        SetSize(15);
        Data = new byte[GetSize()];
        Data[0] = kind;
        // GetBytes(row) yields four bytes, of which only the first two are copied. The record
        // follows the same layout with area index 0 and an area count of 1, and that single area
        // starts and ends at row and column.
        Array.Copy(BitConverter.GetBytes(row), 0, Data, 1, 2);
        Data[3] = (byte)column;
        Data[7] = 1;
        Array.Copy(BitConverter.GetBytes(row), 0, Data, 9, 2);
        Array.Copy(BitConverter.GetBytes(row), 0, Data, 11, 2);
        Data[13] = (byte)column;
        Data[14] = (byte)column;
    }
}
