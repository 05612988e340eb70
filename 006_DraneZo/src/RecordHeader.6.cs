/*
 * Holds an int index and count together with a 64-bit offset.
 */
using System;

sealed class RecordHeader {
    public int Index;
    public int Count;
    public long Offset;
}
