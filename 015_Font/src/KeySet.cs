/*
 * A set of T built on a Dictionary whose keys are the members; the values are never read. Each
 * ICollection member maps to the matching dictionary operation, and enumeration follows the
 * dictionary's key order.
 */
using System.Collections.Generic;

internal sealed class KeySet<T> : ICollection<T>, IEnumerable<T>, System.Collections.IEnumerable
{
    private Dictionary<T, int> items = new Dictionary<T, int>();

    public int Count
    {
        get
        {
            return items.Count;
        }
    }

    public bool IsReadOnly => false;

    public void Add(T item)
    {
        // Assigning through the indexer means adding a duplicate leaves Count unchanged instead of
        // throwing. A null key throws, as it does in any Dictionary.
        items[item] = 1;
    }

    public void Clear()
    {
        items.Clear();
    }

    public bool Contains(T item)
    {
        return items.ContainsKey(item);
    }

    public void CopyTo(T[] array, int arrayIndex)
    {
        items.Keys.CopyTo(array, arrayIndex);
    }

    public IEnumerator<T> GetEnumerator()
    {
        return items.Keys.GetEnumerator();
    }

    public bool Remove(T item)
    {
        return items.Remove(item);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
