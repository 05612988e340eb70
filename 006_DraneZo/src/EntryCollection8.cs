/*
 * Ordered list of ItemCollection26 wrappers with an optional parent that only feeds the display
 * text; items are added one RuleSet at a time and read by index or by enumeration.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class EntryCollection8
    : IEnumerable<ItemCollection26>
{
    private readonly List<ItemCollection26> items;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private EntryCollection2 parent;

    /// <summary>
    /// Leaves parent null; ToString then prints its fallback text instead of a title.
    /// </summary>
    internal EntryCollection8()
    {
        items = new List<ItemCollection26>();
    }

    /// <summary>
    /// The processor becomes the parent whose title ToString shows.
    /// </summary>
    internal EntryCollection8(SourceProcessor processor)
    {
        SetParent(processor);
        items = new List<ItemCollection26>();
    }

    public EntryCollection2 GetParent()
    {
        return parent;
    }

    private void SetParent(EntryCollection2 value)
    {
        parent = value;
    }

    public List<ItemCollection26> GetItems()
    {
        return items;
    }

    internal void AddItem(RuleSet reference)
    {
        // Each call appends a new wrapper, so adding the same RuleSet twice gives two entries.
        items.Add(new ItemCollection26(reference));
    }

    [System.Runtime.CompilerServices.IndexerName("ItemAt")]
    public ItemCollection26 this[int index]
    {
        get
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list.
            return items[index];
        }
    }

    public IEnumerator<ItemCollection26> GetEnumerator()
    {
        return (IEnumerator<ItemCollection26>)items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public override string ToString()
    {
        return StringDecoder2.GetString(1581238611) + (GetParent() == null ? StringDecoder2.GetString(1581238628) : GetParent().GetTitle()) + StringDecoder2.GetString(1580709332);
    }
}
