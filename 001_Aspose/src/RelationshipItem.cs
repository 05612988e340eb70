/*
 * Abstract base ordered by Priority, which is 50 unless overridden. CompareTo subtracts
 * priorities, so lower values sort first, and an argument that is not a RelationshipItem throws
 * InvalidCastException.
 */
using System;
using System.Diagnostics;

internal abstract class RelationshipItem : IComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string data;

    protected RelationshipItem() { }

    [BoolFlag(true)]
    internal abstract void Apply(ArchiveEntryStream recordStream);

    internal virtual int Priority()
    {
        return 50;
    }

    internal string GetLabel()
    {
        return StringTable.xjd(-301357307) + data;
    }

    internal string GetEncodedValue()
    {
        return ExtensionParser.GetFileNameOf(data);
    }

    public int CompareTo(object value)
    {
        return Priority() - ((RelationshipItem)value).Priority();
    }
}
