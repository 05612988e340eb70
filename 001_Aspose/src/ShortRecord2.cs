/*
 * Two-byte record block with tag 22 whose payload is one UInt16 copied in through BitConverter.
 */
using System;

sealed class ShortRecord2 : TaggedBlock
{
    internal ShortRecord2()
    {
        this.SetTag(22);
        this.SetSize(2);
        this.Data = new byte[2];
    }

    internal void WriteUInt16(ushort value)
    {
        Array.Copy(BitConverter.GetBytes(value), 0, this.Data, 0, 2);
    }
}
