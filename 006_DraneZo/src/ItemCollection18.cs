using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Represents a collection of <see cref="IPaintEventArgs"/> elements.
/// </summary>
internal sealed class ItemCollection18 : IEnumerable<IPaintEventArgs>
{
    private List<IPaintEventArgs> items = new List<IPaintEventArgs>();

    /// <summary>
    /// On an empty collection the indexer returns null rather than throwing.
    /// </summary>
    public IPaintEventArgs GetLast()
    {
        return this[GetCount() - 1];
    }

    public void Add(IPaintEventArgs item)
    {
        this.items.Add(item);
    }

    /// <summary>
    /// Only the first equal occurrence is removed; a missing item is ignored.
    /// </summary>
    public void Remove(IPaintEventArgs item)
    {
        if (this.items.Contains(item))
        {
            this.items.Remove(item);
        }
    }

    #region IEnumerable methods

    /// <summary>
    /// An index at or past the count is ignored; a negative index still reaches the list.
    /// </summary>
    public void RemoveAt(int recordIndex)
    {
        if (GetCount() > recordIndex)
        {
            this.items.RemoveAt(recordIndex);
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public IEnumerator<IPaintEventArgs> GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public void Clear()
    {
        this.items.Clear();
    }

    #endregion

    #region Properties

    /// <summary>Retrieves the item at the given index.</summary>
    /// <value>The item at the index.</value>
    public IPaintEventArgs this[int index]
    {
        get
        {
            // Null is returned only when the collection is empty; an out-of-range index on a
            // non-empty collection still throws.
            if (GetCount() > 0)
            {
                return this.items[index];
            }

            return null;
        }
    }

    /// <summary>
    /// Gets the count of items in the collection.
    /// </summary>
    public int GetCount()
    {
        return this.items.Count;
    }

    #endregion
}
