/*
 * Mutable struct pairing an int array with a separate 64-bit running total.
 */
using System;

internal struct CountBuffer
{
    public int[] Buffer;

    public long Total;
}
