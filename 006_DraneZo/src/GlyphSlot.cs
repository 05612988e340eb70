/*
 * Value type holding a code, a width and a byte of flags; assigning it copies all three.
 */
using System;

internal struct GlyphSlot
{
    public int Code;
    public int Width;
    public byte Flags;
}
