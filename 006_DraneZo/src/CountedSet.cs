/*
 * Keeps a mutable set as the keys of a dictionary whose values are never read. Every operation,
 * from counting to enumeration, works on the keys alone.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class CountedSet<T0> : ICollection<T0>, IEnumerable<T0>, IEnumerable
{
	private Dictionary<T0, int> entries = new Dictionary<T0, int>();
	public int Count
	{
		get
		{
			return entries.Count;
		}
	}
	public bool IsReadOnly
	{
		get
		{
			return false;
		}
	}
	public void Add(T0 item)
	{
		// Assigning through the indexer rather than calling Dictionary.Add means adding an item
		// that is already present just rewrites its value and throws no duplicate-key error.
		entries[item] = 1;
	}
	public void Clear()
	{
		entries.Clear();
	}
	public bool Contains(T0 item)
	{
		return entries.ContainsKey(item);
	}
	public void CopyTo(T0[] array, int arrayIndex)
	{
		entries.Keys.CopyTo(array, arrayIndex);
	}
	public IEnumerator<T0> GetEnumerator()
	{
		return entries.Keys.GetEnumerator();
	}
	public bool Remove(T0 item)
	{
		return entries.Remove(item);
	}
	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
