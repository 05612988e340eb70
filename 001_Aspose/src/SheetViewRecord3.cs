/*
 * Builds a type-141 record with a 10-byte body. Bit 0 of byte 0 holds the selected flag, and bytes
 * 2 to 5 hold the first four bytes of BitConverter output for Zoom; all other bytes stay zero.
 */
using System;

internal sealed class SheetViewRecord3 : RecordBase
{
    internal SheetViewRecord3()
    {
        syh = 141;
    }

    internal void SetSheet(Aspose.Cells.Worksheet sheet)
    {
        syg = new byte[10];
        byte options = 0;
        if (sheet.IsSelected)
        {
            options |= 1;
        }
        syg[0] = options;
        Array.Copy(BitConverter.GetBytes(sheet.Zoom), 0, syg, 2, 4);
    }
}
