/*
 * Keeps a list of GridCursor items that is sorted lazily: Append and InsertFirst clear isSorted,
 * and a later Reset, Prepare or EnsureSorted sorts with the ComparerFactory comparer picked by
 * sortKey and useAltComparer. The instance is its own enumerator, so each foreach re-sorts and
 * restarts one shared list enumerator, and MoveNext skips cursors whose node reports true from
 * __n721230befda39485b54a876d. Prepare opens a second path, wrapping a fresh enumeration in a
 * GroupedCursor that the other ChainEnumerator members read. A key change, or RetainOnly removing
 * items, drops both enumerators.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

internal sealed class SortedItems : IEnumerator<GridCursor>, IEnumerator, IDisposable, IEnumerable<GridCursor>, IEnumerable, ChainEnumerator
{
	private GroupedCursor groupedCursor;

	private IEnumerator<GridCursor> enumerator;

	private SortKey sortKey;

	private bool useAltComparer;

	private bool isSorted;

	private readonly List<GridCursor> items = new List<GridCursor>();

	internal SortedItems()
	{
		isSorted = false;
	}

	internal SortedItems(SortKey key, bool alt)
	{
		sortKey = key;
		useAltComparer = alt;
		isSorted = false;
	}

	internal void ClearAll()
	{
		isSorted = false;
		items.Clear();
	}

	/// <summary>
	/// Empty, so the shared enumerator state survives the Dispose that ends each foreach.
	/// </summary>
	public void Dispose()
	{
	}

	internal bool HasVblItem()
	{
		foreach (GridCursor item in (IEnumerable<GridCursor>)this)
		{
			if (item.GetCurrent() is TextLineLayout3)
			{
				return true;
			}
		}
		return false;
	}

	internal double AverageScore(PathNode2 node)
	{
		double num = 0.0;
		float num2 = 0f;
		// Only yielded items count, so flagged nodes are left out of both sum and count: gaps 2
		// and 4 average to 3, and nothing yielded gives positive infinity.
		foreach (GridCursor item in (IEnumerable<GridCursor>)this)
		{
			num2 += 1f;
			num += LayoutMath.VerticalGapBetween(item.GetCurrent(), node);
		}
		if (num2 != 0f)
		{
			return num / (double)num2;
		}
		return double.PositiveInfinity;
	}

	internal bool IsEmpty()
	{
		return items.Count == 0;
	}

	internal void RefreshAll()
	{
		foreach (GridCursor item in (IEnumerable<GridCursor>)this)
		{
			item.ClearCurrent();
		}
	}

	internal void Append(GridCursor cursor)
	{
		items.Add(cursor);
		isSorted = false;
	}

	internal void Remove(SortedItems other)
	{
		// Walks backward so RemoveAt never shifts an index that is still to be visited.
		for (int num = items.Count - 1; num >= 0; num--)
		{
			if (other.Contains(items[num]))
			{
				items.RemoveAt(num);
			}
		}
	}

	internal void Remove(GridCursor cursor)
	{
		for (int i = 0; i < items.Count; i++)
		{
			// Only the first cursor that matches by IsSameAs is removed.
			if (items[i].IsSameAs(cursor))
			{
				items.RemoveAt(i);
				break;
			}
		}
	}

	internal void RemoveAtIndex(int index)
	{
		items.RemoveAt(index);
	}

	internal RectangleF GetUnionBounds()
	{
		RectangleF result = new RectangleF(0f, 0f, 0f, 0f);
		int num = 0;
		for (int i = 0; i < ItemCount(); i++)
		{
			PathNode2 firstNode = this[i].GetCurrent();
			// Seeds the result from the first unflagged node rather than the zero rectangle,
			// because Union with that rectangle would stretch the box to the origin. Bounds
			// (10,10,5,5) and (20,0,5,5) give (10,0,15,15), and with no unflagged node the zero
			// rectangle comes back.
			if (!firstNode.__n721230befda39485b54a876d())
			{
				result = firstNode.GetBounds2();
				num = i + 1;
				break;
			}
		}
		for (int j = num; j < ItemCount(); j++)
		{
			PathNode2 nextNode = this[j].GetCurrent();
			if (!nextNode.__n721230befda39485b54a876d())
			{
				result = RectangleF.Union(result, nextNode.GetBounds2());
			}
		}
		return result;
	}

	internal void InsertFirst(GridCursor cursor)
	{
		items.Insert(0, cursor);
		isSorted = false;
	}

	internal bool Contains(GridCursor cursor)
	{
		foreach (GridCursor item in items)
		{
			if (item.IsSameAs(cursor))
			{
				return true;
			}
		}
		return false;
	}

	internal bool AllDone()
	{
		// An empty list counts as all done.
		for (int i = 0; i < ItemCount(); i++)
		{
			if (!this[i].HasCurrent())
			{
				return false;
			}
		}
		return true;
	}

	internal void RetainOnly(SortedItems other)
	{
		bool flag = false;
		for (int num = items.Count - 1; num >= 0; num--)
		{
			if (!other.Contains(items[num]))
			{
				items.RemoveAt(num);
				flag = true;
			}
		}
		// Enumerators are dropped only when something was actually removed.
		if (flag)
		{
			enumerator = null;
			groupedCursor = null;
		}
	}

	internal bool TryAdd(SortedItems other)
	{
		if (other == null)
		{
			return false;
		}
		bool flag = false;
		foreach (GridCursor item in other)
		{
			// Returns true when at least one cursor was new. The other list is walked by foreach,
			// so it is sorted first and its flagged cursors are never added.
			flag |= TryAdd(item);
		}
		return flag;
	}

	internal bool TryAdd(GridCursor cursor)
	{
		if (!Contains(cursor))
		{
			Append(cursor);
			return true;
		}
		return false;
	}

	public IEnumerator<GridCursor> GetEnumerator()
	{
		((IEnumerator)this).Reset();
		enumerator = items.GetEnumerator();
		enumerator.Reset();
		return this;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	internal ChainEnumerator Prepare()
	{
		((ChainEnumerator)this).__n6a61e63bdcfac55b5bff10f0();
		return this;
	}

	public void Reset()
	{
		EnsureSorted();
		enumerator = items.GetEnumerator();
		enumerator.Reset();
	}

	void ChainEnumerator.__n6a61e63bdcfac55b5bff10f0()
	{
		// Always sorts with the default key, keeping only the current comparer choice.
		EnsureSorted(default(SortKey), useAltComparer);
		groupedCursor = new GroupedCursor(GetEnumerator());
	}

	public bool MoveNext()
	{
		bool result;
		while (true)
		{
			result = enumerator.MoveNext();
			GridCursor current = enumerator.Current;
			if (result)
			{
				// ClearIfUnused runs on every cursor, including the ones that end up skipped.
				current.ClearIfUnused();
				if (!current.GetCurrent().__n721230befda39485b54a876d())
				{
					return true;
				}
				continue;
			}
			break;
		}
		return false;
	}

	bool ChainEnumerator.__n82cdbe1abd5a4fb55d2d0c89()
	{
		return groupedCursor.LoadNextGroup();
	}

	bool ChainEnumerator.__n551f61d6c4e80beb1aa5af4e()
	{
		return groupedCursor.DequeueItem();
	}

	internal void EnsureSorted(SortKey key, bool alt)
	{
		// Re-sorts only when the list is unsorted or the key or comparer choice changed, and
		// clears both enumerators because the order they walk may change.
		if (!isSorted || sortKey != key || useAltComparer != alt)
		{
			sortKey = key;
			useAltComparer = alt;
			enumerator = null;
			groupedCursor = null;
			isSorted = false;
			EnsureSorted();
		}
	}

	internal void EnsureSorted(SortKey key)
	{
		EnsureSorted(key, alt: false);
	}

	internal void EnsureSorted()
	{
		if (isSorted)
		{
			return;
		}
		// Fewer than two items count as sorted without asking for a comparer.
		if (items.Count < 2)
		{
			isSorted = true;
			return;
		}
		IComparer<GridCursor> comparer = ((!useAltComparer) ? ComparerFactory.ComparerFor(sortKey) : ComparerFactory.ComparerForAlt(sortKey));
		try
		{
			// If Sort throws, the exception is swallowed and isSorted stays false, so the next
			// call tries again.
			items.Sort(comparer);
			isSorted = true;
		}
		catch (Exception)
		{
		}
	}

	public GridCursor Current
	{
		get
		{
			return enumerator.Current;
		}
	}

	object IEnumerator.Current
	{
		get
		{
			return Current;
		}
	}

	GridCursor ChainEnumerator.__n3c0e3aaa31a42b2d01359619()
	{
		return groupedCursor.GetCurrent();
	}

	internal int ItemCount()
	{
		return items.Count;
	}

	internal GridCursor this[int index]
	{
		get
		{
			// Indexes out of range, whether negative or too large, return null instead of
			// throwing.
			if (index < ItemCount())
			{
				if (index < 0)
				{
					return null;
				}
				return items[index];
			}
			return null;
		}
	}
}
