/*
 * Error value that keeps an index alongside the code from its base class.
 */
using System;
using System.Linq;

internal sealed partial class IndexedReference : ErrorBase2
{
    public int Index;

    public IndexedReference(
        int value,
        IFormatState state)
        : base((IIndexCursor)state)
    {
        Index = value;
    }

    public override string ToString()
    {
        // Table strings are joined around the code and the index.
        return StringTable5.Lookup(-844754810) + GetCode().ToString() + StringTable5.Lookup(-844754906) + Index.ToString() + StringTable5.Lookup(-844758521);
    }
}
