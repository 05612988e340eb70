/*
 * Stores T0 items in an ordered list and finds, adds, replaces and removes them by a string key,
 * or by a key plus qualifier, using the comparison given at construction. Each lookup is a linear
 * scan that yields the first matching index, and the public methods turn that index into an item
 * or null. Every insertion and removal goes through OnItemAdded and OnItemRemoved, so subclasses
 * see each change. The IItemFinder members forward to the same public methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class NamedItemList<T0> : IItemFinder, IEnumerable<INamedItem>, IEnumerable where T0 : class, INamedItem
{
	/// <summary>
	/// Kept in insertion order; Add does not check keys, so with duplicates every lookup finds the
	/// first one.
	/// </summary>
	private readonly List<T0> items;

	private readonly StringComparison comparison;

	public NamedItemList(StringComparison comparison)
	{
		this.comparison = comparison;
		items = new List<T0>();
	}

	/// <summary>
	/// Compares each item's ajwc() to key with the list's comparison and returns the first matching
	/// index, or -1 when none matches or the list is empty.
	/// </summary>
	private int IndexOfKey(string key)
	{
		int count = GetCount();
		int num = 0;
		while (num < count)
		{
			T0 val = items[num];
			if (!val.ajwc().Equals(key, comparison))
			{
				num++;
				continue;
			}
			return num;
		}
		return -1;
	}

	/// <summary>
	/// Matches ajwe() against key; a qualifier equal to Constants.auaj(-1308338503) skips the
	/// ajwf() check, so any qualifier is accepted.
	/// </summary>
	private int IndexOfQualifiedKey(string key, string qualifier)
	{
		int count = GetCount();
		int num = 0;
		while (num < count)
		{
			T0 val = items[num];
			if (val.ajwe().Equals(key, comparison) && (qualifier == Constants.auaj(-1308338503) || val.ajwf().Equals(qualifier, comparison)))
			{
				return num;
			}
			num++;
		}
		return -1;
	}

	public T0 Add(T0 item)
	{
		items.Add(item);
		OnItemAdded(item);
		return item;
	}

	protected T0 RemoveAt(int index)
	{
		T0 val = items[index];
		items.RemoveAt(index);
		OnItemRemoved(val);
		return val;
	}

	/// <summary>
	/// Removing and then inserting at the same index keeps the position, and fires OnItemRemoved
	/// for the old item before OnItemAdded for the new one.
	/// </summary>
	private T0 ReplaceAt(int index, T0 item)
	{
		T0 val = RemoveAt(index);
		InsertAt(index, item);
		return val;
	}

	private T0 InsertAt(int index, T0 item)
	{
		items.Insert(index, item);
		OnItemAdded(item);
		return item;
	}

	protected virtual void OnItemAdded(T0 item)
	{
	}

	protected virtual void OnItemRemoved(T0 item)
	{
	}

	public int GetCount()
	{
		if (items != null)
		{
			return items.Count;
		}
		return 0;
	}

	INamedItem IItemFinder.bddo(string key)
	{
		return GetByKey(key);
	}

	/// <summary>
	/// The cast throws InvalidCastException for an item that is not a T0.
	/// </summary>
	INamedItem IItemFinder.bddo(INamedItem item)
	{
		return AddOrUpdateItem((T0)item);
	}

	INamedItem IItemFinder.bddp(string key)
	{
		return RemoveByKey(key);
	}

	INamedItem IItemFinder.bddo(int index)
	{
		return this[index];
	}

	INamedItem IItemFinder.bddo(string qualifier, string key)
	{
		return FindByQualifiedKey(qualifier, key);
	}

	INamedItem IItemFinder.bddp(string qualifier, string key)
	{
		return RemoveByQualifiedKey(qualifier, key);
	}

	INamedItem IItemFinder.bddp(INamedItem item)
	{
		return AddOrUpdateQualifiedItem((T0)item);
	}

	public T0 GetByKey(string key)
	{
		int num = IndexOfKey(key);
		if (num >= 0)
		{
			return items[num];
		}
		return null;
	}

	/// <summary>
	/// Returns null both for a null item and when the item is appended, otherwise the replaced
	/// item; e.g. with keys A, B under OrdinalIgnoreCase, an item keyed b replaces index 1 and B is
	/// returned.
	/// </summary>
	public T0 AddOrUpdateItem(T0 item)
	{
		if (item == null)
		{
			return null;
		}
		int num = IndexOfKey(item.ajwc());
		if (num == -1)
		{
			Add(item);
			return null;
		}
		return ReplaceAt(num, item);
	}

	public T0 RemoveByKey(string key)
	{
		int num = IndexOfKey(key);
		if (num >= 0)
		{
			return RemoveAt(num);
		}
		return null;
	}

	/// <summary>
	/// An index below zero or past the end gives null instead of throwing.
	/// </summary>
	public T0 this[int index]
	{
		get
		{
			if (index < 0 || index >= items.Count)
			{
				return null;
			}
			return items[index];
		}
	}

	public T0 FindByQualifiedKey(string qualifier, string key)
	{
		int num = IndexOfQualifiedKey(key, qualifier);
		if (num >= 0)
		{
			return items[num];
		}
		return null;
	}

	public T0 AddOrUpdateQualifiedItem(T0 item)
	{
		if (item == null)
		{
			return null;
		}
		int num = IndexOfQualifiedKey(item.ajwe(), item.ajwf());
		if (num == -1)
		{
			Add(item);
			return null;
		}
		return ReplaceAt(num, item);
	}

	public T0 RemoveByQualifiedKey(string qualifier, string key)
	{
		int num = IndexOfQualifiedKey(key, qualifier);
		if (num >= 0)
		{
			return RemoveAt(num);
		}
		return null;
	}

	IEnumerator<INamedItem> IEnumerable<INamedItem>.GetEnumerator()
	{
		return new PffEnumerator(GetItemEnumerator());
	}

	public IEnumerator<T0> GetItemEnumerator()
	{
		return items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetItemEnumerator();
	}

	/// <summary>
	/// Wraps the typed list enumerator so the items can be enumerated as INamedItem.
	/// </summary>
	private sealed class PffEnumerator : IEnumerator<INamedItem>, IDisposable, IEnumerator
	{
		private readonly IEnumerator<T0> inner;

		public PffEnumerator(IEnumerator<T0> inner)
		{
			this.inner = inner;
		}

		public bool MoveNext()
		{
			return inner.MoveNext();
		}

		public void Reset()
		{
			inner.Reset();
		}

		public INamedItem Current
		{
			get
			{
				return inner.Current;
			}
		}

		object IEnumerator.Current
		{
			get
			{
				return Current;
			}
		}

		public void Dispose()
		{
			inner.Dispose();
		}
	}
}
