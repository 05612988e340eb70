/*
 * Fills a 12-byte body: bytes 0-3 stay zero, bytes 4-7 hold the code converted from c.bubl(), and
 * bytes 8-11 hold c.bubf.
 */
using System;
using Aspose.Cells;

internal sealed class IndexedRecord : RecordBase
{

    internal IndexedRecord(SlicerItemStyle c)
    {
        syh = 0x46A; //1130
        syg = new byte[12];

        int n = 4;

        Array.Copy(BitConverter.GetBytes(SpreadsheetConverter.ToSlicerCacheCode(c.bubl())), 0, syg, n, 4);

        n += 4;

        Array.Copy(BitConverter.GetBytes(c.bubf), 0, syg, n, 4);

    }
}
