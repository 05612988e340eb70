/*
 * Fills a fixed 0x26-byte (38) sort record for a cell area with tag 0x895. The first two bytes
 * repeat the tag low byte first, byte 12 holds the option flags, and offsets 14, 18, 22, 26 and 30
 * hold the start row, end row, start column, end column and key count as 4-byte integers.
 */
using Aspose.Cells;
using System;

internal sealed class SortRecordWriter : TaggedBlock
{
    internal SortRecordWriter()
    {
        base.SetTag(0x895);
    }

    internal void WriteSortRecord(DataSorter sorter, CellArea area)
    {
        base.SetSize(0x26);
        base.Data = new byte[base.GetSize()];
        base.Data[0] = 0x95;
        base.Data[1] = 8;
        if (sorter.SortLeftToRight)
        {
            base.Data[12] = (byte) (base.Data[12] | 1);
        }
        if (sorter.CaseSensitive)
        {
            base.Data[12] = (byte) (base.Data[12] | 2);
        }
        if (sorter.cdcw != 0)
        {
            base.Data[12] = (byte) (base.Data[12] | 4);
        }
        byte num = 0;
        if (sorter.cdde() is AutoFilter)
        {
            num = 2;
        }
        // The value at bit 3 is 2 for an AutoFilter and 0 otherwise. With every flag set, byte 12
        // is 1|2|4|0x10 = 0x17.
        base.Data[12] = (byte) (base.Data[12] | ((byte) (num << 3)));
        // BitConverter writes in the machine's byte order.
        Array.Copy(BitConverter.GetBytes(area.StartRow), 0, base.Data, 14, 4);
        Array.Copy(BitConverter.GetBytes(area.EndRow), 0, base.Data, 18, 4);
        Array.Copy(BitConverter.GetBytes(area.StartColumn), 0, base.Data, 0x16, 4);
        Array.Copy(BitConverter.GetBytes(area.EndColumn), 0, base.Data, 0x1a, 4);
        Array.Copy(BitConverter.GetBytes(sorter.Keys.Count), 0, base.Data, 30, 4);
    }
}
