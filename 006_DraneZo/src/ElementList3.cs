/*
 * Holds an ordered list of child tree nodes that belong to one registry-bound parent. Every change
 * or read first checks that this node, and any item passed in, is valid, and asks the shared
 * context to check the count or index. Visiting and resetting are passed on to each child in list
 * order, and copying clones each source child into this context.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class ElementList3<T0> : TreeNode4 where T0 : TreeNode4
{
	private List<T0> items;

	internal ElementList3(ResourceRegistry4 registry)
		: base(registry)
	{
		items = new List<T0>();
	}

	internal List<T0> GetItems()
	{
		return items;
	}

	internal void CopyFrom(ElementList3<T0> source)
	{
		foreach (T0 item in source.items)
		{
			// Each source child is cloned for this list's context and added through AddItem, so it
			// passes the same validity and count checks.
			AddItem((T0)(object)item.CreateChild(true, context3));
		}
	}

	public T0 AddItem(T0 item)
	{
		EnsureValid();
		item.EnsureValid();
		// The context checks the count the list would have after the add, so it can refuse the add
		// before the list changes.
		context3.CheckIndex(ItemCount() + 1);
		items.Add(item);
		return item;
	}

	public T0 RemoveItem(T0 item)
	{
		EnsureValid();
		item.EnsureValid();
		// Removing an item that is not in the list leaves the list unchanged, and the item is
		// still returned.
		items.Remove(item);
		return item;
	}

	public T0 InsertItem(int index, T0 item)
	{
		EnsureValid();
		item.EnsureValid();
		context3.CheckIndex(ItemCount() + 1);
		// An index equal to the count is allowed and appends; for example, a list of 3 accepts
		// indexes 0 to 3.
		if (index < 0 || index > ItemCount())
		{
			throw new IndexOutOfRangeException(StringDecoder2.GetString(1581239076) + index.ToString() + StringDecoder2.GetString(1580704052));
		}
		items.Insert(index, item);
		return item;
	}

	public T0 RemoveItemAt(int index)
	{
		EnsureValid();
		context3.CheckIndex(index);
		// Unlike insertion, the index must point at an existing item, so it must be less than the
		// count.
		if (index < 0 || index >= ItemCount())
		{
			throw new IndexOutOfRangeException(StringDecoder2.GetString(1581239076) + index.ToString() + StringDecoder2.GetString(1580704052));
		}
		T0 result = items[index];
		items.RemoveAt(index);
		return result;
	}

	internal override void Accept(ContentVisitorBase visitor)
	{
		foreach (T0 item in items)
		{
			item.Accept(visitor);
		}
	}

	[IndexerName("hqsd")]
	public T0 this[int index]
	{
		get
		{
			EnsureValid();
			context3.CheckIndex(index + 1);
			if (index < 0 || index >= ItemCount())
			{
				throw new IndexOutOfRangeException(StringDecoder2.GetString(1581239076) + index.ToString() + StringDecoder2.GetString(1580704052));
			}
			return items[index];
		}
	}

	public int ItemCount()
	{
		EnsureValid();
		return items.Count;
	}

	internal override void Reset()
	{
		// Children are reset before the base state, so each child clears its own state first.
		foreach (T0 item in items)
		{
			item.Reset();
		}
		base.Reset();
	}
}
