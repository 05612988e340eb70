/*
 * Builds a fixed 16-byte record with tag 2188, whose first two bytes are 140 and 8, the style at
 * offset 2, and byte 12 set to 1 when unlocked.
 */
using System;

internal sealed class FormatRecord6 : TaggedBlock
{
    internal FormatRecord6(ushort style, bool locked)
    {
        SetTag((short)2188);
        SetSize((short)16);

        Data = new byte[GetSize()];

        this.Data[0] = (byte)140;
        this.Data[1] = 8;
        Array.Copy(BitConverter.GetBytes(style), 0, Data, 2, 2);
        if (!locked)
            this.Data[12] = 1;
    }
}
