/*
 * Builds a record body of 16 header bytes holding up to four integers, followed by the bytes ajy
 * produces for a cell area.
 */
using System;

internal sealed class KeyBlob4 : RecordBase
{
    internal KeyBlob4(int[] values, CellAreaReference area)
    {
        version = 217;
        ajy source = new ajy(area);
        int num = 16 + source.syg.Length;
        syg = new byte[num];
        // Each present value fills four bytes in BitConverter's machine byte order. Missing values
        // leave zeros, and values past the fourth are ignored; for { 1, 2 } on a little-endian
        // machine, bytes 0 and 4 are 1 and 2.
        if (values.Length != 0)
        {
            Array.Copy(BitConverter.GetBytes(values[0]), 0, syg, 0, 4);
        }
        if (values.Length > 1)
        {
            Array.Copy(BitConverter.GetBytes(values[1]), 0, syg, 4, 4);
        }
        if (values.Length > 2)
        {
            Array.Copy(BitConverter.GetBytes(values[2]), 0, syg, 8, 4);
        }
        if (values.Length > 3)
        {
            Array.Copy(BitConverter.GetBytes(values[3]), 0, syg, 12, 4);
        }
        // The area bytes start right after the 16-byte header, which is why num adds 16.
        Array.Copy(source.syg, 0, syg, 16, source.syg.Length);
    }
}
