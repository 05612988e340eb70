/*
 * Ordered list of name-value pairs, found by a linear search that ignores case. Set updates the
 * value of the matching pair in place or appends a new pair. Set is the only way pairs are added,
 * so no two names ever differ only by case. The string indexer getter throws for a missing name,
 * and Remove does nothing when the name is absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class HeaderCollection2 : IEnumerable<StringPair2>, IEnumerable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Node5 node;

	private List<StringPair2> items;

	public HeaderCollection2(Node5 node)
	{
		this.node = node;
		items = new List<StringPair2>();
	}

	public bool Contains(string name)
	{
		return IndexOf(name) != -1;
	}

	public void Set(string name, string value)
	{
		int index = IndexOf(name);
		if (index == -1)
		{
			StringPair2 pair = new StringPair2(name, value);
			items.Add(pair);
			return;
		}
		items[index].SetSecond(value);
	}

	public string this[string name]
	{
		get
		{
			int index = IndexOf(name);
			if (index == -1)
			{
				throw new IndexOutOfRangeException(name);
			}
			return items[index].GetSecond();
		}
		set
		{
			Set(name, value);
		}
	}

	public void Remove(string name)
	{
		int index = IndexOf(name);
		if (index != -1)
		{
			items.RemoveAt(index);
		}
	}

	public int Count()
	{
		return items.Count;
	}

	public IEnumerator<StringPair2> GetEnumerator()
	{
		return items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	private int IndexOf(string name)
	{
		for (int count = Count(), i = 0; i < count; i++)
		{
			// The comparison is ordinal and case-insensitive, so "Accept" and "ACCEPT" resolve to
			// the same entry.
			if (items[i].GetFirst().Equals(name, StringComparison.OrdinalIgnoreCase))
			{
				return i;
			}
		}
		return -1;
	}

	internal void Clear()
	{
		items.Clear();
	}
}
