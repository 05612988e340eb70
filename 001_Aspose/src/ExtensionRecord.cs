/*
 * Builds a 12-byte payload from three ChartDataSource values, leaving bytes 5 to 7 zero.
 */
using System;

internal sealed class ExtensionRecord : RecordBase
{
    public ExtensionRecord(ChartDataSource source)
    {
        syh = 374;
        syg = new byte[12];
        Array.Copy(BitConverter.GetBytes(source.ahxh), 0, syg, 0, 4);
        syg[4] = (byte)source.ahxj;
        Array.Copy(BitConverter.GetBytes(source.ahxi), 0, syg, 8, 4);
    }
}
