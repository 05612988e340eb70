/// <summary>
/// Wraps another entry as the value of a keyed entry. The value's length is cached at construction
/// and reused for ordering and encoding. If the wrapped value later changes length, this entry will
/// not see it.
/// </summary>
internal sealed class SortableCmapEntry : ComparableEntry
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ComparableEntry value;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly int valueLength;

    internal SortableCmapEntry(int primaryKey, int secondaryKey, ComparableEntry value) : base(primaryKey, secondaryKey)
    {
        this.value = value;
        this.valueLength = value.Length();
    }

    /// <summary>
    /// Comparing against any other entry type throws. Shorter values sort first by length
    /// difference; values of equal length fall back to the value's own comparison.
    /// </summary>
    protected internal override int CompareDetail(ComparableEntry other)
    {
        var entry = other as SortableCmapEntry;
        if (entry == null)
        {
            throw new System.InvalidOperationException();
        }
        if (this.valueLength != entry.valueLength)
        {
            return this.valueLength - entry.valueLength;
        }
        return this.value.CompareTo(entry.value);
    }

    public override void Append(ArrayConverter converter)
    {
        // Bit 0x20 is set on the primary key when it is written. The cached value length follows,
        // then the value's own bytes.
        converter.WriteInt(32 | PrimaryKey, SecondaryKey);
        converter.WriteInt(this.valueLength);
        this.value.Append(converter);
    }

    public override int Length()
    {
        return ArrayConverter.GetEncodedLength(SecondaryKey, this.valueLength);
    }
}
