/*
 * Builds record 1161 for a pivot area. The record is 12 bytes, or 28 when cggz() is true, in which
 * case single bytes are also stored at offsets 12, 16, 20 and 24. Bytes 0 to 3 stay zero.
 */
using System;
using Aspose.Cells.Pivot;

internal class PivotAreaRecord2 : RecordBase
{
    internal PivotAreaRecord2(PivotArea area)
    {
        syh = 1161;

        int length = 12;
        if (area.cggz()) length += 16;

        base.syg = new byte[length];
        if (area.cggp == 0xff)
        {
            Array.Copy(BitConverter.GetBytes((int)-1), 0, base.syg, 4, 4);
        }
        else if (area.cggp == 0xfe)
        {
            Array.Copy(BitConverter.GetBytes((int)-2), 0, base.syg, 4, 4);
        }
        else 
        {
            // Other cggp values keep only their low byte at offset 4 on little-endian machines,
            // and bytes 5 to 7 stay zero.
            Array.Copy(BitConverter.GetBytes((short)area.cggp), 0, base.syg, 4, 1);
        }

        base.syg[8] = (byte)(int)area.RuleType;

        byte bits = 0;
        if (area.OnlyData) bits |= 0x01;
        if (area.OnlyLabel) bits |= 0x02;
        if (area.IsRowGrandIncluded) bits |= 0x04;
        if (area.IsColumnGrandIncluded) bits |= 0x08;
        if (area.cggx()) bits |= 0x10;
        if (area.IsOutline) bits |= 0x20;
        if (area.cggz()) bits |= 0x40;
        if (area.cggy()) bits |= 0x80;
        base.syg[9] = bits;

        // AxisType plus cggo, shifted left by 4, goes into bytes 10 and 11: values 1 and 2 give
        // 48.
        Array.Copy(BitConverter.GetBytes((ushort)((((byte)(int)area.AxisType) + area.cggo) << 4)), 0, syg, 10, 2);

        if (area.cggz())
        {
            base.syg[12] = area.cggt;
            base.syg[16] = area.cggu;
            base.syg[20] = area.cggv;
            base.syg[24] = area.cggw;
        }
    }
}
