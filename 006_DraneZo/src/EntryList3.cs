using System.Collections.Generic;

/// <summary>
/// List of array records.
/// </summary>
internal sealed class EntryList3
    : RecordBase
{
    /// <summary>
    /// Nothing in this class adds to the list, so it stays empty unless a derived path fills it.
    /// </summary>
    private readonly List<ArrayRecord2> _entries = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="EntryList3"/> class.
    /// </summary>
    /// <param name="offset">The offset.</param>
    /// <param name="length">The length.</param>
    internal EntryList3(long offset, long length)
        : base(offset, length)
    {
    }

    /// <summary>
    /// Gets the Count
    /// </summary>
    internal int Count()
    {
        return _entries.Count;
    }

    /// <summary>
    /// Gets the entry
    /// </summary>
    /// <param name="index">The index</param>
    internal ArrayRecord2 this[int index]
    {
        // Throws ArgumentOutOfRangeException for an index below zero or at or past Count().
        get { return _entries[index]; }
    }

    /// <summary>
    /// ToItemArray.
    /// </summary>
    public ArrayRecord2[] ToItemArray()
    {
        // Returns a new array, so changing it does not alter the list.
        return _entries.ToArray();
    }
}
