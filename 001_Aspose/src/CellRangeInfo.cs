/*
 * Fills a six-byte syg payload from CacheFieldItems.
 */
using System;

#nullable enable
internal sealed class CellRangeInfo : RecordBase
{
    internal CellRangeInfo(CacheFieldItems items)
    {
        syh = 255;
        syg = new byte[6];
        // Bytes 0-3 hold xrn sign-extended from short. Byte 4 is 1 when xro is 65535, else xro's
        // first BitConverter byte. Byte 5 is 1 when xrm has the 2 bit set.
        Array.Copy(BitConverter.GetBytes((int)(short)items.xrn), 0, syg, 0, 4);
        if (items.xro == 65535)
        {
            syg[4] = 1;
        }
        else
        {
            Array.Copy(BitConverter.GetBytes(items.xro), 0, syg, 4, 1);
        }

        if ((items.xrm & 2) != 0)
        {
            syg[5] = 1;
        }
    }
}
