/*
 * Builds a record tagged 241 from a pivot table and its formatting. ComputeSize adds a 24-byte
 * fixed part to the encoded sizes of six formatting strings. It then allocates Data and fills it
 * with WriteData. Because each call rebuilds Data from the current formatting, the record must be
 * recomputed after the formatting changes.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotTableRecord : TaggedBlock
{
    private PivotTableFormatting formatting;

    private PivotTable pivotTable;

    internal PivotTableRecord(PivotTable table)
    {
        SetTag(241);
        pivotTable = table;
        formatting = table.cgpd;
        ComputeSize();
    }

    internal void ComputeSize()
    {
        int num = 24;
        num += StringCodec.acgy(formatting.Footer);
        num += StringCodec.acgy(formatting.Header);
        num += StringCodec.acgy(formatting.ayhy);
        num += StringCodec.acgy(formatting.ayic);
        num += StringCodec.acgy(formatting.ayid);
        num += StringCodec.acgy(formatting.ayie);
        // The total is cast to short, so it must stay below 32768.
        SetSize((short)num);
        Data = new byte[(int)GetSize()];
        WriteData();
    }

    private int GetOptionFlags(PivotTableFormatting format)
    {
        int num = 0;
        // Each of the eight formatting flags sets one of bits 0 to 7, in the order tested.
        if (format.FlagBitA29())
        {
            num |= 1;
        }

        if (format.FlagBitA30())
        {
            num |= 2;
        }

        if (format.FlagBitA31())
        {
            num |= 4;
        }

        if (format.FlagBitA32())
        {
            num |= 8;
        }

        if (format.FlagBitB11())
        {
            num |= 0x10;
        }

        if (format.FlagBitB2())
        {
            num |= 0x20;
        }

        if (format.FlagBitB3())
        {
            num |= 0x40;
        }

        if (format.FlagBitB5())
        {
            num |= 0x80;
        }

        return num;
    }

    private int GetLayoutFlags(PivotTableFormatting format)
    {
        // Bit 9 is always set, bit 0 marks over-then-down print order, and ayig is shifted into
        // bit 1 upward; for example, ayig 3 with over-then-down gives 0x200|1|6 = 0x207.
        int num = 512;
        if (format.GetPrintOrder() == PrintOrderType.OverThenDown)
        {
            num |= 1;
        }

        return (ushort)num | (ushort)(format.ayig << 1);
    }

    private void WriteData()
    {
        int num = 0;
        // The fixed part is laid out as the count at 0, three string lengths at 2, 4 and 6, ayib
        // at 8, two page values at 10 and 12, layout and option flags at 14 and 16, and three more
        // lengths at 18, 20 and 22, for 24 bytes in total.
        Array.Copy(BitConverter.GetBytes(pivotTable.cgqi.Count), 0, Data, num, 2);
        num += 2;
        // A null string has its length stored as -1 and adds no bytes to the string section below.
        Array.Copy(BitConverter.GetBytes((short)((formatting.Footer != null) ? formatting.Footer.Length : (-1))), 0, Data, num, 2);
        Array.Copy(BitConverter.GetBytes((short)((formatting.Header != null) ? formatting.Header.Length : (-1))), 0, Data, num + 2, 2);
        Array.Copy(BitConverter.GetBytes((short)((formatting.ayhy != null) ? formatting.ayhy.Length : (-1))), 0, Data, num + 4, 2);
        num += 6;
        Array.Copy(BitConverter.GetBytes(formatting.ayib), 0, Data, num, 2);
        PivotFieldCollection pageFields = pivotTable.PageFields;
        // With no page fields both values are 0, a negative first value becomes the page field
        // count, and a negative second value becomes 1.
        int num2 = ((pageFields.Count != 0) ? pivotTable.cgpv : 0);
        int num3 = ((pageFields.Count != 0) ? pivotTable.cgpw : 0);
        if (num2 < 0)
        {
            num2 = pageFields.Count;
        }

        if (num3 < 0)
        {
            num3 = 1;
        }

        Array.Copy(BitConverter.GetBytes((short)num2), 0, Data, num + 2, 2);
        Array.Copy(BitConverter.GetBytes((short)num3), 0, Data, num + 4, 2);
        num += 6;
        int num4 = GetLayoutFlags(formatting);
        if (pageFields.Count <= 1)
        {
            // With at most one page field, bits 1 to 3 are cleared, so 0x207 becomes 0x201.
            num4 = (ushort)num4 & 0xFFF1;
        }

        Array.Copy(BitConverter.GetBytes(num4), 0, Data, num, 2);
        Array.Copy(BitConverter.GetBytes(GetOptionFlags(formatting)), 0, Data, num + 2, 2);
        num += 4;
        Array.Copy(BitConverter.GetBytes((short)((formatting.ayic != null) ? formatting.ayic.Length : (-1))), 0, Data, num, 2);
        Array.Copy(BitConverter.GetBytes((short)((formatting.ayid != null) ? formatting.ayid.Length : (-1))), 0, Data, num + 2, 2);
        Array.Copy(BitConverter.GetBytes((short)((formatting.ayie != null) ? formatting.ayie.Length : (-1))), 0, Data, num + 4, 2);
        num += 6;
        // The strings follow the fixed part in the order Footer, Header, ayhy, ayic, ayid, ayie,
        // and each call returns the number of bytes it wrote, which moves the offset on.
        if (formatting.Footer != null)
        {
            num += StringCodec.acgz(Data, num, formatting.Footer);
        }

        if (formatting.Header != null)
        {
            num += StringCodec.acgz(Data, num, formatting.Header);
        }

        if (formatting.ayhy != null)
        {
            num += StringCodec.acgz(Data, num, formatting.ayhy);
        }

        if (formatting.ayic != null)
        {
            num += StringCodec.acgz(Data, num, formatting.ayic);
        }

        if (formatting.ayid != null)
        {
            num += StringCodec.acgz(Data, num, formatting.ayid);
        }

        if (formatting.ayie != null)
        {
            num += StringCodec.acgz(Data, num, formatting.ayie);
        }
    }
}
