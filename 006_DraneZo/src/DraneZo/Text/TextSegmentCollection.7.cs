/*
 * Holds an ordered list of text segments and exposes it through 1-based positions, so position 1
 * is the first segment. Add and InsertAt raise the added event, and Remove and RemoveAtNotify
 * raise the removed event. The silent removals and Clear change the list without notifying anyone.
 * Handlers are attached and detached with lock-free compare-and-swap loops, so they can be changed
 * from several threads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text;

public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
{
	internal delegate void SegmentChangedHandler(object sender, SegmentEventArgs args);

	internal sealed class SegmentEventArgs : EventArgs
	{
		public readonly TextSegment Segment;

		public SegmentEventArgs(TextSegment segment)
		{
			this.Segment = segment;
		}
	}

	/// <summary>
	/// Wraps the list's own enumerator, so changing the collection during a foreach makes the next
	/// MoveNext throw InvalidOperationException.
	/// </summary>
	private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IDisposable, IEnumerator
	{
		private IEnumerator<TextSegment> inner;

		private int position;

		public TextSegment Current => inner.Current;

		object IEnumerator.Current => inner.Current;

		public SegmentEnumerator(List<TextSegment> segments)
		{
			inner = segments.GetEnumerator();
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

	private SegmentChangedHandler segmentAdded;

	private SegmentChangedHandler segmentRemoved;

	private List<TextSegment> segments = new List<TextSegment>();

	private readonly object syncRoot = new object();

	public int Count => segments.Count;

	public object SyncRoot => syncRoot;

	public bool IsSynchronized => false;

	public bool IsReadOnly => false;

	/// <summary>
	/// Read-only 1-based access: with three segments, index 1 returns segments[0] and index 3
	/// returns segments[2]. Index 0 or 4 throws.
	/// </summary>
	public TextSegment this[int index]
	{
		get
		{
			if (index > 0 && index <= segments.Count)
			{
				return segments[index - 1];
			}
			throw new IndexOutOfRangeException("Specified index is out of range");
		}
	}

	internal TextSegmentCollection()
	{
	}

	/// <summary>
	/// Builds a new combined delegate and swaps it in only if the field still holds the value read.
	/// If another thread changed it first, CompareExchange returns that newer value and the loop
	/// retries against it.
	/// </summary>
	internal void SubscribeAdded(SegmentChangedHandler handler)
	{
		SegmentChangedHandler current = segmentAdded;
		SegmentChangedHandler previous;
		do
		{
			previous = current;
			SegmentChangedHandler combined = (SegmentChangedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref segmentAdded, combined, previous);
		}
		while (current != previous);
	}

	internal void UnsubscribeAdded(SegmentChangedHandler handler)
	{
		SegmentChangedHandler current = segmentAdded;
		SegmentChangedHandler previous;
		do
		{
			previous = current;
			SegmentChangedHandler combined = (SegmentChangedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref segmentAdded, combined, previous);
		}
		while (current != previous);
	}

	internal void SubscribeRemoved(SegmentChangedHandler handler)
	{
		SegmentChangedHandler current = segmentRemoved;
		SegmentChangedHandler previous;
		do
		{
			previous = current;
			SegmentChangedHandler combined = (SegmentChangedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref segmentRemoved, combined, previous);
		}
		while (current != previous);
	}

	internal void UnsubscribeRemoved(SegmentChangedHandler handler)
	{
		SegmentChangedHandler current = segmentRemoved;
		SegmentChangedHandler previous;
		do
		{
			previous = current;
			SegmentChangedHandler combined = (SegmentChangedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref segmentRemoved, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Returns the backing list itself, so callers see later changes.
	/// </summary>
	internal IEnumerable<TextSegment> GetSegments()
	{
		return segments;
	}

	/// <summary>
	/// Appends to the end, then notifies added handlers with the new segment.
	/// </summary>
	public void Add(TextSegment segment)
	{
		segments.Add(segment);
		if (segmentAdded != null)
		{
			segmentAdded(this, new SegmentEventArgs(segment));
		}
	}

	/// <summary>
	/// Commits the segment to its fragment before removing it and before handlers run. List.Remove
	/// drops the first equal item, which is the earliest copy if the list holds duplicates.
	/// </summary>
	internal void RemoveAtNotify(int index)
	{
		TextSegment textSegment = segments[index - 1];
		textSegment.CommitToFragment();
		segments.Remove(textSegment);
		if (segmentRemoved != null)
		{
			segmentRemoved(this, new SegmentEventArgs(textSegment));
		}
	}

	/// <summary>
	/// Drops the segment without committing it and without raising any event.
	/// </summary>
	internal void RemoveAtSilently(int index)
	{
		TextSegment item = segments[index - 1];
		segments.Remove(item);
	}

	internal bool RemoveSilently(TextSegment segment)
	{
		if (segments.Contains(segment))
		{
			// IndexOf is 0-based, so adding one turns it into the 1-based position that
			// RemoveAtSilently expects.
			RemoveAtSilently(segments.IndexOf(segment) + 1);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Ignores a null segment. Index 1 inserts at the front, and Count + 1 appends.
	/// </summary>
	internal void InsertAt(int index, TextSegment segment)
	{
		if (segment == null)
		{
			return;
		}
		segments.Insert(index - 1, segment);
		if (segmentAdded != null)
		{
			segmentAdded(this, new SegmentEventArgs(segment));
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
	/// Writes segments in list order into consecutive slots, starting at index.
	/// </summary>
	public void CopyTo(TextSegment[] array, int index)
	{
		TextSegment textSegment = default(TextSegment);
		foreach (TextSegment item in GetSegments())
		{
			textSegment = item;
			array.SetValue(textSegment, index);
			index++;
			if (textSegment.GetStyleCache() != null)
			{
				textSegment.GetStyleCache();
			}
		}
	}

	internal void CopyItemsTo(TextSegment[] array, int index)
	{
		TextSegment textSegment = default(TextSegment);
		foreach (TextSegment item in GetSegments())
		{
			textSegment = item;
			array.SetValue(textSegment, index);
			index++;
			if (textSegment.GetStyleCache() != null)
			{
				textSegment.GetStyleCache();
			}
		}
	}

	internal TextSegment GetAt(int index)
	{
		if (index <= 0 || index > segments.Count)
		{
			throw new IndexOutOfRangeException("Specified index is out of range");
		}
		return segments[index - 1];
	}

	/// <summary>
	/// Empties the list without raising removed events or committing segments.
	/// </summary>
	public void Clear()
	{
		segments.Clear();
	}

	public bool Contains(TextSegment item)
	{
		return segments.Contains(item);
	}

	/// <summary>
	/// Goes through RemoveAtNotify, so the segment is committed and removed handlers run. It
	/// returns false if the item is absent.
	/// </summary>
	public bool Remove(TextSegment item)
	{
		if (segments.Contains(item))
		{
			RemoveAtNotify(segments.IndexOf(item) + 1);
			return true;
		}
		return false;
	}
}
