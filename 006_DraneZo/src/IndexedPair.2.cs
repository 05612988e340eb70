/*
 * Mutable holder pairing an integer index with a key-value pair of two bytes.
 */
using System;
using System.Collections.Generic;

internal sealed class IndexedPair
{
    public int Index;

    public KeyValuePair<byte, byte> Pair;

    public IndexedPair(int type, KeyValuePair<byte, byte> range)
    {
        Index = type;
        Pair = range;
    }
}
