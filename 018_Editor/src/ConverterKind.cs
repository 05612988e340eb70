/*
 * Holds an abv kind and a span that starts at 1. The constructor that takes a kind accepts only
 * values that the abv enum declares.
 */
using System;
using System.ComponentModel;

internal sealed partial class ConverterKind : q, IItemMarker
{
    private static readonly string[] names = { StringTable.Lookup(2080189236), StringTable.Lookup(2080319895), StringTable.Lookup(2080261164) };

    private int span = 1;

    private abv kind;

    public ConverterKind()
    {
    }

    public ConverterKind(abv kind)
    {
        // Enum.IsDefined rejects values cast from numbers outside the declared members. Such
        // values throw InvalidEnumArgumentException instead of being stored.
        if (Enum.IsDefined(kind.GetType(), kind))
        {
            this.kind = kind;
            return;
        }

        throw new InvalidEnumArgumentException(StringTable.Lookup(2080189236), (int)kind, kind.GetType());
    }
}
