/*
 * Keeps an ordered list of TextSegment objects that internal callers address by 1-based position,
 * and lets internal subscribers be told when segments are added or removed. Add and InsertAt raise
 * the added handler. Remove and RemoveAtAndNotify call hfib on the segment and then raise the
 * removed handler. The Silently methods and Clear change the list without raising any event.
 * Subscribers are kept in two delegate fields that are updated with lock-free compare-and-swap
 * loops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text;

public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
{
	/// <summary>
	/// Carries the single segment that was added or removed to the handler.
	/// </summary>
	internal sealed class SegmentEventArgs : EventArgs
	{
		public readonly TextSegment Segment;

		public SegmentEventArgs(TextSegment segment)
		{
			Segment = segment;
		}
	}

	internal delegate void CollectionChangedHandler(object sender, SegmentEventArgs e);

	/// <summary>
	/// Forwards MoveNext, Current and Reset to the list's own enumerator, so changing segments
	/// during a foreach still fails the list's version check.
	/// </summary>
	private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IDisposable, IEnumerator
	{
		private IEnumerator<TextSegment> enumerator;

		private int position;

		public SegmentEnumerator(List<TextSegment> list)
		{
			enumerator = list.GetEnumerator();
		}

		public bool MoveNext()
		{
			position++;
			return enumerator.MoveNext();
		}

		public void Reset()
		{
			enumerator.Reset();
			position = 0;
		}

		object IEnumerator.Current => enumerator.Current;

		public TextSegment Current => enumerator.Current;

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Slot 0 here is position 1 in the collection's 1-based indexing.
	/// </summary>
	private List<TextSegment> segments = new List<TextSegment>();

	private readonly object syncRoot = new object();

	private CollectionChangedHandler addedHandler;

	private CollectionChangedHandler removedHandler;

	public int Count => segments.Count;

	public object SyncRoot => syncRoot;

	public bool IsSynchronized => false;

	public bool IsReadOnly => false;

	internal TextSegmentCollection()
	{
	}

	internal void AddAddedHandler(CollectionChangedHandler h)
	{
		CollectionChangedHandler textSegmentEventHandler = addedHandler;
		CollectionChangedHandler textSegmentEventHandler2;
		do
		{
			textSegmentEventHandler2 = textSegmentEventHandler;
			CollectionChangedHandler value = (CollectionChangedHandler)Delegate.Combine(textSegmentEventHandler2, h);
			// The combined delegate is stored only if addedHandler still equals the snapshot.
			// Otherwise another thread changed it in between, so the returned value becomes the
			// new snapshot and the combine is retried.
			textSegmentEventHandler = Interlocked.CompareExchange(ref addedHandler, value, textSegmentEventHandler2);
		}
		while ((object)textSegmentEventHandler != textSegmentEventHandler2);
	}

	internal void RemoveAddedHandler(CollectionChangedHandler h)
	{
		CollectionChangedHandler textSegmentEventHandler = addedHandler;
		CollectionChangedHandler textSegmentEventHandler2;
		do
		{
			textSegmentEventHandler2 = textSegmentEventHandler;
			// This uses the same retry loop, but Delegate.Remove drops the last matching h, and
			// the field becomes null when nothing is left.
			CollectionChangedHandler value = (CollectionChangedHandler)Delegate.Remove(textSegmentEventHandler2, h);
			textSegmentEventHandler = Interlocked.CompareExchange(ref addedHandler, value, textSegmentEventHandler2);
		}
		while ((object)textSegmentEventHandler != textSegmentEventHandler2);
	}

	internal void AddRemovedHandler(CollectionChangedHandler h)
	{
		CollectionChangedHandler textSegmentEventHandler = removedHandler;
		CollectionChangedHandler textSegmentEventHandler2;
		do
		{
			textSegmentEventHandler2 = textSegmentEventHandler;
			CollectionChangedHandler value = (CollectionChangedHandler)Delegate.Combine(textSegmentEventHandler2, h);
			textSegmentEventHandler = Interlocked.CompareExchange(ref removedHandler, value, textSegmentEventHandler2);
		}
		while ((object)textSegmentEventHandler != textSegmentEventHandler2);
	}

	internal void RemoveRemovedHandler(CollectionChangedHandler h)
	{
		CollectionChangedHandler textSegmentEventHandler = removedHandler;
		CollectionChangedHandler textSegmentEventHandler2;
		do
		{
			textSegmentEventHandler2 = textSegmentEventHandler;
			CollectionChangedHandler value = (CollectionChangedHandler)Delegate.Remove(textSegmentEventHandler2, h);
			textSegmentEventHandler = Interlocked.CompareExchange(ref removedHandler, value, textSegmentEventHandler2);
		}
		while ((object)textSegmentEventHandler != textSegmentEventHandler2);
	}

	/// <summary>
	/// Returns the live list rather than a copy, so callers see later changes.
	/// </summary>
	internal IEnumerable<TextSegment> GetSegmentList()
	{
		return segments;
	}

	public void Add(TextSegment segment)
	{
		segments.Add(segment);
		if (addedHandler != null)
		{
			// Handlers run synchronously, after the segment is already in the list.
			addedHandler(this, new SegmentEventArgs(segment));
		}
	}

	internal void RemoveAtAndNotify(int index)
	{
		// The index is 1-based, so index 1 reads segments[0]. hfib is called before the segment
		// leaves the list.
		TextSegment textSegment = segments[index - 1];
		textSegment.hfib();
		segments.Remove(textSegment);
		if (removedHandler != null)
		{
			removedHandler(this, new SegmentEventArgs(textSegment));
		}
	}

	internal void RemoveAtSilently(int index)
	{
		// Uses the same 1-based lookup as the notifying version, without hfib and without an
		// event.
		TextSegment item = segments[index - 1];
		segments.Remove(item);
	}

	internal bool RemoveSilently(TextSegment item)
	{
		if (segments.Contains(item))
		{
			// IndexOf is 0-based, so adding 1 converts it. For example, an item at slot 2 becomes
			// position 3, which reads slot 2 again.
			RemoveAtSilently(segments.IndexOf(item) + 1);
			return true;
		}
		return false;
	}

	internal void InsertAt(int index, TextSegment element)
	{
		// A null element is ignored, with no exception and no event.
		if (element == null)
		{
			return;
		}
		// Index 1 inserts at the front, and index Count+1 appends.
		segments.Insert(index - 1, element);
		if (addedHandler != null)
		{
			addedHandler(this, new SegmentEventArgs(element));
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

	public void CopyTo(TextSegment[] array, int index)
	{
		// Here index is a 0-based array offset, unlike the 1-based positions elsewhere. Items are
		// written in list order starting at array[index].
		foreach (TextSegment item in GetSegmentList())
		{
			array.SetValue(item, index++);
			if (item.hfin() != null)
			{
				item.hfin();
			}
		}
	}

	internal void CopyItemsTo(TextSegment[] array, int index)
	{
		foreach (TextSegment item in GetSegmentList())
		{
			array.SetValue(item, index++);
			if (item.hfin() != null)
			{
				item.hfin();
			}
		}
	}

	public TextSegment this[int index]
	{
		get
		{
			// The valid range is 1..Count. For example, with Count 3, index 3 returns segments[2],
			// while index 0 or 4 throws.
			if (index <= 0 || index > segments.Count)
			{
				throw new IndexOutOfRangeException(StringTable2.GetString2(2121488243));
			}
			return segments[index - 1];
		}
	}

	internal TextSegment GetAt(int index)
	{
		if (index <= 0 || index > segments.Count)
		{
			throw new IndexOutOfRangeException(StringTable2.GetString2(2121488243));
		}
		return segments[index - 1];
	}

	public void Clear()
	{
		// Drops every segment without calling hfib and without raising the removed handler.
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
			// Converts the position the same way as RemoveSilently, but goes through the notifying
			// path.
			RemoveAtAndNotify(segments.IndexOf(item) + 1);
			return true;
		}
		return false;
	}
}
