/*
 * A set stored as a Dictionary whose keys are the members and whose int values are unused
 * placeholders. Counting, copying and enumeration all go through the key collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class UniqueSet2<T0> : ICollection<T0>, IEnumerable<T0>, IEnumerable
{
	public void Add(T0 item)
	{
		// Indexer assignment, unlike Dictionary.Add, overwrites an existing key instead of
		// throwing, so adding a duplicate leaves the set unchanged.
		this.entries[item] = 1;
	}

	public void Clear()
	{
		this.entries.Clear();
	}

	public bool Contains(T0 item)
	{
		return this.entries.ContainsKey(item);
	}

	public void CopyTo(T0[] array, int arrayIndex)
	{
		this.entries.Keys.CopyTo(array, arrayIndex);
	}

	public int Count
	{
		get
		{
			return this.entries.Count;
		}
	}

	public bool IsReadOnly
	{
		get
		{
			return false;
		}
	}

	public IEnumerator<T0> GetEnumerator()
	{
		return this.entries.Keys.GetEnumerator();
	}

	public bool Remove(T0 item)
	{
		return this.entries.Remove(item);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	private Dictionary<T0, int> entries = new Dictionary<T0, int>();
}
