/*
 * Holds annotation items in an ArrayList and serves as its own enumerator and cursor, so
 * enumeration and cursor state live on the list itself. Enumeration sorts the items on demand by
 * the current sort mode and direction, skips popup annotations and calls Prepare on each item it
 * passes. Adding or inserting marks the list unsorted. Re-sorting or a pruning RetainOnly drops
 * the live enumerator and cursor.
 */
using System;
using System.Collections;
using System.Drawing;

/// <summary>
/// A sortable list of annotation items that skips popup annotations while enumerating.
/// </summary>
internal sealed class AnnotationList : IEnumerator, IEnumerable, ICursor
{
	private ArrayList items;
	private ListCursor cursor;
	/// <summary>
	/// Set by IEnumerator.Reset; MoveNext and Current rely on it, so enumeration must start through
	/// GetEnumerator.
	/// </summary>
	private IEnumerator enumerator;
	private SortMode sortMode;
	private bool reverse;
	/// <summary>
	/// Removals keep relative order, so only Add and Insert clear this flag.
	/// </summary>
	private bool isSorted;

	internal AnnotationList()
	{
		items = new ArrayList();
		isSorted = false;
	}

	internal AnnotationList(SortMode sortMode, bool reverse)
	{
		items = new ArrayList();
		this.sortMode = sortMode;
		this.reverse = reverse;
		isSorted = false;
	}

	internal void Clear()
	{
		isSorted = false;
		items.Clear();
	}

	internal bool ContainsContainerAnnotation()
	{
		bool found = false;
		// foreach uses this list's shared enumerator, so popup items are skipped here too.
		foreach (AnnotationItem item in this)
		{
			if (item.GetAnnotation() is ContainerAnnotation)
			{
				found = true;
				break;
			}
		}

		return found;
	}

	/// <summary>
	/// Averages only non-popup items. Measures 2 and 4 give 6 / 2 = 3. With no countable items it
	/// returns positive infinity, not a division by zero.
	/// </summary>
	internal double AverageMetric(MetricFunction metric)
	{
		float count;
		double total = 0d;
		count = 0f;
		foreach (AnnotationItem item in this)
		{
			count++;
			total += Metrics.Measure(item.GetAnnotation(), metric);
		}

		if (count != 0f)
		{
			return total / count;
		}

		return double.PositiveInfinity;
	}

	public IEnumerator GetEnumerator()
	{
		// Casting to IEnumerator selects the explicit IEnumerator.Reset, which sorts and creates a
		// fresh enumerator.
		IEnumerator self = this;
		self.Reset();
		enumerator.Reset();
		return self;
	}

	internal ICursor GetCursor()
	{
		ICursor self = this;
		// Selects ICursor.Reset, which resets the sort mode and builds a new cursor.
		self.Reset();
		return self;
	}

	internal bool IsEmpty()
	{
		return items.Count == 0;
	}

	internal void ReleaseAll()
	{
		foreach (AnnotationItem item in this)
		{
			item.Release();
		}
	}

	internal void Add(AnnotationItem item)
	{
		items.Add(item);
		isSorted = false;
	}

	internal void AddRange(AnnotationList list)
	{
		for (int index = list.Count() - 1; index >= 0; index--)
		{
			Remove((AnnotationItem)list.items[index]);
		}
	}

	internal void Remove(AnnotationItem item)
	{
		int index = items.IndexOf(item);
		if (index != -1)
		{
			items.RemoveAt(index);
		}
	}

	internal void RemoveAt(int index)
	{
		items.RemoveAt(index);
	}

	internal RectangleF GetBounds()
	{
		RectangleF bounds;
		bounds = default(RectangleF);
		for (int index = 0; index < Count(); index++)
		{
			if (!(this[index].GetAnnotation() is PopupAnnotation))
			{
				// RectangleF.IsEmpty is true when width or height is not positive, so a zero-sized
				// first box is replaced rather than unioned.
				if (bounds.IsEmpty)
				{
					bounds = this[index].GetAnnotation().GetBounds();
				}
				else
				{
					bounds = RectangleF.Union(bounds, this[index].GetAnnotation().GetBounds());
				}
			}
		}

		return bounds;
	}

