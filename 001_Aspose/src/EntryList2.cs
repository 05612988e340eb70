/*
 * A typed list of PivotField2 entries, each holding a field index and a data field type. Entries
 * are appended by AddEntry, rebuilt from another list by AddEntries, and compared position by
 * position by ContentEquals.
 */
using System.Collections;
using System.Diagnostics;
using Aspose.Cells;

internal sealed class EntryList2 : CollectionBase
{
    public EntryList2()
    {
    }

    internal void AddEntry(int index, DataFieldType type)
    {
        PivotField2 entry = new PivotField2();
        entry.FieldIndex = index;
        entry.DataType = type;
        InnerList.Add(entry);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public PivotField2 this[int index]
    {
        get
        {
            return (PivotField2)InnerList[index];
        }
    }

    internal void AddEntries(EntryList2 source, CopyOptions options)
    {
        // Each entry is recreated from its index and type, so this list shares no PivotField2
        // objects with the source.
        foreach (PivotField2 entry in source)
        {
            AddEntry(entry.FieldIndex, entry.DataType);
        }
    }

    internal bool ContentEquals(EntryList2 other)
    {
        // The comparison depends on order: the same entries in a different order compare unequal.
        if (Count != other.Count)
        {
            return false;
        }
        for (int i = 0; i < other.Count; i++)
        {
            PivotField2 otherEntry = other[i];
            PivotField2 entry = this[i];
            if (otherEntry.FieldIndex != entry.FieldIndex || otherEntry.DataType != entry.DataType)
            {
                return false;
            }
        }
        return true;
    }
}
