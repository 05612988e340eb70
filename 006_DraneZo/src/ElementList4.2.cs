/*
 * Ordered child list for document nodes. Mutators and the indexer check access on the list and on
 * the incoming item, and validate a depth against the context before touching the backing List.
 * Visit and Commit pass through every item in order.
 */
using System;
using System.Collections.Generic;

internal abstract class ElementList4<T> : DocumentNode2 where T : DocumentNode2
{
	private List<T> items = new List<T>();

	internal ElementList4(DocumentContext4 context)
		: base(context)
	{
	}

	internal List<T> GetItems()
	{
		return items;
	}

	internal void AddCopiesFrom(ElementList4<T> other)
	{
		// Each item of the other list is deep-cloned into this list's context and added through
		// Add, so the same checks apply.
		foreach (T item in other.items)
		{
			Add((T)item.Clone(true, Context));
		}
	}

	public T Add(T item)
	{
		CheckAccess();
		item.CheckAccess();
		Context.ValidateDepth(GetCount() + 1);
		items.Add(item);
		return item;
	}

	public T Remove(T item)
	{
		CheckAccess();
		item.CheckAccess();
		// Removes only the first occurrence, and returns the item whether or not it was present.
		items.Remove(item);
		return item;
	}

	public T InsertAt(int index, T item)
	{
		CheckAccess();
		item.CheckAccess();
		Context.ValidateDepth(GetCount() + 1);
		// An index equal to the count is allowed and appends.
		if (index < 0 || index > GetCount())
		{
			throw new IndexOutOfRangeException(StringTable5.Lookup(-844206934) + index + StringTable5.Lookup(-844757322));
		}
		items.Insert(index, item);
		return item;
	}

	public T RemoveAt(int index)
	{
		CheckAccess();
		Context.ValidateDepth(index);
		if (index < 0 || index >= GetCount())
		{
			throw new IndexOutOfRangeException(StringTable5.Lookup(-844206934) + index + StringTable5.Lookup(-844757322));
		}
		T result = items[index];
		items.RemoveAt(index);
		return result;
	}

	internal override void Visit(IVisitor visitor)
	{
		foreach (T item in items)
		{
			item.Visit(visitor);
		}
	}

	public T this[int index]
	{
		get
		{
			CheckAccess();
			Context.ValidateDepth(index + 1);
			if (index < 0 || index >= GetCount())
			{
				throw new IndexOutOfRangeException(StringTable5.Lookup(-844206934) + index + StringTable5.Lookup(-844757322));
			}
			return items[index];
		}
	}

	public int GetCount()
	{
		CheckAccess();
		return items.Count;
	}

	internal override void Commit()
	{
		// Items are committed before the list itself.
		foreach (T item in items)
		{
			item.Commit();
		}
		base.Commit();
	}
}