	internal void Insert(AnnotationItem item)
	{
		items.Insert(0, item);
		isSorted = false;
	}

	internal bool Contains(AnnotationItem item)
	{
		return items.Contains(item);
	}

	internal bool AllComplete()
	{
		bool complete = true;
		for (int index = 0; index < Count(); index++)
		{
			if (!this[index].IsComplete())
			{
				complete = false;
				break;
			}
		}

		return complete;
	}

	internal void RetainOnly(AnnotationList list)
	{
		bool changed = false;
		// Walks backwards so RemoveAt does not shift indices still to be visited.
		for (int index = items.Count - 1; index >= 0; index--)
		{
			if (!list.items.Contains(this[index]))
			{
				items.RemoveAt(index);
				changed = true;
			}
		}

		if (changed)
		{
			enumerator = null;
			cursor = null;
		}
	}

	internal bool MergeFrom(AnnotationList list)
	{
		if (list == null)
		{
			return false;
		}

		bool changed = false;
		for (int index = 0; index < list.items.Count; index++)
		{
			// Items already present are skipped, so repeated merges never duplicate entries.
			if (!items.Contains(list[index]))
			{
				Add(list[index]);
				changed = true;
			}
		}

		return changed;
	}

	internal bool TryAdd(AnnotationItem item)
	{
		if (!items.Contains(item))
		{
			Add(item);
			return true;
		}

		return false;
	}

	void IEnumerator.Reset()
	{
		EnsureSorted();
		enumerator = items.GetEnumerator();
		enumerator.Reset();
	}

	void ICursor.Reset()
	{
		// The sort mode goes back to its default, and items are re-sorted if they were sorted in
		// another mode.
		SortBy(default(SortMode), reverse);
		cursor = new ListCursor(GetEnumerator());
	}

	bool IEnumerator.MoveNext()
	{
		bool found = false;
		bool moved;
		do
		{
			// Prepare runs on every item reached, popups included, before the popup test.
			moved = enumerator.MoveNext();
			if (moved)
			{
				((AnnotationItem)enumerator.Current).Prepare();
			}

			if (moved && !(((AnnotationItem)enumerator.Current).GetAnnotation() is PopupAnnotation))
			{
				found = true;
				break;
			}
		} while (moved);

		return found;
	}

	bool ICursor.MoveNext()
	{
		return cursor.MoveNext();
	}

	bool ICursor.MovePrevious()
	{
		return cursor.MovePrevious();
	}

	internal void SortBy(SortMode mode, bool reverseOrder)
	{
		// Does nothing when already sorted in the requested mode and direction.
		if (!isSorted || sortMode != mode || reverse != reverseOrder)
		{
			sortMode = mode;
			reverse = reverseOrder;
			enumerator = null;
			cursor = null;
			isSorted = false;
			EnsureSorted();
		}
	}

	internal void SortBy(SortMode mode)
	{
		SortBy(mode, false);
	}

	internal void EnsureSorted()
	{
		if (!isSorted)
		{
			IComparer comparer;
			if (reverse)
			{
				comparer = SortComparers.GetReverseComparer(sortMode);
			}
			else
			{
				comparer = SortComparers.GetComparer(sortMode);
			}

			try
			{
				// If the comparer throws, the exception is swallowed and isSorted stays false, so
				// the next EnsureSorted tries again.
				items.Sort(comparer);
				isSorted = true;
			}
			catch (Exception)
			{
			}
		}
	}

	object IEnumerator.Current
	{
		get
		{
			return enumerator.Current;
		}
	}

	AnnotationItem ICursor.GetCurrent()
	{
		return cursor.GetCurrent();
	}

	internal int Count()
	{
		return items.Count;
	}

	internal AnnotationItem this[int index]
	{
		get
		{
			// Out-of-range indices give null instead of throwing.
			if (index >= Count() || index < 0)
			{
				return null;
			}

			return (AnnotationItem)items[index];
		}
	}
}
