/*
 * Pairs a DataBlock with an index. Flags and Weight stay zero until they are set.
 */
using System;

internal sealed class ElementEntry
{
    public DataBlock Element;

    public int Index;

    public uint Flags;

    public double Weight;

    public ElementEntry(DataBlock element, int index)
    {
        this.Element = element;
        this.Index = index;
    }
}
