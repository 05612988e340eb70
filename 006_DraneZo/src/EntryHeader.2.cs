/*
 * Mutable record of a named entry's unsigned offset, size and flags, held as public fields.
 */
using System;

internal sealed class EntryHeader
{
    public string Name;
    public uint Offset;
    public uint Size;
    public uint Flags;
}
