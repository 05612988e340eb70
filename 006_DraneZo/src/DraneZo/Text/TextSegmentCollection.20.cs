/*
 * Keeps an ordered list of TextSegment objects and tells registered handlers when segments are
 * added or removed. Positional members take 1-based indexes and subtract one before touching the
 * list. Add and Insert raise the added handlers, while RemoveAt and Remove raise the removed
 * handlers. RemoveAtSilently, TryRemoveSilently and Clear change the list without any
 * notification. Handlers are attached and detached through compare-and-swap loops, but the list
 * itself has no locking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
	/// <summary>Represents collection of <see cref="T:DraneZo.Text.TextSegment" /> objects. </summary>
	public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
	{
		/// <summary>
		/// Carries the segment that was just added or removed to the handlers.
		/// </summary>
		internal sealed class SegmentChangeEventArgs : EventArgs
		{
			public readonly TextSegment Segment;

			public SegmentChangeEventArgs(TextSegment segment)
			{
				Segment = segment;
			}
		}

		/// <summary>
		/// Passes every call through to the list's own enumerator, so changing the collection
		/// during a foreach makes List&lt;T&gt; throw InvalidOperationException.
		/// </summary>
		private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IDisposable, IEnumerator
		{
			private IEnumerator<TextSegment> innerEnumerator;

			private int position;

			object IEnumerator.Current => innerEnumerator.Current;

			public TextSegment Current => innerEnumerator.Current;

			public SegmentEnumerator(List<TextSegment> segments)
			{
				innerEnumerator = segments.GetEnumerator();
			}

			public bool MoveNext()
			{
				position++;
				return innerEnumerator.MoveNext();
			}

			public void Reset()
			{
				innerEnumerator.Reset();
				position = 0;
			}

			public void Dispose()
			{
			}
		}

		internal delegate void SegmentChangeHandler(object sender, SegmentChangeEventArgs args);

		private SegmentChangeHandler addedHandler;

		private SegmentChangeHandler removedHandler;

		private List<TextSegment> segments = new List<TextSegment>();

		private readonly object syncRoot = new object();

		/// <summary>Returns count of <see cref="T:DraneZo.Text.TextSegment" /> objects in collection.</summary>
		public int Count => segments.Count;

		/// <summary>Gets synchronization root.</summary>
		public object SyncRoot => syncRoot;

		/// <summary>Gets a value indicating whether <see cref="T:DraneZo.Text.TextSegmentCollection"> collection</see> is synchronized (thread safe)</summary>
		public bool IsSynchronized => false;

		/// <summary>Gets a value indicating whether this is read only collection.</summary>
		public bool IsReadOnly => false;

		internal TextSegmentCollection()
		{
		}

		/// <summary>
		/// Builds the combined delegate from a snapshot and stores it only if the field still holds
		/// that snapshot. If another thread changed the field meanwhile, the exchange returns the
		/// newer value and the loop retries from it, so no concurrent registration is lost.
		/// </summary>
		internal void AddAddedHandler(SegmentChangeHandler handler)
		{
			SegmentChangeHandler val = addedHandler;
			while (true)
			{
				SegmentChangeHandler obj = val;
				SegmentChangeHandler val2 = (SegmentChangeHandler)Delegate.Combine(obj, handler);
				val = Interlocked.CompareExchange(ref addedHandler, val2, obj);
				if (val == obj)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Uses the same retry loop as AddAddedHandler, with Delegate.Remove in place of Combine.
		/// </summary>
		internal void RemoveAddedHandler(SegmentChangeHandler handler)
		{
			SegmentChangeHandler val = addedHandler;
			while (true)
			{
				SegmentChangeHandler obj = val;
				SegmentChangeHandler val2 = (SegmentChangeHandler)Delegate.Remove(obj, handler);
				val = Interlocked.CompareExchange(ref addedHandler, val2, obj);
				if (val == obj)
				{
					break;
				}
			}
		}

		internal void AddRemovedHandler(SegmentChangeHandler handler)
		{
			SegmentChangeHandler val = removedHandler;
			while (true)
			{
				SegmentChangeHandler obj = val;
				SegmentChangeHandler val2 = (SegmentChangeHandler)Delegate.Combine(obj, handler);
				val = Interlocked.CompareExchange(ref removedHandler, val2, obj);
				if (val == obj)
				{
					break;
				}
			}
		}

		internal void RemoveRemovedHandler(SegmentChangeHandler handler)
		{
			SegmentChangeHandler val = removedHandler;
			while (true)
			{
				SegmentChangeHandler obj = val;
				SegmentChangeHandler val2 = (SegmentChangeHandler)Delegate.Remove(obj, handler);
				val = Interlocked.CompareExchange(ref removedHandler, val2, obj);
				if (val == obj)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Returns the backing list itself rather than a copy, so callers see every later change.
		/// </summary>
		internal IEnumerable<TextSegment> GetSegmentList()
		{
			return segments;
		}

		/// <summary>Adds segment.</summary>
		/// <param name="segment">TextSegment object to add.</param>
		public void Add(TextSegment segment)
		{
			segments.Add(segment);
			// Handlers run after the segment is in the list, so they can already find it there.
			if (addedHandler != null)
			{
				addedHandler(this, new SegmentChangeEventArgs(segment));
			}
		}

		/// <summary>
		/// The index is 1-based, so index 1 takes segments[0]. The removal is by value, so with
		/// duplicates the first equal entry in the list goes.
		/// </summary>
		internal void RemoveAt(int index)
		{
			TextSegment textSegment = segments[index - 1];
			textSegment.hcva();
			segments.Remove(textSegment);
			if (removedHandler != null)
			{
				removedHandler(this, new SegmentChangeEventArgs(textSegment));
			}
		}

		/// <summary>
		/// Works like RemoveAt but skips the hcva call and raises no event.
		/// </summary>
		internal void RemoveAtSilently(int index)
		{
			TextSegment item = segments[index - 1];
			segments.Remove(item);
		}

		internal bool TryRemoveSilently(TextSegment segment)
		{
			if (segments.Contains(segment))
			{
				// IndexOf is 0-based, so one is added: a segment at list position 2 is passed as
				// 3, and RemoveAtSilently reads segments[2].
				RemoveAtSilently(segments.IndexOf(segment) + 1);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The index is 1-based: 1 inserts at the front and Count + 1 appends. A null segment is
		/// ignored and raises no event.
		/// </summary>
		internal void Insert(int index, TextSegment segment)
		{
			if (segment != null)
			{
				segments.Insert(index - 1, segment);
				if (addedHandler != null)
				{
					addedHandler(this, new SegmentChangeEventArgs(segment));
				}
			}
		}

		/// <summary>Gets collection enumerator.</summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new SegmentEnumerator(segments);
		}

		/// <summary>Gets collection enumerator</summary>
		/// <returns>Enumerator.</returns>
		public IEnumerator<TextSegment> GetEnumerator()
		{
			return new SegmentEnumerator(segments);
		}

		/// <summary>Copy the collection to an array starting at specified index.</summary>
		/// <param name="array">Array to copy objects.</param>
		/// <param name="index">Start index.</param>
		public void CopyTo(TextSegment[] array, int index)
		{
			// Writes the segments in list order starting at array[index]. The array must have room
			// for Count items from that point, or SetValue throws.
			foreach (TextSegment item in GetSegmentList())
			{
				array.SetValue(item, index);
				index++;
				if (item.hcvm() != null)
				{
					item.hcvm();
				}
			}
		}

		internal void CopyElementsTo(TextSegment[] array, int index)
		{
			foreach (TextSegment item in GetSegmentList())
			{
				array.SetValue(item, index);
				index++;
				if (item.hcvm() != null)
				{
					item.hcvm();
				}
			}
		}

		public TextSegment this[int index]
		{
			get
			{
				// Valid indexes run from 1 to Count. With three segments, 1..3 map to
				// segments[0..2], and 0 or 4 throws.
				if (index <= 0 || index > segments.Count)
				{
					throw new IndexOutOfRangeException(StringTable3.evnc(561646660));
				}
				return segments[index - 1];
			}
		}

		internal TextSegment GetSegmentAt(int index)
		{
			if (index <= 0 || index > segments.Count)
			{
				throw new IndexOutOfRangeException(StringTable3.evnc(561646660));
			}
			return segments[index - 1];
		}

		/// <summary>Clears collection.</summary>
		public void Clear()
		{
			// Raises no removed event and makes no hcva call for the segments it drops.
			segments.Clear();
		}

		/// <summary>Checks whether the <see cref="P:DraneZo.Text.TextSegmentCollection.Item(System.Int32)">segment</see> is in the collection.</summary>
		/// <param name="item">TextSegment.</param>
		/// <returns>true if segment is in collection, otherwise false.</returns>
		public bool Contains(TextSegment item)
		{
			return segments.Contains(item);
		}

		/// <summary>Removes <see cref="P:DraneZo.Text.TextSegmentCollection.Item(System.Int32)">TextSegment</see>.</summary>
		/// <param name="item">TextSegment object to delete.</param>
		/// <returns>true if segment has been removed from collection, otherwise false.</returns>
		public bool Remove(TextSegment item)
		{
			// Goes through RemoveAt, so unlike TryRemoveSilently it calls hcva and raises the
			// removed event. Only one occurrence is removed per call.
			if (segments.Contains(item))
			{
				RemoveAt(segments.IndexOf(item) + 1);
				return true;
			}
			return false;
		}
	}
}
