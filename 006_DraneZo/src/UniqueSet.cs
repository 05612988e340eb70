/*
 * A set backed by a Dictionary whose keys are the members and whose values are placeholders.
 * Enumeration, copying and null-key behavior follow Dictionary's key collection.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class UniqueSet<T> : ICollection<T>, IEnumerable<T>, IEnumerable
{
	private readonly Dictionary<T, int> items = new Dictionary<T, int>();

	public int Count => items.Count;

	public bool IsReadOnly => false;

	public void Add(T item)
	{
		// Indexer assignment makes adding a duplicate a silent no-op instead of throwing.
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

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
