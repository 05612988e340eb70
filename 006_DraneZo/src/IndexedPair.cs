/*
 * Pairs two bytes with an integer index; both are public mutable fields set by the constructor.
 */
using System;
using System.Collections.Generic;

internal sealed class IndexedPair {
    public int Index;
    public System.Collections.Generic.KeyValuePair<byte, byte> Pair;

    public IndexedPair(int index, System.Collections.Generic.KeyValuePair<byte, byte> pair) {
        Index = index;
        Pair = pair;
    }
}
