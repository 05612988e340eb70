/*
 * Keeps an ordered list of TextSegment objects addressed by one-based positions, and notifies
 * internal subscribers when segments are added or removed. Handlers live in two delegate fields
 * updated with compare-and-swap loops, and Add, InsertAt and RemoveAt invoke them after changing
 * the list. The Quietly variants and Clear change the list without notifying, and only RemoveAt
 * calls DetachFromOwner on the removed segment. Enumeration wraps the list's own enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
	public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
	{
		internal delegate void SegmentChangedHandler(object sender, SegmentEventArgs e);

		internal sealed class SegmentEventArgs : EventArgs
		{
			public readonly TextSegment Segment;

			public SegmentEventArgs(TextSegment segment)
			{
				Segment = segment;
			}
		}

		/// <summary>
		/// Forwards to the List enumerator, so changing the collection during a foreach makes the
		/// next MoveNext throw InvalidOperationException.
		/// </summary>
		private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IDisposable, IEnumerator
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

			object IEnumerator.Current
			{
				get { return inner.Current; }
			}

			public TextSegment Current
			{
				get { return inner.Current; }
			}

			public void Dispose()
			{
			}
		}

		private SegmentChangedHandler segmentAdded;

		private SegmentChangedHandler segmentRemoved;

		private List<TextSegment> segments = new List<TextSegment>();

		private readonly object syncRoot = new object();

		internal TextSegmentCollection()
		{
		}

		/// <summary>
		/// Lock-free subscribe: reads the field, builds the combined delegate, and swaps it in only
		/// if the field still holds what was read; otherwise it retries with the newer value, so
		/// concurrent subscribers are not lost.
		/// </summary>
		private static void CombineHandler(ref SegmentChangedHandler field, SegmentChangedHandler handler)
		{
			SegmentChangedHandler observed = field;
			SegmentChangedHandler expected;
			do
			{
				expected = observed;
				SegmentChangedHandler combined = (SegmentChangedHandler)Delegate.Combine(expected, handler);
				observed = Interlocked.CompareExchange(ref field, combined, expected);
			}
			while (observed != expected);
		}

		/// <summary>
		/// Same retry loop as CombineHandler, using Delegate.Remove; removing a handler that is not
		/// subscribed leaves the field unchanged.
		/// </summary>
		private static void RemoveHandler(ref SegmentChangedHandler field, SegmentChangedHandler handler)
		{
			SegmentChangedHandler observed = field;
			SegmentChangedHandler expected;
			do
			{
				expected = observed;
				SegmentChangedHandler reduced = (SegmentChangedHandler)Delegate.Remove(expected, handler);
				observed = Interlocked.CompareExchange(ref field, reduced, expected);
			}
			while (observed != expected);
		}

		internal void AddSegmentAddedHandler(SegmentChangedHandler handler)
		{
			CombineHandler(ref segmentAdded, handler);
		}

		internal void RemoveSegmentAddedHandler(SegmentChangedHandler handler)
		{
			RemoveHandler(ref segmentAdded, handler);
		}

		internal void AddSegmentRemovedHandler(SegmentChangedHandler handler)
		{
			CombineHandler(ref segmentRemoved, handler);
		}

		internal void RemoveSegmentRemovedHandler(SegmentChangedHandler handler)
		{
			RemoveHandler(ref segmentRemoved, handler);
		}

		/// <summary>
		/// Returns the backing list itself, not a copy, so later changes show through.
		/// </summary>
		internal IEnumerable<TextSegment> GetSegmentList()
		{
			return segments;
		}

		public int Count
		{
			get { return segments.Count; }
		}

		public object SyncRoot
		{
			get { return syncRoot; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void Add(TextSegment segment)
		{
			segments.Add(segment);
			if (segmentAdded != null)
			{
				segmentAdded(this, new SegmentEventArgs(segment));
			}
		}

		/// <summary>
		/// Positions are one-based: index 1 reads segments[0]. The segment is detached before it
		/// leaves the list, and removed-handlers run last.
		/// </summary>
		internal void RemoveAt(int index)
		{
			TextSegment segment = segments[index - 1];
			segment.DetachFromOwner();
			segments.Remove(segment);
			if (segmentRemoved != null)
			{
				segmentRemoved(this, new SegmentEventArgs(segment));
			}
		}

		/// <summary>
		/// Drops the segment at the one-based position without detaching it or raising
		/// segmentRemoved.
		/// </summary>
		internal void RemoveAtQuietly(int index)
		{
			TextSegment segment = segments[index - 1];
			segments.Remove(segment);
		}

		internal bool RemoveQuietly(TextSegment segment)
		{
			if (segments.Contains(segment))
			{
				// IndexOf is zero-based, so adding 1 gives the one-based position RemoveAtQuietly
				// expects.
				RemoveAtQuietly(segments.IndexOf(segment) + 1);
				return true;
			}
			return false;
		}

		/// <summary>
		/// A null segment is ignored without error. Since the list receives index - 1, index 1
		/// inserts at the front and Count + 1 appends.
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
		/// Writes segments in list order starting at the given array index; the array needs room
		/// for Count items from there.
		/// </summary>
		public void CopyTo(TextSegment[] array, int index)
		{
			foreach (TextSegment segment in GetSegmentList())
			{
				array.SetValue(segment, index++);
				if (segment.GetParent() != null)
				{
					segment.GetParent();
				}
			}
		}

		internal void CopyAllTo(TextSegment[] array, int index)
		{
			foreach (TextSegment segment in GetSegmentList())
			{
				array.SetValue(segment, index++);
				if (segment.GetParent() != null)
				{
					segment.GetParent();
				}
			}
		}

		public TextSegment this[int index]
		{
			get
			{
				// Valid positions run from 1 to Count; with 3 segments, 0 and 4 throw, and 3
				// returns segments[2].
				if (index <= 0 || index > segments.Count)
				{
					throw new IndexOutOfRangeException(ResourceStrings.GetString(936959119));
				}
				return segments[index - 1];
			}
		}

		internal TextSegment GetAt(int index)
		{
			if (index <= 0 || index > segments.Count)
			{
				throw new IndexOutOfRangeException(ResourceStrings.GetString(936959119));
			}
			return segments[index - 1];
		}

		/// <summary>
		/// Empties the list without raising segmentRemoved or detaching any segment.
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
				// Converts the zero-based IndexOf result to the one-based position RemoveAt
				// expects, so the segment is detached and removed-handlers are notified.
				RemoveAt(segments.IndexOf(item) + 1);
				return true;
			}
			return false;
		}
	}
}
