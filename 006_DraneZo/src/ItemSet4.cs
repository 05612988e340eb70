/*
 * A set backed by a dictionary whose keys are the elements, with the stored values unused. Adding
 * an item that is already present just overwrites its entry, so each item is kept once.
 * Enumeration and CopyTo follow the dictionary's key order, and null items throw from the
 * dictionary.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ItemSet4<T> : ICollection<T>, IEnumerable<T>, IEnumerable
{
	private Dictionary<T, int> items = new Dictionary<T, int>();
	public ItemSet4()
	{
	}
	public int Count
	{
		get
		{
			return items.Count;
		}
	}
	public bool IsReadOnly
	{
		get
		{
			return false;
		}
	}
	public void Add(T item)
	{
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
