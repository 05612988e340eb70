/*
 * Sets syh to 382 and fills syg with color's four bytes in machine byte order.
 */
using System;

internal sealed class IntegerRecord3 : RecordBase
{
    internal IntegerRecord3(int color)
    {
        syh = 382;
        syg = new byte[4];
        Array.Copy(BitConverter.GetBytes(color), 0, syg, 0, 4);
    }
}
