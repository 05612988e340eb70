/*
 * Mutable holder of two object slots and an Int32 count.
 */
using System;

sealed class PairState
{
    public object First;
    public object Second;
    public Int32 Count;
}
