/// <summary>
/// Presents an array of IGridBuffer entries as a grid with one entry per index. The per-index
/// accessors pass the position and context on to that entry's own methods. The constructor and
/// GetEntries share the caller's array rather than copying it.
/// </summary>
internal sealed class ArrayGroup : ArrayGrid
{
    private readonly IGridBuffer[] entries;

    public ArrayGroup(IGridBuffer[] entries)
    {
        this.entries = entries;
    }

    internal IGridBuffer[] GetEntries()
    {
        return entries;
    }

    public int Count()
    {
        return this.entries.Length;
    }

    /// <summary>
    /// Returns the largest Rank among the non-null entries, so an empty array or one holding only
    /// nulls gives 0.
    /// </summary>
    public int MaxLength()
    {
        int maxLength = 0;
		IGridBuffer[] array = entries;
		foreach (IGridBuffer entry in array)
        {
            if (entry != null && entry.Rank() > maxLength)
            {
                maxLength = entry.Rank();
            }
        }
        return maxLength;
    }

    public int GetLengthAt(int index)
    {
        // A null entry counts as length 0 here, while GetEntryAt returns the null itself.
        if (this.entries[index] != null)
        {
            return this.entries[index].Rank();
        }
        return 0;
    }

    public IGridBuffer GetEntryAt(int index)
    {
        return this.entries[index];
    }

    public ValueKind GetValueAt(int index)
    {
        return this.entries[index].Table();
    }

    public bool IsSameAs(ArrayGrid other)
    {
        // Compares array references, so two groups built over separate arrays with equal contents
        // are not the same.
        return other is ArrayGroup && (other as ArrayGroup).entries == this.entries;
    }

    public bool TrySetAt(int index, int position, FormulaValue2 value)
    {
        return this.entries[index].TrySet(position, value);
    }

    public FormulaValue2 GetCellAt(int index, int position)
    {
        return this.entries[index].ItemAt(position);
    }

    public Token2 GetCellCustom(int index, int position, EvalContext2 context)
    {
        return this.entries[index].Project(position, context);
    }

    public object GetCellValue(int index, int position, EvalContext3 context)
    {
        return this.entries[index].Evaluate(position, context);
    }

    public void AppendCell(int index, int position, System.Text.StringBuilder builder, FormatOptions options)
    {
        this.entries[index].Describe(position, builder, options);
    }
}
