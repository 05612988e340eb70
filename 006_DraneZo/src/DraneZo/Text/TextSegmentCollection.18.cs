using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents a collection of <see cref="T:DraneZo.Text.TextSegment" /> objects.
	/// </summary>
	public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
	{
		private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IDisposable, IEnumerator
		{
			private IEnumerator<TextSegment> inner;

			private int position;

			object IEnumerator.Current => inner.Current;

			public TextSegment Current => inner.Current;

			public SegmentEnumerator(List<TextSegment> blocks)
			{
				inner = blocks.GetEnumerator();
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

		internal sealed class SegmentEventArgs : EventArgs
		{
			public readonly TextSegment Segment;

			public SegmentEventArgs(TextSegment block)
			{
				Segment = block;
			}
		}

		internal delegate void SegmentEventHandler(object sender, SegmentEventArgs args);

		private SegmentEventHandler addedHandlers;

		private SegmentEventHandler removedHandlers;

		private List<TextSegment> segments = new List<TextSegment>();

		private readonly object syncRoot = new object();

		/// <summary>
		/// Gets the number of elements in the collection.
		/// </summary>
		public int Count => segments.Count;

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		public object SyncRoot => syncRoot;

		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized => false;

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public bool IsReadOnly => false;

		internal TextSegmentCollection()
		{
		}

		internal void AddAddedHandler(SegmentEventHandler handler)
		{
			// Lock-free subscribe: if another thread changed the field between the read and the
			// exchange, the loop retries, so neither subscription is lost.
			SegmentEventHandler current;
			SegmentEventHandler value;
			do
			{
				current = addedHandlers;
				SegmentEventHandler a = (SegmentEventHandler)Delegate.Combine(current, handler);
				value = Interlocked.CompareExchange(ref addedHandlers, a, current);
			}
			while (value != current);
		}

		internal void RemoveAddedHandler(SegmentEventHandler handler)
		{
			SegmentEventHandler current;
			SegmentEventHandler value;
			do
			{
				current = addedHandlers;
				SegmentEventHandler a = (SegmentEventHandler)Delegate.Remove(current, handler);
				value = Interlocked.CompareExchange(ref addedHandlers, a, current);
			}
			while (value != current);
		}

		internal void AddRemovedHandler(SegmentEventHandler handler)
		{
			SegmentEventHandler current;
			SegmentEventHandler value;
			do
			{
				current = removedHandlers;
				SegmentEventHandler a = (SegmentEventHandler)Delegate.Combine(current, handler);
				value = Interlocked.CompareExchange(ref removedHandlers, a, current);
			}
			while (value != current);
		}

		internal void RemoveRemovedHandler(SegmentEventHandler handler)
		{
			SegmentEventHandler current;
			SegmentEventHandler value;
			do
			{
				current = removedHandlers;
				SegmentEventHandler a = (SegmentEventHandler)Delegate.Remove(current, handler);
				value = Interlocked.CompareExchange(ref removedHandlers, a, current);
			}
			while (value != current);
		}

		internal IEnumerable<TextSegment> GetSegmentList()
		{
			// This is the live list, so callers see later changes.
			return segments;
		}

		/// <summary>
		/// Adds the specified <see cref="T:DraneZo.Text.TextSegment" />.
		/// </summary>
		/// <param name="segment">The text segment.</param>
		public void Add(TextSegment segment)
		{
			segments.Add(segment);
			// The event fires after the segment is in the list, so handlers already see it
			// counted.
			if (addedHandlers != null)
			{
				addedHandlers(this, new SegmentEventArgs(segment));
			}
		}

		/// <summary>
		/// Removing at a one-based position first calls hdjd on the segment and only then drops it
		/// and raises the removed event, so handlers get a segment already out of the list.
		/// </summary>
		internal void RemoveAt(int index)
		{
			TextSegment obj = segments[index - 1];
			obj.hdjd();
			segments.Remove(obj);
			if (removedHandlers != null)
			{
				removedHandlers(this, new SegmentEventArgs(obj));
			}
		}

		/// <summary>
		/// Unlike RemoveAt, this calls no hdjd and raises no removed event.
		/// </summary>
		internal void RemoveAtQuiet(int index)
		{
			TextSegment item = segments[index - 1];
			segments.Remove(item);
		}

		internal bool RemoveIfPresent(TextSegment item)
		{
			if (segments.Contains(item))
			{
				// The same one-based conversion as Remove, but through the quiet path, so no
				// removed event fires.
				RemoveAtQuiet(segments.IndexOf(item) + 1);
				return true;
			}
			return false;
		}

		internal void Insert(int index, TextSegment item)
		{
			// A null item is ignored with no event, while Add puts null in the list.
			if (item == null)
			{
				return;
			}
			// Valid positions run from one to Count plus one; Count plus one appends.
			segments.Insert(index - 1, item);
			if (addedHandlers != null)
			{
				addedHandlers(this, new SegmentEventArgs(item));
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new SegmentEnumerator(segments);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		public IEnumerator<TextSegment> GetEnumerator()
		{
			return new SegmentEnumerator(segments);
		}

		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="index">The index.</param>
		public void CopyTo(TextSegment[] array, int index)
		{
			foreach (TextSegment current in GetSegmentList())
			{
				array.SetValue(current, index++);
				if (current.hdjp() != null)
				{
					current.hdjp();
				}
			}
		}

		internal void CopySegmentsTo(TextSegment[] array, int index)
		{
			foreach (TextSegment current in GetSegmentList())
			{
				array.SetValue(current, index++);
				if (current.hdjp() != null)
				{
					current.hdjp();
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="T:DraneZo.Text.TextSegment" /> at the specified index.
		/// </summary>
		/// <value>
		/// The <see cref="T:DraneZo.Text.TextSegment" />.
		/// </value>
		public TextSegment this[int index]
		{
			get
			{
				// With three segments, positions 1, 2 and 3 map to list slots 0, 1 and 2; zero,
				// negatives and any position on an empty collection throw.
				if (index <= 0 || index > segments.Count)
				{
					throw new IndexOutOfRangeException(StringTable.gike(-259142054));
				}
				return segments[index - 1];
			}
		}

		internal TextSegment GetAt(int index)
		{
			if (index <= 0 || index > segments.Count)
			{
				throw new IndexOutOfRangeException(StringTable.gike(-259142054));
			}
			return segments[index - 1];
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public void Clear()
		{
			// Clearing raises no removed event and calls no hdjd.
			segments.Clear();
		}

		/// <summary>
		/// Determines whether the collection contains a specific value.
		/// </summary>
		/// <param name="item">The text segment.</param>
		public bool Contains(TextSegment item)
		{
			return segments.Contains(item);
		}

		/// <summary>
		/// Remove the specified <see cref="T:DraneZo.Text.TextSegment" />.
		/// </summary>
		/// <param name="item">The text segment.</param>
		public bool Remove(TextSegment item)
		{
			if (segments.Contains(item))
			{
				// IndexOf is zero-based, so adding one gives the one-based position RemoveAt
				// expects; an absent item returns false and nothing is touched.
				RemoveAt(segments.IndexOf(item) + 1);
				return true;
			}
			return false;
		}
	}
}
