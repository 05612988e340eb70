/*
 * Builds a 20-byte block tagged 4116; SetFlag puts 1 at byte 16, and SetValue writes a 16-bit
 * value at bytes 18–19.
 */
using System;

internal sealed class ExtendedRecord : TaggedBlock
{
    internal ExtendedRecord()
    {
        SetTag((short) 4116);
        SetSize((short) 20);
        Data = new byte[20];
    }

    internal void SetFlag()
    {
        Data[16] = 1;
    }

    internal void SetValue(int ext)
    {
        Array.Copy(BitConverter.GetBytes((ushort) ext), 0, Data, 18, 2);
    }
}
