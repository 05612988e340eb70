/*
 * Plain holder of int and long fields that describe a block's index, position, size, capacity,
 * count, start and end. The fields start at zero, and nothing ties them together.
 */
#pragma warning disable 1591

internal sealed class MemoryBlock
{
    public int Index;

    public long Position;

    public int Size;

    public int Capacity;

    public int Count;

    public long Start;

    public long End;
}
