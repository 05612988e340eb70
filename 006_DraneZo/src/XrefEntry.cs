/*
 * Value type with 16-bit generation and flags and a 32-bit offset, so an offset can be no larger
 * than uint.MaxValue.
 */
using System;

internal struct XrefEntry
{
    public ushort Generation;

    public ushort Flags;

    public uint Offset;
}
