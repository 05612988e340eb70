/*
 * A TreeNode list that passes every IList operation straight to a private Collection, and serves
 * EntryList's Count, enumeration and GetEntry from that same store. Nothing is checked here, so
 * bad indexes and nulls behave as the Collection handles them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal class ItemList<T0> : EntryList<T0>, IList<T0>, ICollection<T0>, IEnumerable<T0>, IEnumerable where T0 : TreeNode
{
	public T0 this[int index]
	{
		get
		{
			return this.items[index];
		}
		set
		{
			// Replaces the entry in place with no further checks.
			this.items[index] = value;
		}
	}

	public override int Count
	{
		get
		{
			return this.items.Count;
		}
	}

	public override IEnumerator<T0> GetEnumerator()
	{
		return this.items.GetEnumerator();
	}

	public int IndexOf(T0 item)
	{
		return this.items.IndexOf(item);
	}

	public void Insert(int index, T0 item)
	{
		this.items.Insert(index, item);
	}

	public void RemoveAt(int index)
	{
		this.items.RemoveAt(index);
	}

	public void Add(T0 item)
	{
		this.items.Add(item);
	}

	public void Clear()
	{
		this.items.Clear();
	}

	public bool Contains(T0 item)
	{
		return this.items.Contains(item);
	}

	public void CopyTo(T0[] array, int arrayIndex)
	{
		this.items.CopyTo(array, arrayIndex);
	}

	public bool Remove(T0 item)
	{
		return this.items.Remove(item);
	}

	public bool IsReadOnly
	{
		get
		{
			// A Collection built with its default constructor wraps a writable List, so this
			// reports false.
			return this.items.IsReadOnly;
		}
	}

	public override T0 GetEntry(int index)
	{
		return this.items[index];
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly IList<T0> items = new Collection<T0>();
}
