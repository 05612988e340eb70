/*
 * Record type with kind code 11 that holds an array and its dimension sizes.
 */
using System;

internal sealed class ArrayBuffer : TypedRecord
{
    private Array array;
    private int[] dimensions;

    public ArrayBuffer() : base(11)
    {
    }
}
