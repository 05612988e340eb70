/*
 * Builds a 14-byte record with tag 515 that holds three 16-bit values and a double.
 */
using System;

internal sealed class NumberRecord : TaggedBlock
{
    internal NumberRecord()
    {
        SetTag(515);
        SetSize(14);
    }

    internal void SetPayload(UInt16 x, UInt16 y, UInt16 z, double val)
    {
        // The fields go at offsets 0, 2, 4 and 6 in BitConverter's host byte order, and 2+2+2+8
        // fills all 14 bytes.
        this.Data = new byte[14];

        Array.Copy(BitConverter.GetBytes(x), Data, 2);
        Array.Copy(BitConverter.GetBytes(y), 0, Data, 2, 2);
        Array.Copy(BitConverter.GetBytes(z), 0, Data, 4, 2);
        Array.Copy(BitConverter.GetBytes(val), 0, Data, 6, 8);
    }
}
