using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
namespace DraneZo.Text;

/// <summary>
/// Represents a collection of <see cref = "T:DraneZo.Text.TextSegment" /> instances.
/// </summary>
public sealed class TextSegmentCollection : ICollection<TextSegment>
{
	/// <summary>
	/// Wraps the list's own enumerator, so changing the collection during enumeration makes the
	/// next MoveNext throw InvalidOperationException.
	/// </summary>
	private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IEnumerator, IDisposable
	{
		private IEnumerator<TextSegment> inner;

		private int position;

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

		object IEnumerator.Current => inner.Current;

		public TextSegment Current => inner.Current;

		public void Dispose()
		{
		}
	}

	internal sealed class SegmentEventArgs : EventArgs
	{
		public readonly TextSegment Segment;

		public SegmentEventArgs(TextSegment segment)
		{
			Segment = segment;
		}
	}

	/// <summary>
	/// Changed handler of collection.
	/// </summary>
	internal delegate void SegmentEventHandler(object sender, SegmentEventArgs args);

	private SegmentEventHandler addedHandler;

	private SegmentEventHandler removedHandler;

	private List<TextSegment> segments = new List<TextSegment>();

	private readonly object syncRoot = new object();

	/// <summary>
	/// Gets the number of elements contained in the <see cref = "T:DraneZo.Text.TextSegmentCollection" />.
	/// </summary>
	/// <value>
	/// The number of elements contained in the <see cref = "T:DraneZo.Text.TextSegmentCollection" />.
	/// </value>
	public int Count => segments.Count;

	/// <summary>
	/// Gets an object that can be used to synchronize access to the <see cref = "T:DraneZo.Text.TextSegmentCollection" />.
	/// </summary>
	/// <value>
	/// An object that can be used to synchronize access to the <see cref = "T:DraneZo.Text.TextSegmentCollection" />.
	/// </value>
	public object SyncRoot => syncRoot;

	/// <summary>
	/// Gets a value indicating whether access to the <see cref = "T:DraneZo.Text.TextSegmentCollection" /> is synchronized.
	/// </summary>
	/// <value>
	/// Always <see langword = "false" /> (the collection is not inherently thread-safe).
	/// Synchronization is the caller's responsibility; items are stored in an ordinary
	/// <see cref = "T:System.Collections.Generic.List`1" />.
	/// </value>
	public bool IsSynchronized => false;

	/// <summary>
	/// Gets a value indicating whether the <see cref = "T:DraneZo.Text.TextSegmentCollection" /> is read-only.
	/// </summary>
	/// <value>
	/// Always <see langword = "false" /> (segments may be added and removed at any time).
	/// </value>
	public bool IsReadOnly => false;

	/// <summary>
	/// Initializes a new instance of the <see cref = "T:DraneZo.Text.TextSegmentCollection" /> class.
	/// </summary>
	internal TextSegmentCollection()
	{
	}

