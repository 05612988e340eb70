/*
 * Keeps an ordered list of TextSegment objects that callers address by a 1-based index, and
 * exposes it as a standard collection. Add and InsertAt raise the itemAdded handlers. RemoveAt,
 * and Remove through it, raise the itemRemoved handlers. Handlers are attached and detached with
 * lock-free compare-and-swap loops. Remove and RemoveAt call ApplyEditOptions on a segment before
 * taking it out, while RemoveFromList and TryRemoveSegment take it out without that call or any
 * event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text;

public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
{
	/// <summary>
	/// Carries the segment that was added or removed to the collection's handlers.
	/// </summary>
	internal sealed class SegmentEventArgs : EventArgs
	{
		public readonly TextSegment Segment;

		public SegmentEventArgs(TextSegment segment)
		{
			Segment = segment;
		}
	}

	private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IDisposable, IEnumerator
	{
		private IEnumerator<TextSegment> inner;

		private int position;

		object IEnumerator.Current => inner.Current;

		public TextSegment Current => inner.Current;

		public SegmentEnumerator(List<TextSegment> list)
		{
			inner = list.GetEnumerator();
		}

		public bool MoveNext()
		{
			position++;
			return inner.MoveNext();
		}

		public void Reset()
		{
			inner.Reset();
			position = 0;
		}

		public void Dispose()
		{
		}
	}

	internal delegate void SegmentEventHandler(object sender, SegmentEventArgs e);

	private SegmentEventHandler itemAdded;

	private SegmentEventHandler itemRemoved;

	/// <summary>
	/// Stored positions are 0-based, while every index argument in this class is 1-based and has 1
	/// subtracted before use.
	/// </summary>
	private List<TextSegment> segments = new List<TextSegment>();

	private readonly object syncRoot = new object();

	public int Count => segments.Count;

	public object SyncRoot => syncRoot;

	public bool IsSynchronized => false;

	public bool IsReadOnly => false;

	public TextSegment this[int index]
	{
		get
		{
			// Valid indexes run from 1 to Count: with three segments, index 1 reads segments[0]
			// and index 3 reads segments[2], while 0 or 4 throws.
			if (index > 0 && index <= segments.Count)
			{
				return segments[index - 1];
			}
			throw new IndexOutOfRangeException(StringDecryptor.fnyf(-1480136555));
		}
	}

	internal TextSegmentCollection()
	{
	}

	/// <summary>
	/// Builds a combined delegate from the value just read, then swaps it in only if the field
	/// still holds that value. If another thread changed the field in between, CompareExchange
	/// returns the newer value and the loop retries with it, so concurrent subscriptions are not
	/// lost.
	/// </summary>
	internal void AddItemAddedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = itemAdded;
		while (true)
		{
			SegmentEventHandler expected = current;
			SegmentEventHandler value = (SegmentEventHandler)Delegate.Combine(expected, handler);
			SegmentEventHandler actual = Interlocked.CompareExchange(ref itemAdded, value, expected);
			if (actual == expected)
			{
				break;
			}
			current = actual;
		}
	}

	/// <summary>
	/// Uses the same retry loop with Delegate.Remove, which leaves the delegate as it was if the
	/// handler was never added.
	/// </summary>
	internal void RemoveItemAddedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = itemAdded;
		while (true)
		{
			SegmentEventHandler expected = current;
			SegmentEventHandler value = (SegmentEventHandler)Delegate.Remove(expected, handler);
			SegmentEventHandler actual = Interlocked.CompareExchange(ref itemAdded, value, expected);
			if (actual == expected)
			{
				break;
			}
			current = actual;
		}
	}

	/// <summary>
	/// Uses the same compare-and-swap pattern as AddItemAddedHandler, on the removal handlers.
	/// </summary>
	internal void AddItemRemovedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = itemRemoved;
		while (true)
		{
			SegmentEventHandler expected = current;
			SegmentEventHandler value = (SegmentEventHandler)Delegate.Combine(expected, handler);
			SegmentEventHandler actual = Interlocked.CompareExchange(ref itemRemoved, value, expected);
			if (actual == expected)
			{
				break;
			}
			current = actual;
		}
	}

	internal void RemoveItemRemovedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = itemRemoved;
		while (true)
		{
			SegmentEventHandler expected = current;
			SegmentEventHandler value = (SegmentEventHandler)Delegate.Remove(expected, handler);
			SegmentEventHandler actual = Interlocked.CompareExchange(ref itemRemoved, value, expected);
			if (actual == expected)
			{
				break;
			}
			current = actual;
		}
	}

	/// <summary>
	/// Returns the backing list itself, not a copy, so callers see later changes.
	/// </summary>
	internal IEnumerable<TextSegment> GetSegmentList()
	{
		return segments;
	}

	/// <summary>
	/// The list is not checked first, so the same segment can be added twice. The handlers run
	/// after the append.
	/// </summary>
	public void Add(TextSegment segment)
	{
		segments.Add(segment);
		if (itemAdded != null)
		{
			itemAdded(this, new SegmentEventArgs(segment));
		}
	}

	/// <summary>
	/// ApplyEditOptions runs while the segment is still in the list. Handlers are raised only after
	/// it is gone.
	/// </summary>
	internal void RemoveAt(int index)
	{
		TextSegment textSegment = segments[index - 1];
		textSegment.ApplyEditOptions();
		segments.Remove(textSegment);
		if (itemRemoved != null)
		{
			itemRemoved(this, new SegmentEventArgs(textSegment));
		}
	}

	/// <summary>
	/// Takes the segment out silently, with no ApplyEditOptions call and no event.
	/// </summary>
	internal void RemoveFromList(int index)
	{
		TextSegment item = segments[index - 1];
		segments.Remove(item);
	}

	internal bool TryRemoveSegment(TextSegment segment)
	{
		if (segments.Contains(segment))
		{
			// IndexOf gives a 0-based position, so +1 converts it to the 1-based index that
			// RemoveFromList expects. For example, position 0 becomes index 1, which reads
			// segments[0].
			RemoveFromList(segments.IndexOf(segment) + 1);
			return true;
		}
		return false;
	}

	internal void InsertAt(int index, TextSegment segment)
	{
		// A null segment is ignored with no event.
		if (segment == null)
		{
			return;
		}
		// Index 1 inserts at the front, and Count+1 appends at the end.
		segments.Insert(index - 1, segment);
		if (itemAdded != null)
		{
			itemAdded(this, new SegmentEventArgs(segment));
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return new SegmentEnumerator(segments);
	}

	public IEnumerator<TextSegment> GetEnumerator()
	{
		return new SegmentEnumerator(segments);
	}

	/// <summary>
	/// Writes segments in list order starting at index, so the array needs Count free slots from
	/// there or SetValue throws.
	/// </summary>
	public void CopyTo(TextSegment[] array, int index)
	{
		foreach (TextSegment textSegment in GetSegmentList())
		{
			array.SetValue(textSegment, index);
			index++;
			if (textSegment.GetFontSet() != null)
			{
				textSegment.GetFontSet();
			}
		}
	}

	internal void CopyToArray(TextSegment[] array, int index)
	{
		foreach (TextSegment current in GetSegmentList())
		{
			array.SetValue(current, index);
			index++;
			if (current.GetFontSet() != null)
			{
				current.GetFontSet();
			}
		}
	}

	public void Clear()
	{
		// Unlike Remove, this empties the list without ApplyEditOptions or removal events.
		segments.Clear();
	}

	public bool Contains(TextSegment item)
	{
		return segments.Contains(item);
	}

	public bool Remove(TextSegment item)
	{
		if (segments.Contains(item))
		{
			RemoveAt(segments.IndexOf(item) + 1);
			return true;
		}
		return false;
	}

	internal TextSegment GetAt(int index)
	{
		// Performs the same 1-to-Count check as the indexer, split into two tests.
		if (index > 0)
		{
			if (index <= segments.Count)
			{
				return segments[index - 1];
			}
			throw new IndexOutOfRangeException(StringDecryptor.fnyf(-1480136555));
		}
		throw new IndexOutOfRangeException(StringDecryptor.fnyf(-1480136555));
	}
}
