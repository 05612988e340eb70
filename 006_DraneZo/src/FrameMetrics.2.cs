/*
 * Mutable holder of seven public numeric fields, one of them a 64-bit offset, with no behavior.
 */
using System;
using DraneZo;

sealed class FrameMetrics {
    public int Flags;
    public long Offset;
    public int Index;
    public int Length;
    public int Count;
    public int Level;
    public int Rank;
}
