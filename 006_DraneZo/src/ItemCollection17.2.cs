/*
 * Wraps a list of INullableFlags items whose lookups return null on an empty collection instead of
 * throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ItemCollection17 : IEnumerable<INullableFlags>, IEnumerable
{
	private List<INullableFlags> items = new List<INullableFlags>();

	public INullableFlags GetLastItem()
	{
		// On an empty collection the index is -1, but the indexer returns null before that index
		// is used.
		return this[Count() - 1];
	}

	public void AddItem(INullableFlags item)
	{
		items.Add(item);
	}

	public void RemoveItem(INullableFlags item)
	{
		if (items.Contains(item))
		{
			items.Remove(item);
		}
	}

	public void RemoveItemAt(int index)
	{
		// Indexes at or past the end are ignored silently.
		if (Count() > index)
		{
			items.RemoveAt(index);
		}
	}

	public void Clear()
	{
		items.Clear();
	}

	public INullableFlags this[int index]
	{
		get
		{
			if (Count() > 0)
			{
				return items[index];
			}
			return null;
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return items.GetEnumerator();
	}

	public IEnumerator<INullableFlags> GetEnumerator()
	{
		return items.GetEnumerator();
	}

	public int Count()
	{
		return items.Count;
	}
}
