/*
 * Builds a binary record from a pivot table's formatting. The record has a fixed 16-byte part
 * holding the tag, a flag word and a format code, followed by the caption, or by a single byte
 * when there is no caption. The constructor works out the size first, allocates the buffer and
 * then fills it, using the two helpers below for the flag and code values.
 */
using System;
using System.Text;

using Aspose.Cells.Pivot;

internal sealed class PivotAutoFormatRecord : TaggedBlock
{
    internal PivotAutoFormatRecord(PivotTableFormatting pivot)
    {

        //set the record's type and length
        this.SetTag((short)0x0810);
        // The size starts at 16 bytes for the fixed part; for example, a null caption gives 16 + 1
        // = 17 bytes.
        this.SetSize((short)0x10);

        string fmtName = pivot.Caption;

        if (fmtName != null)
        {
            this.SetSize((short)(this.GetSize() + (short)StringCodec.GetByteLength(fmtName)));
        }
        else
        {
            this.SetSize((short)(this.GetSize() + 1));
        }

        //set the bytes of record
        this.Data = new byte[this.GetSize()];

        //writing header: [short] RecordType
        this.Data[0] = 0x10;
        // Bytes 0 and 1 hold the tag 0x0810, low byte first.
        this.Data[1] = 0x08;

        //write into buffer
        Array.Copy(BitConverter.GetBytes(GetPivotTableAutoFormatFVal(pivot)), 0, this.Data, 8, 4);
        // The flag word fills bytes 8 to 11 and the format code takes the two bytes at 12 and 13.
        // BitConverter uses the machine's byte order, so on a little-endian machine these are the
        // code's low two bytes.
        Array.Copy(BitConverter.GetBytes(FromPivotTableAutoFormatType(pivot.GetAutoFormatType())), 0, this.Data, 12, 2);

        if (fmtName != null)
        {
            // The caption's character count goes at byte 14 as two bytes and the text starts at
            // byte 16; with no caption these bytes stay zero.
            Array.Copy(BitConverter.GetBytes(fmtName.Length), 0, this.Data, 14, 2);
            StringCodec.WriteString(this.Data, 16, fmtName);
        }
    }

    /// <summary>
    /// Collects the flags into one word: auto format sets 0x2, gridlines 0x4 and the B10 flag 0x20,
    /// so auto format with gridlines gives 0x6.
    /// </summary>
    private int GetPivotTableAutoFormatFVal(PivotTableFormatting pivot)
    {
        int val = 0;

        if (pivot.UseAutoFormat())
        {
            val |= 0x2;
        }

        if (pivot.ShowGridlines())
        {
            val |= 0x4;
        }

        if (pivot.FlagBitB10())
        {
            val |= 0x20;
        }

        return val;
    }

    /// <summary>
    /// Maps Report1 to Report10 onto 0x1000 to 0x1009 and Table1 to Table10 onto 0x100A to 0x1013.
    /// None gives 0x1015, and Classic or any other value gives 0x1.
    /// </summary>
    private static int FromPivotTableAutoFormatType(Aspose.Cells.Pivot.PivotTableAutoFormatType type)
    {
        switch (type)
        {
            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Report1:
                return 0x1000;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Report2:
                return 0x1001;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Report3:
                return 0x1002;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Report4:
                return 0x1003;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Report5:
                return 0x1004;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Report6:
                return 0x1005;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Report7:
                return 0x1006;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Report8:
                return 0x1007;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Report9:
                return 0x1008;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Report10:
                return 0x1009;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Table1:
                return 0x100a;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Table2:
                return 0x100b;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Table3:
                return 0x100c;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Table4:
                return 0x100d;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Table5:
                return 0x100e;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Table6:
                return 0x100f;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Table7:
                return 0x1010;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Table8:
                return 0x1011;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Table9:
                return 0x1012;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Table10:
                return 0x1013;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.None:
                return 0x1015;

            case Aspose.Cells.Pivot.PivotTableAutoFormatType.Classic:
                return 0x1;
        }

        return 0x1;
    }
}
