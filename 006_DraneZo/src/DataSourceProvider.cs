/*
 * Shows eight private fields as a grid: one column built from describedValue, and seven child rows
 * for two flags, four tro values and a layout value. Each entry is labeled with a string-table
 * name. Each field is cast to the interface its entry needs, so a non-null field whose type lacks
 * that interface throws at the cast.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class DataSourceProvider : IGridSource
{
    private FlagValue firstFlag;
    private FlagValue secondFlag;
    private tro firstValue;
    private tro secondValue;
    private tro thirdValue;
    private tro fourthValue;
    private fxo layoutValue;
    private trr describedValue;

    public ValueEntry[] GetColumns()
    {
        return new ValueEntry[1]
        {
            new ValueEntry(StringTable2.GetString2(2122296132), (IDescribed)describedValue)
        };
    }

    public ChildEntry[] GetRows()
    {
        // The order in which rows are added here is the order callers see.
        List<ChildEntry> rows = new List<ChildEntry>();
        rows.Add(new ChildEntry(StringTable2.GetString2(2122293394), (IGridSource)firstFlag));
        rows.Add(new ChildEntry(StringTable2.GetString2(2122293379), (IGridSource)secondFlag));
        rows.Add(new ChildEntry(StringTable2.GetString2(2122293489), (IGridSource)firstValue));
        rows.Add(new ChildEntry(StringTable2.GetString2(2122293503), (IGridSource)secondValue));
        rows.Add(new ChildEntry(StringTable2.GetString2(2122293486), (IGridSource)thirdValue));
        rows.Add(new ChildEntry(StringTable2.GetString2(2122293467), (IGridSource)fourthValue));
        rows.Add(new ChildEntry(StringTable2.GetString2(2122293451), (IGridSource)layoutValue));
        return rows.ToArray();
    }
}
