/*
 * Builds a record of type 245: four bytes of -1, followed by cafe's length and bytes when cafe is
 * set.
 */
using System;

internal sealed class StringRecord8 : RecordBase
{
    internal StringRecord8(PageRef c)
    {
        syh = 245;
        int num = 4;
        int num2 = 0;
        if (c.cafe != null)
        {
            // A trailing four bytes are never written and stay zero, so 3 cafe bytes give 15 bytes
            // in all and a null cafe gives 12.
            num += 4 + c.cafe.Length + 4;
        }
        else
        {
            num += 8;
        }
        syg = new byte[num];
        Array.Copy(BitConverter.GetBytes(-1), 0, syg, num2, 4);
        num2 += 4;
        if (c.cafe != null)
        {
            Array.Copy(BitConverter.GetBytes(c.cafe.Length), 0, syg, num2, 4);
            num2 += 4;
            Array.Copy(c.cafe, 0, syg, num2, c.cafe.Length);
        }
    }
}
