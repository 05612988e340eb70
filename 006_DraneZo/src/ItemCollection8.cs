using System.Collections.Generic;

/// <summary>
/// The remap table can be replaced only inside this class; outside code reads it through
/// GetRemapTable.
/// </summary>
internal sealed class ItemCollection8 : FieldBase
{
    private RemapTable remapTable;

    /// <summary>
    /// List of items.
    /// </summary>
    private readonly List<Item3> items = new List<Item3>();

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemCollection8"/> class.
    /// </summary>
    /// <param name="offset">Data offset.</param>
    /// <param name="length">Chunk length.</param>
    internal ItemCollection8(long offset, int length) : base(offset, length)
    {
    }

    internal RemapTable GetRemapTable()
    {
        return remapTable;
    }

    private void SetRemapTable(RemapTable value)
    {
        remapTable = value;
    }

    /// <summary>
    /// Gets the item count.
    /// </summary>
    internal int GetCount()
    {
        return items.Count;
    }

    /// <summary>
    /// Gets the item by specified index.
    /// </summary>
    internal Item3 this[int index]
    {
        get
        {
            // Indices outside 0..GetCount()-1 throw ArgumentOutOfRangeException.
            return items[index];
        }
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    internal override string GetLabel()
    {
        return StringTable5.Lookup(-844788999);
    }

    /// <summary>
    /// Gets all items.
    /// </summary>
    public Item3[] GetItems()
    {
        // Returns a fresh array, so changing it does not affect the stored list.
        return items.ToArray();
    }
}
