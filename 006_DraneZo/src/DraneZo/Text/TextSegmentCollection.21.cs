using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text;
/// <summary>
/// Represents a collection of text segments.
/// </summary>
public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
{
	internal sealed class SegmentEventArgs : System.EventArgs
	{
		public readonly TextSegment Segment;

		public SegmentEventArgs(TextSegment segment)
		{
			Segment = segment;
		}
	}

	private sealed class SegmentEnumerator : System.Collections.Generic.IEnumerator<TextSegment>, System.Collections.IEnumerator, System.IDisposable
	{
		private System.Collections.Generic.IEnumerator<TextSegment> inner;

		private int position;

		public SegmentEnumerator(System.Collections.Generic.List<TextSegment> list)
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

		object System.Collections.IEnumerator.Current => inner.Current;

		public TextSegment Current => inner.Current;

		public void Dispose()
		{
		}
	}

	internal delegate void SegmentEventHandler(object sender, TextSegmentCollection.SegmentEventArgs e);

	private SegmentEventHandler added;

	private SegmentEventHandler removed;

	private List<TextSegment> segments = new List<TextSegment>();

	/// <summary>
	/// This class never takes this lock itself; callers who share the collection across threads
	/// must lock SyncRoot.
	/// </summary>
	private readonly object syncRoot = new object();

	/// <summary>
	/// Gets the number of text segments in the collection.
	/// </summary>
	public int Count
	{
		get
		{
			return segments.Count;
		}
	}

	/// <summary>
	/// Gets an object that can be used to synchronize access to the collection.
	/// </summary>
	public object SyncRoot
	{
		get
		{
			return syncRoot;
		}
	}

	/// <summary>
	/// Gets a value indicating whether access to the collection is synchronized (thread safe).
	/// </summary>
	public bool IsSynchronized => false;

	/// <summary>
	/// Gets a value indicating whether the collection is read-only.
	/// </summary>
	public bool IsReadOnly => false;

	internal TextSegmentCollection()
	{
	}

	/// <summary>
	/// Adds a text segment to the collection.
	/// </summary>
	public void Add(TextSegment segment)
	{
		segments.Add(segment);
		if (added != null)
		{
			added(this, new SegmentEventArgs(segment));
		}
	}

	/// <summary>
	/// Lock-free subscribe: CompareExchange stores the combined delegate only if the field still
	/// holds the value read. Otherwise the loop retries with the newer value, so a concurrent
	/// change is not lost. The other three handler methods follow the same pattern.
	/// </summary>
	internal void AddAddedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = added;
		SegmentEventHandler previous;
		do
		{
			previous = current;
			SegmentEventHandler value = (SegmentEventHandler)System.Delegate.Combine(previous, handler);
			current = System.Threading.Interlocked.CompareExchange(ref added, value, previous);
		}
		while (current != previous);
	}

	internal void RemoveAddedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = added;
		SegmentEventHandler previous;
		do
		{
			previous = current;
			SegmentEventHandler value = (SegmentEventHandler)System.Delegate.Remove(previous, handler);
			current = System.Threading.Interlocked.CompareExchange(ref added, value, previous);
		}
		while (current != previous);
	}

	internal void AddRemovedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = removed;
		SegmentEventHandler previous;
		do
		{
			previous = current;
			SegmentEventHandler value = (SegmentEventHandler)System.Delegate.Combine(previous, handler);
			current = System.Threading.Interlocked.CompareExchange(ref removed, value, previous);
		}
		while (current != previous);
	}

	internal void RemoveRemovedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = removed;
		SegmentEventHandler previous;
		do
		{
			previous = current;
			SegmentEventHandler value = (SegmentEventHandler)System.Delegate.Remove(previous, handler);
			current = System.Threading.Interlocked.CompareExchange(ref removed, value, previous);
		}
		while (current != previous);
	}

	internal void RemoveAt(int index)
	{
		// Index is one-based, so index 1 reads segments[0]. hcyf runs while the segment is still
		// in the list, before the removed handlers see it.
		TextSegment textSegment = segments[index - 1];
		textSegment.hcyf();
		segments.Remove(textSegment);
		if (removed != null)
		{
			removed(this, new SegmentEventArgs(textSegment));
		}
	}

	/// <summary>
	/// Unlike RemoveAt, this skips hcyf and raises no removed event.
	/// </summary>
	internal void RemoveAtQuietly(int index)
	{
		TextSegment item = segments[index - 1];
		segments.Remove(item);
	}

	internal bool RemoveQuietly(TextSegment segment)
	{
		if (segments.Contains(segment))
		{
			// IndexOf is zero-based and RemoveAtQuietly is one-based, hence the +1. Only the first
			// equal entry is removed when duplicates exist.
			RemoveAtQuietly(segments.IndexOf(segment) + 1);
			return true;
		}
		return false;
	}

	internal void Insert(int index, TextSegment segment)
	{
		// A null segment is ignored, with no insertion and no event.
		if (segment == null)
		{
			return;
		}
		// One-based position: index 1 inserts at the front and Count + 1 appends.
		segments.Insert(index - 1, segment);
		if (added != null)
		{
			added(this, new SegmentEventArgs(segment));
		}
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return new SegmentEnumerator(segments);
	}

	/// <summary>
	/// Gets the enumerator for the collection.
	/// </summary>
	public IEnumerator<TextSegment> GetEnumerator()
	{
		return new SegmentEnumerator(segments);
	}

	/// <summary>
	/// Copies the text segments to the specified array, starting at the specified index of the collection.
	/// </summary>
	public void CopyTo(TextSegment[] array, int index)
	{
		foreach (TextSegment item in GetSegments())
		{
			// The target position starts at index and advances per segment. SetValue throws if the
			// array is too short.
			array.SetValue(item, index++);
			if (item.hcyr() != null)
			{
				_ = item.hcyr();
			}
		}
	}

	internal void CopySegmentsTo(TextSegment[] array, int index)
	{
		foreach (TextSegment item in GetSegments())
		{
			array.SetValue(item, index++);
			if (item.hcyr() != null)
			{
				_ = item.hcyr();
			}
		}
	}

	/// <summary>
	/// Gets the text segment at the specified index.
	/// </summary>
	public TextSegment this[int index]
	{
		get
		{
			// Valid indexes are 1 to Count, so 0 throws even on a non-empty collection.
			if (index <= 0 || index > segments.Count)
			{
				throw new System.IndexOutOfRangeException("The specified value is expected between 1 and Count");
			}
			return segments[index - 1];
		}
	}

	internal IEnumerable<TextSegment> GetSegments()
	{
		// Returns the live list, not a copy, so callers see later changes.
		return segments;
	}

	internal TextSegment GetAt(int index)
	{
		if (index <= 0 || index > segments.Count)
		{
			throw new System.IndexOutOfRangeException("The specified value is expected between 1 and Count");
		}
		return segments[index - 1];
	}

	/// <summary>
	/// Clears the collection.
	/// </summary>
	public void Clear()
	{
		// Raises no removed event and does not call hcyf.
		segments.Clear();
	}

	/// <summary>
	/// Checks if the collection contains the specified text segment.
	/// </summary>
	public bool Contains(TextSegment item)
	{
		return segments.Contains(item);
	}

	/// <summary>
	/// Removes the specified segment from the collection.
	/// </summary>
	public bool Remove(TextSegment item)
	{
		if (segments.Contains(item))
		{
			// The +1 turns the zero-based IndexOf result into the one-based index RemoveAt
			// expects.
			RemoveAt(segments.IndexOf(item) + 1);
			return true;
		}
		return false;
	}
}