	/// <summary>
	/// Lock-free subscribe. Delegates are immutable, so Combine builds a new instance.
	/// CompareExchange stores it only if the field still holds the value read; otherwise the loop
	/// retries with the value another thread wrote.
	/// </summary>
	internal void AddAddedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = addedHandler;
		SegmentEventHandler expected;
		do
		{
			expected = current;
			SegmentEventHandler value = (SegmentEventHandler)Delegate.Combine(expected, handler);
			current = Interlocked.CompareExchange(ref addedHandler, value, expected);
		}
		while ((object)current != expected);
	}

	/// <summary>
	/// Same retry scheme as AddAddedHandler. Removing a handler that was never added leaves the
	/// field unchanged.
	/// </summary>
	internal void RemoveAddedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = addedHandler;
		SegmentEventHandler expected;
		do
		{
			expected = current;
			SegmentEventHandler value = (SegmentEventHandler)Delegate.Remove(expected, handler);
			current = Interlocked.CompareExchange(ref addedHandler, value, expected);
		}
		while ((object)current != expected);
	}

	internal void AddRemovedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = removedHandler;
		SegmentEventHandler expected;
		do
		{
			expected = current;
			SegmentEventHandler value = (SegmentEventHandler)Delegate.Combine(expected, handler);
			current = Interlocked.CompareExchange(ref removedHandler, value, expected);
		}
		while ((object)current != expected);
	}

	internal void RemoveRemovedHandler(SegmentEventHandler handler)
	{
		SegmentEventHandler current = removedHandler;
		SegmentEventHandler expected;
		do
		{
			expected = current;
			SegmentEventHandler value = (SegmentEventHandler)Delegate.Remove(expected, handler);
			current = Interlocked.CompareExchange(ref removedHandler, value, expected);
		}
		while ((object)current != expected);
	}

	/// <summary>
	/// Gets the internal access for fast enumeration.
	/// </summary>
	/// <returns>Returns the TextSegments list.</returns>
	internal IEnumerable<TextSegment> GetSegmentList()
	{
		// Returns the backing list itself rather than a copy, so callers see later changes.
		// Modifying it while enumerating the result throws.
		return segments;
	}

	/// <summary>
	/// Adds an item at the end of <see cref="T:DraneZo.Text.TextSegmentCollection" />.
	/// </summary>
	/// <param name="segment">
	/// The segment to add in the collection.
	/// </param>
	public void Add(TextSegment segment)
	{
		// The segment is appended before listeners run, so a handler already finds it in the
		// collection, at position Count.
		segments.Add(segment);
		if (this.addedHandler != null)
		{
			this.addedHandler(this, new SegmentEventArgs(segment));
		}
	}

	/// <summary>
	/// Removes a <see cref="T:DraneZo.Text.TextSegment" /> at a specified index position in the
	/// <see cref="T:DraneZo.Text.TextSegmentCollection" />.
	/// </summary>
	/// <param name="index">
	/// An index position defining the index of the <see cref="T:DraneZo.Text.TextSegment" /> to be removed.
	/// </param>
	/// <exception cref="T:System.ArgumentOutOfRangeException">Index is out of range.</exception>
	internal void RemoveAtIndex(int index)
	{
		TextSegment segment = segments[index - 1];
		// The segment is released before it leaves the list and before removal listeners run.
		segment.ReleasePortion();
		segments.Remove(segment);
		if (this.removedHandler != null)
		{
			this.removedHandler(this, new SegmentEventArgs(segment));
		}
	}

	/// <summary>
	/// Removes a <see cref="T:DraneZo.Text.TextSegment" /> at a specified index position in the
	/// <see cref="T:DraneZo.Text.TextSegmentCollection" />, without releasing it and without notifying
	/// the removal handlers.
	/// </summary>
	/// <param name="index">
	/// An index position defining the index of the <see cref="T:DraneZo.Text.TextSegment" /> to be removed.
	/// </param>
	/// <exception cref="T:System.ArgumentOutOfRangeException">Index is out of range.</exception>
	internal void RemoveAtQuietly(int index)
	{
		// Unlike RemoveAtIndex, the segment is neither released nor reported to listeners.
		TextSegment segment = segments[index - 1];
		segments.Remove(segment);
	}

	/// <summary>
	/// Removes a certain <see cref="T:DraneZo.Text.TextSegment" /> from this
	/// <see cref="T:DraneZo.Text.TextSegmentCollection" />.
	/// </summary>
	/// <param name="segment">
	/// The <see cref="T:DraneZo.Text.TextSegment" /> to be removed.
	/// </param>
	/// <returns>
	/// <see langword="true" /> if the specified <see cref="T:DraneZo.Text.TextSegment" /> was successfully removed
	/// from this <see cref="T:DraneZo.Text.TextSegmentCollection" />; otherwise, <see langword="false" />.
	/// </returns>
	internal bool TryRemoveQuietly(TextSegment segment)
	{
		if (segments.Contains(segment))
		{
			// IndexOf is zero-based and RemoveAtQuietly subtracts one, so the one is added back. A
			// segment at IndexOf 0 is passed as 1 and read from segments[0].
			RemoveAtQuietly(segments.IndexOf(segment) + 1);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Inserts an item at a specified index position in <see cref="T:DraneZo.Text.TextSegmentCollection" />.
	/// </summary>
	/// <param name="index">
	/// The one-based index position at which the segment is inserted.
	/// </param>
	/// <param name="segment">
	/// The <see cref="T:DraneZo.Text.TextSegment" /> to be inserted into the <see cref="T:DraneZo.Text.TextSegmentCollection" />.
	/// A <see langword="null" /> segment is ignored.
	/// </param>
	/// <exception cref="T:System.ArgumentOutOfRangeException">Index is out of range.</exception>
	internal void InsertAt(int index, TextSegment segment)
	{
		// A null segment is ignored without throwing and without notifying.
		if (segment == null)
		{
			return;
		}
		// The index is one-based. With Count 3, index 4 becomes list position 3 and appends. Index
		// 5, or an index below 1, throws ArgumentOutOfRangeException.
		segments.Insert(index - 1, segment);
		if (this.addedHandler != null)
		{
			this.addedHandler(this, new SegmentEventArgs(segment));
		}
	}

	/// <summary>
	/// Returns an enumerator that iterates through a collection.
	/// </summary>
	/// <returns>
	/// An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.
	/// </returns>
	IEnumerator IEnumerable.GetEnumerator()
	{
		return new SegmentEnumerator(segments);
	}

	/// <summary>
	/// Returns an enumerator that iterates through the collection.
	/// </summary>
	/// <returns>
	/// A <see cref="T:System.Collections.Generic.IEnumerator`1" /> for the collection.
	/// </returns>
	public IEnumerator<TextSegment> GetEnumerator()
	{
		return new SegmentEnumerator(segments);
	}

	/// <summary>
	/// Copies elements of the collection to a specified array.
	/// </summary>
	/// <param name="array">
	/// An array which will contain copies from collection elements.
	/// </param>
	/// <param name="index">
	/// An index in target array at which to start copying.
	/// </param>
	public void CopyTo(TextSegment[] array, int index)
	{
		TextSegment obj = default(TextSegment);
		foreach (TextSegment item in GetSegmentList())
		{
			obj = item;
			array.SetValue(obj, index++);
			if (obj.GetFontResources() != null)
			{
				obj.GetFontResources();
			}
		}
	}

	/// <summary>
	/// Copies elements of the collection to a specified array.
	/// </summary>
	/// <param name="array">
	/// An array which will contain copies from collection elements.
	/// </param>
	/// <param name="index">
	/// An index in target array at which to start copying.
	/// </param>
	/// <remarks>
	/// Replicate of CopyTo for internal use
	/// </remarks>
	internal void CopyItemsTo(TextSegment[] array, int index)
	{
		TextSegment obj = default(TextSegment);
		foreach (TextSegment item in GetSegmentList())
		{
			obj = item;
			array.SetValue(obj, index++);
			if (obj.GetFontResources() != null)
			{
				obj.GetFontResources();
			}
		}
	}

	/// <summary>
	/// Gets a <see cref="T:DraneZo.Text.TextSegment" /> instance by using the specified index.
	/// </summary>
	/// <param name="index">
	/// The one-based index of the <see cref="T:DraneZo.Text.TextSegment" />.
	/// </param>
	/// <returns>
	/// A <see cref="T:DraneZo.Text.TextSegment" /> instance.
	/// </returns>
	/// <exception cref="T:System.IndexOutOfRangeException">
	/// <paramref name="index" /> is less than 1 or greater than
	/// <see cref = "P:DraneZo.Text.TextSegmentCollection.Count" />.
	/// </exception>
	public TextSegment this[int index]
	{
		get
		{
			// Bounds are checked against the one-based range 1..Count, so a bad index throws
			// IndexOutOfRangeException rather than the list's ArgumentOutOfRangeException.
			if (index <= 0 || index > segments.Count)
			{
				throw new IndexOutOfRangeException(StringDecoder2.GetString(1580954913));
			}
			return segments[index - 1];
		}
	}

	/// <summary>
	/// Gets <see cref="T:DraneZo.Text.TextSegment" /> instance by using the specified index.
	/// </summary>
	/// <param name="index">Index</param>
	/// <returns><see cref="T:DraneZo.Text.TextSegment" /> instance.</returns>
	internal TextSegment GetAt(int index)
	{
		// Same one-based check and exception as the indexer.
		if (index <= 0 || index > segments.Count)
		{
			throw new IndexOutOfRangeException(StringDecoder2.GetString(1580954913));
		}
		return segments[index - 1];
	}

	/// <summary>
	/// Clears all the content from this <see cref="T:DraneZo.Text.TextSegmentCollection" />.
	/// </summary>
	public void Clear()
	{
		segments.Clear();
	}

	/// <summary>
	/// Determines whether a <see cref="T:DraneZo.Text.TextSegment" /> is in this <see cref="T:DraneZo.Text.TextSegmentCollection" />.
	/// </summary>
	/// <param name="item">
	/// The <see cref="T:DraneZo.Text.TextSegment" /> object to locate in the <see cref="T:DraneZo.Text.TextSegmentCollection" />.
	/// </param>
	/// <returns>
	/// <see langword="true" /> if the <see cref="T:DraneZo.Text.TextSegment" /> is found in the
	/// <see cref="T:DraneZo.Text.TextSegmentCollection" />; otherwise, <see langword="false" />.
	/// </returns>
	public bool Contains(TextSegment item)
	{
		return segments.Contains(item);
	}

	/// <summary>
	/// Removes the first occurrence of a specific object from the
	/// <see cref="T:DraneZo.Text.TextSegmentCollection" />.
	/// </summary>
	/// <param name="item">
	/// The <see cref="T:DraneZo.Text.TextSegment" /> object to remove from the
	/// <see cref="T:DraneZo.Text.TextSegmentCollection" />.
	/// </param>
	/// <returns>
	/// <see langword="true" /> if <paramref name="item" /> is successfully removed; otherwise, <see langword="false" />.
	/// </returns>
	public bool Remove(TextSegment item)
	{
		// Goes through RemoveAtIndex, so the segment is released and removal listeners are
		// notified. A segment not in the collection returns false with no side effects.
		if (segments.Contains(item))
		{
			RemoveAtIndex(segments.IndexOf(item) + 1);
			return true;
		}
		return false;
	}
}
