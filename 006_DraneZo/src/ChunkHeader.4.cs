/*
 * Declares a header made of a 16-bit id, a 16-bit version and a 32-bit size.
 */
using System;

internal struct ChunkHeader
{
    public ushort Id;

    public ushort Version;

    public uint Size;
}
