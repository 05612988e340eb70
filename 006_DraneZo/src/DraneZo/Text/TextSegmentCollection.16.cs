/*
 * Keeps an ordered list of TextSegment objects, gives one-based positional access to it, and calls
 * registered handlers when segments are added or removed. Handlers live in two multicast delegate
 * fields that are updated without locks. Add and InsertAt raise the added handlers. RemoveAt and
 * Remove call the segment's own Remove and then raise the removed handlers. The quiet variants and
 * Clear change the list without either step, and enumeration simply wraps the list's own
 * enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
	public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
	{
		internal sealed class SegmentEventArgs : EventArgs
		{
			public readonly TextSegment Segment;

			public SegmentEventArgs(TextSegment segment)
			{
				Segment = segment;
			}
		}

		/// <summary>
		/// Forwards Current and MoveNext to the wrapped List enumerator, so adding or removing
		/// segments during a foreach makes the next MoveNext throw InvalidOperationException.
		/// </summary>
		private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IEnumerator, IDisposable
		{
			private IEnumerator<TextSegment> innerEnumerator;

			private int innerIndex;

			object IEnumerator.Current => innerEnumerator.Current;

			public TextSegment Current => innerEnumerator.Current;

			public SegmentEnumerator(List<TextSegment> segments)
			{
				innerEnumerator = segments.GetEnumerator();
			}

			public bool MoveNext()
			{
				innerIndex++;
				return innerEnumerator.MoveNext();
			}

			public void Reset()
			{
				innerEnumerator.Reset();
				innerIndex = 0;
			}

			public void Dispose()
			{
			}
		}

		private List<TextSegment> segments = new List<TextSegment>();

		private readonly object mutex = new object();

		internal delegate void SegmentEventHandler(object sender, SegmentEventArgs e);

		/// <summary>
		/// Null until a handler is registered; the add and remove methods below are the only
		/// writers.
		/// </summary>
		private SegmentEventHandler TextSegmentsAdded;

		private SegmentEventHandler TextSegmentsRemoved;

		public int Count => segments.Count;

		public object SyncRoot => mutex;

		public bool IsSynchronized => false;

		public bool IsReadOnly => false;

		internal TextSegmentCollection()
		{
		}

		internal void AddSegmentAddedHandler(SegmentEventHandler handler)
		{
			SegmentEventHandler textSegmentsRemovedEventHandler = TextSegmentsAdded;
			SegmentEventHandler textSegmentsRemovedEventHandler2;
			// Combines a snapshot with the new handler and publishes it only if the field still
			// equals that snapshot; otherwise it retries with the value CompareExchange returned,
			// so concurrent registrations are not lost.
			do
			{
				textSegmentsRemovedEventHandler2 = textSegmentsRemovedEventHandler;
				SegmentEventHandler value = (SegmentEventHandler)Delegate.Combine(textSegmentsRemovedEventHandler2, handler);
				textSegmentsRemovedEventHandler = System.Threading.Interlocked.CompareExchange(ref TextSegmentsAdded, value, textSegmentsRemovedEventHandler2);
			}
			while (textSegmentsRemovedEventHandler != textSegmentsRemovedEventHandler2);
		}

		internal void RemoveSegmentAddedHandler(SegmentEventHandler handler)
		{
			SegmentEventHandler textSegmentsRemovedEventHandler = TextSegmentsAdded;
			SegmentEventHandler textSegmentsRemovedEventHandler2;
			do
			{
				textSegmentsRemovedEventHandler2 = textSegmentsRemovedEventHandler;
				// Delegate.Remove drops the last matching occurrence and leaves the chain
				// unchanged if the handler is absent; the same compare-and-retry loop applies.
				SegmentEventHandler value = (SegmentEventHandler)Delegate.Remove(textSegmentsRemovedEventHandler2, handler);
				textSegmentsRemovedEventHandler = System.Threading.Interlocked.CompareExchange(ref TextSegmentsAdded, value, textSegmentsRemovedEventHandler2);
			}
			while (textSegmentsRemovedEventHandler != textSegmentsRemovedEventHandler2);
		}

		internal void AddSegmentRemovedHandler(SegmentEventHandler handler)
		{
			SegmentEventHandler textSegmentsRemovedEventHandler = TextSegmentsRemoved;
			SegmentEventHandler textSegmentsRemovedEventHandler2;
			do
			{
				textSegmentsRemovedEventHandler2 = textSegmentsRemovedEventHandler;
				SegmentEventHandler value = (SegmentEventHandler)Delegate.Combine(textSegmentsRemovedEventHandler2, handler);
				textSegmentsRemovedEventHandler = System.Threading.Interlocked.CompareExchange(ref TextSegmentsRemoved, value, textSegmentsRemovedEventHandler2);
			}
			while (textSegmentsRemovedEventHandler != textSegmentsRemovedEventHandler2);
		}

		internal void RemoveSegmentRemovedHandler(SegmentEventHandler handler)
		{
			SegmentEventHandler textSegmentsRemovedEventHandler = TextSegmentsRemoved;
			SegmentEventHandler textSegmentsRemovedEventHandler2;
			do
			{
				textSegmentsRemovedEventHandler2 = textSegmentsRemovedEventHandler;
				SegmentEventHandler value = (SegmentEventHandler)Delegate.Remove(textSegmentsRemovedEventHandler2, handler);
				textSegmentsRemovedEventHandler = System.Threading.Interlocked.CompareExchange(ref TextSegmentsRemoved, value, textSegmentsRemovedEventHandler2);
			}
			while (textSegmentsRemovedEventHandler != textSegmentsRemovedEventHandler2);
		}

		internal IEnumerable<TextSegment> GetSegmentList()
		{
			TextSegmentCollection textSegmentCollection = this;
			return textSegmentCollection.segments;
		}

		/// <summary>
		/// Appends at the end, so the new segment's one-based index equals Count afterwards.
		/// </summary>
		public void Add(TextSegment segment)
		{
			segments.Add(segment);
			if (TextSegmentsAdded != null)
			{
				TextSegmentsAdded(this, new SegmentEventArgs(segment));
			}
		}

		/// <summary>
		/// Index is one-based: RemoveAt(1) takes segments[0]. The segment's own Remove runs before
		/// it leaves the list, and the removed handlers are called last.
		/// </summary>
		internal void RemoveAt(int index)
		{
			TextSegment textSegment = segments[index - 1];
			textSegment.Remove();
			segments.Remove(textSegment);
			if (TextSegmentsRemoved != null)
			{
				TextSegmentsRemoved(this, new SegmentEventArgs(textSegment));
			}
		}

		/// <summary>
		/// Same one-based lookup, but it neither calls the segment's Remove nor notifies handlers.
		/// </summary>
		internal void RemoveAtQuietly(int index)
		{
			TextSegment item = segments[index - 1];
			segments.Remove(item);
		}

		internal bool TryRemoveQuietly(TextSegment segment)
		{
			if (segments.Contains(segment))
			{
				// IndexOf is zero-based, so adding one gives the position RemoveAtQuietly expects;
				// a segment at list position 0 becomes 1 and maps back to segments[0].
				RemoveAtQuietly(segments.IndexOf(segment) + 1);
				return true;
			}
			return false;
		}

		internal void InsertAt(int index, TextSegment segment)
		{
			// A null segment is ignored: nothing is inserted and no handler runs.
			if (segment == null)
			{
				return;
			}
			// Converts to a zero-based slot: InsertAt(1, s) puts s first, and InsertAt(Count + 1,
			// s) appends it.
			segments.Insert(index - 1, segment);
			if (TextSegmentsAdded != null)
			{
				TextSegmentsAdded(this, new SegmentEventArgs(segment));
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
		/// Writes the segments in list order into array, starting at index and advancing one slot
		/// per segment.
		/// </summary>
		public void CopyTo(TextSegment[] array, int index)
		{
			TextSegment segment = default(TextSegment);
			foreach (TextSegment item in GetSegmentList())
			{
				segment = item;
				array.SetValue(segment, index++);
				if (segment.GetParentPage() != null)
				{
					segment.GetParentPage();
				}
			}
		}

		internal void CopySegmentsTo(TextSegment[] segments, int index)
		{
			foreach (TextSegment item in GetSegmentList())
			{
				TextSegment textSegment = item;
				segments.SetValue(textSegment, index++);
				if (textSegment.GetParentPage() != null)
				{
					textSegment.GetParentPage();
				}
			}
		}

		public TextSegment this[int index]
		{
			get
			{
				// Valid indexes run from 1 to Count; with three segments, this[3] returns
				// segments[2], while this[0] and this[4] throw.
				if (index <= 0 || index > segments.Count)
				{
					throw new IndexOutOfRangeException(StringTable.axlb(1487800630));
				}
				return segments[index - 1];
			}
		}

		internal TextSegment GetAt(int index)
		{
			if (index <= 0 || index > segments.Count)
			{
				throw new IndexOutOfRangeException(StringTable.axlb(1487800630));
			}
			return segments[index - 1];
		}

		/// <summary>
		/// Empties the list without calling any segment's Remove and without raising the removed
		/// handlers.
		/// </summary>
		public void Clear()
		{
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
				// Goes through RemoveAt, so unlike TryRemoveQuietly the segment's Remove runs and
				// the removed handlers fire.
				RemoveAt(segments.IndexOf(item) + 1);
				return true;
			}
			return false;
		}
	}
}
