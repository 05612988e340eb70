/*
 * Mutable holder pairing a Buffer value with an int Offset and Length.
 */
using System;

internal sealed class BufferInfo
{
    public sno Buffer;

    public int Offset;

    public int Length;
}
