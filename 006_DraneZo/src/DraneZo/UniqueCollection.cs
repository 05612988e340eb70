/*
 * A set-like collection backed by a dictionary whose keys are the items and whose values are
 * unused. Counting, lookup, copying, enumeration and removal all go through the key set.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo;

internal sealed class UniqueCollection<T0> : ICollection<T0>, IEnumerable<T0>, IEnumerable
{
	private Dictionary<T0, int> items = new Dictionary<T0, int>();

	public int Count
	{
		get
		{
			int count = items.Count;
			return count;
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
		// Adding an item that is already present only overwrites its entry, so duplicates are
		// ignored and Count stays the same.
		items[item] = 1;
	}

	public void Clear()
	{
		items.Clear();
	}

	public bool Contains(T0 item)
	{
		bool result = items.ContainsKey(item);
		return result;
	}

	public void CopyTo(T0[] array, int arrayIndex)
	{
		items.Keys.CopyTo(array, arrayIndex);
	}

	public IEnumerator<T0> GetEnumerator()
	{
		return items.Keys.GetEnumerator();
	}

	public bool Remove(T0 item)
	{
		bool result = items.Remove(item);
		return result;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
