/*
 * Adds custom named entries to a NamedItemCollection, giving each one an id above the largest
 * existing one. The typed AddParameter overloads box their value. All of them run the same name
 * check and the same AddItem call with BlockKind.Custom and false.
 */
using System;

internal sealed class ParameterCollection : NamedItemCollection
{
    private SheetCollection sheets;

    internal ParameterCollection(SheetCollection sheets)
    {
        this.sheets = sheets;
    }

    /// <summary>
    /// Checks.ewq is applied to the name before GetNextId and AddItem run.
    /// </summary>
    internal PropertyEntry AddParameter(string name, object value)
    {
        Checks.ewq(name, StringTable2.fmp(1901547051));
        return this.AddItem(BlockKind.Custom, this.GetNextId(), name, value, false);
    }

    public PropertyEntry AddParameter(string name, string value)
    {
        Checks.ewq(name, StringTable2.fmp(1901547051));
        return this.AddItem(BlockKind.Custom, this.GetNextId(), name, (object)value, false);
    }

    public PropertyEntry AddParameter(string name, int value)
    {
        Checks.ewq(name, StringTable2.fmp(1901547051));
        return this.AddItem(BlockKind.Custom, this.GetNextId(), name, (object)value, false);
    }

    public PropertyEntry AddParameter(string name, System.DateTime value)
    {
        Checks.ewq(name, StringTable2.fmp(1901547051));
        return this.AddItem(BlockKind.Custom, this.GetNextId(), name, (object)value, false);
    }

    public PropertyEntry AddParameter(string name, bool value)
    {
        Checks.ewq(name, StringTable2.fmp(1901547051));
        return this.AddItem(BlockKind.Custom, this.GetNextId(), name, (object)value, false);
    }

    public PropertyEntry AddParameter(string name, double value)
    {
        Checks.ewq(name, StringTable2.fmp(1901547051));
        return this.AddItem(BlockKind.Custom, this.GetNextId(), name, (object)value, false);
    }

    /// <summary>
    /// Takes the largest GetBaseFlags value over every entry, with 1 as the floor, and adds 1. An
    /// empty collection gives 2, and entries holding 3 and 7 give 8. Each call scans the whole
    /// collection.
    /// </summary>
    private int GetNextId()
    {
        int maxId = 1;
        foreach (PropertyEntry entry in this)
        {
            maxId = System.Math.Max(maxId, entry.GetBaseFlags());
        }
        return maxId + 1;
    }
}
