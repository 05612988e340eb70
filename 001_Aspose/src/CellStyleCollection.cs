/*
 * Caches RowFormat entries keyed by height-matched flag, height and page-break mode, so equal
 * settings share one instance in both the list and the lookup table.
 */
using System;
using System.Collections;

using Aspose.Cells;

internal sealed class CellStyleCollection : CollectionBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private Hashtable entriesByKey = new Hashtable();
    public CellStyleCollection()
    {
    }

    public RowFormat GetOrAddEntry(bool heightMatched, int height, PageBreakMode mode)
    {
        // The key joins the three values with a string-table separator. Each new entry is named
        // with a string-table prefix and its 1-based position in the list.
        string key = heightMatched.ToString() + StringTable.xjd(-301353922) + NumberFormatter.aped(height) + StringTable.xjd(-301353922) + mode.ToString();
        object existing = entriesByKey[key];
        if (existing == null)
        {
            RowFormat entry = new RowFormat(heightMatched, height, mode);
            InnerList.Add(entry);
            entry.uha(StringTable.xjd(-301410641) + NumberFormatter.aped(InnerList.Count));
            entriesByKey[key] = entry;
            return entry;
        }

        return (RowFormat)existing;
    }

    public RowFormat GetOrAddEntryForCells(Cells cells)
    {
        return GetOrAddEntry(cells.IsDefaultRowHeightMatched, cells.cbnp(), PageBreakMode.Auto);
    }
}
