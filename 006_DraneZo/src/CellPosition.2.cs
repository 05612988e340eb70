/*
 * Plain value type bundling two integer coordinates with one byte of flags.
 */
using System;

internal struct CellPosition
{
    public int X;
    public int Y;
    public byte Flags;
}
