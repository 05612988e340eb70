/*
 * Two-byte record with tag 4134; the cast keeps only the value's low 16 bits.
 */
using System;

internal sealed class ShortRecord : TaggedBlock
{
    internal ShortRecord(int value)
    {
        SetTag(4134);
        SetSize(2);
        Data = new byte[2];
        Array.Copy(BitConverter.GetBytes((ushort)value), Data, 2);
    }
}
