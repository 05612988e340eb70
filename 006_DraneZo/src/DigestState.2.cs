/*
 * Mutable holder for a uint counter that starts at zero and three uint arrays the constructor
 * leaves unallocated.
 */
using System;

internal sealed class DigestState
{
    public uint Count;

    public uint[] State;

    public uint[] Buffer;

    public uint[] Block;

    public DigestState()
    {
        Count = 0;
    }
}
