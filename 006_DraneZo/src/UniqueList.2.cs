/*
 * List that keeps insertion order and holds each element once, by default equality. Every add and
 * lookup scans the list linearly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal class UniqueList<T> : IBucket<T>, IEnumerable<T>, IEnumerable
{
	internal readonly List<T> items = new List<T>();

	public UniqueList()
	{
	}

	/// <summary>
	/// When the source repeats an element, the first occurrence is kept and later copies are
	/// dropped.
	/// </summary>
	public UniqueList(IEnumerable<T> e)
	{
		foreach (T item in e)
		{
			if (items.Contains(item))
			{
				continue;
			}

			items.Add(item);
		}
	}

	[IndexerName("List")]
	internal T this[int i]
	{
		get { return items[i]; }
		// The setter ignores the index and appends the value only if it is absent.
		set { AddIfAbsent(value); }
	}

	public void AddIfAbsent(T obj)
	{
		if (!items.Contains(obj))
		{
			items.Add(obj);
		}
	}

	/// <summary>
	/// Inserts at position 0 only when the element is absent; otherwise the list is unchanged.
	/// </summary>
	public void AddFirst(T obj)
	{
		if (!items.Contains(obj))
		{
			items.Insert(0, obj);
		}
	}

	public void Clear()
	{
		items.Clear();
	}

	public bool Contains(T obj)
	{
		return items.Contains(obj);
	}

	internal int GetCount()
	{
		return items.Count;
	}

	public bool Remove(T obj)
	{
		return items.Remove(obj);
	}

	/// <summary>
	/// Returns false only when neither item is present. Otherwise it writes t2 over the first t1,
	/// then deletes every copy of t2 after the first one. Example: [a,b,c] with ReplaceItem(a,c)
	/// becomes [c,b,c] and then [c,b].
	/// </summary>
	public bool ReplaceItem(T t1, T t2)
	{
		if (!items.Contains(t1) && !items.Contains(t2))
		{
			return false;
		}

		int num = items.IndexOf(t1);
		if (num != -1)
		{
			items[num] = t2;
		}

		num = items.IndexOf(t2);
		int num2 = num + 1;
		while (true)
		{
			// After RemoveAt, the search restarts at the same index, which now holds the next
			// element.
			num2 = items.IndexOf(t2, num2);
			if (num2 == -1 || num2 == items.Count)
			{
				break;
			}

			if (num2 != num)
			{
				items.RemoveAt(num2);
			}
		}

		return true;
	}

	public IEnumerator<T> GetEnumerator()
	{
		return items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
