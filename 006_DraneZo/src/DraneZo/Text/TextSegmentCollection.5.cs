/*
 * Holds TextSegment objects in a list but exposes them by 1-based position, subtracting one before
 * each list access. Add, InsertAt and RemoveAt notify callbacks registered through the add/remove
 * handler methods, while RemoveAtQuiet, TryRemove and Clear change the list silently. The public
 * Remove goes through RemoveAt, so the segment's hkxo runs and the removal callback fires.
 * Enumeration and CopyTo walk the live list in insertion order.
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
			public SegmentEventArgs(TextSegment argSegment)
			{
				Segment = argSegment;
			}
		}
		/// <summary>
		/// Callback chains that Add, InsertAt and RemoveAt read directly; null while no handler is
		/// registered.
		/// </summary>
		private TextSegmentCollection.SegmentChangedHandler itemAdded;
		private TextSegmentCollection.SegmentChangedHandler itemRemoved;
		private List<TextSegment> segments = new List<TextSegment>();
		private readonly object syncRoot = new object();
		internal TextSegmentCollection()
		{
		}
		/// <summary>
		/// Builds a combined chain from the value just read and publishes it only if the field
		/// still holds that value. If another thread swapped the field in between, CompareExchange
		/// returns the newer chain and the loop retries with it, so that registration is not
		/// overwritten.
		/// </summary>
		internal void AddItemAddedHandler(TextSegmentCollection.SegmentChangedHandler value)
		{
			TextSegmentCollection.SegmentChangedHandler current = this.itemAdded;
			TextSegmentCollection.SegmentChangedHandler comparand;
			do
			{
				comparand = current;
				TextSegmentCollection.SegmentChangedHandler value2 = (TextSegmentCollection.SegmentChangedHandler)Delegate.Combine(comparand, value);
				current = Interlocked.CompareExchange<TextSegmentCollection.SegmentChangedHandler>(ref this.itemAdded, value2, comparand);
			}
			while (current != comparand);
		}
		/// <summary>
		/// Same retry loop as registration, using Delegate.Remove; a handler that is not in the
		/// chain leaves it unchanged.
		/// </summary>
		internal void RemoveItemAddedHandler(TextSegmentCollection.SegmentChangedHandler value)
		{
			TextSegmentCollection.SegmentChangedHandler current = this.itemAdded;
			TextSegmentCollection.SegmentChangedHandler comparand;
			do
			{
				comparand = current;
				TextSegmentCollection.SegmentChangedHandler value2 = (TextSegmentCollection.SegmentChangedHandler)Delegate.Remove(comparand, value);
				current = Interlocked.CompareExchange<TextSegmentCollection.SegmentChangedHandler>(ref this.itemAdded, value2, comparand);
			}
			while (current != comparand);
		}
		internal void AddItemRemovedHandler(TextSegmentCollection.SegmentChangedHandler value)
		{
			TextSegmentCollection.SegmentChangedHandler current = this.itemRemoved;
			TextSegmentCollection.SegmentChangedHandler comparand;
			do
			{
				comparand = current;
				TextSegmentCollection.SegmentChangedHandler value2 = (TextSegmentCollection.SegmentChangedHandler)Delegate.Combine(comparand, value);
				current = Interlocked.CompareExchange<TextSegmentCollection.SegmentChangedHandler>(ref this.itemRemoved, value2, comparand);
			}
			while (current != comparand);
		}
		internal void RemoveItemRemovedHandler(TextSegmentCollection.SegmentChangedHandler value)
		{
			TextSegmentCollection.SegmentChangedHandler current = this.itemRemoved;
			TextSegmentCollection.SegmentChangedHandler comparand;
			do
			{
				comparand = current;
				TextSegmentCollection.SegmentChangedHandler value2 = (TextSegmentCollection.SegmentChangedHandler)Delegate.Remove(comparand, value);
				current = Interlocked.CompareExchange<TextSegmentCollection.SegmentChangedHandler>(ref this.itemRemoved, value2, comparand);
			}
			while (current != comparand);
		}
		/// <summary>
		/// Returns the list itself, not a snapshot, so callers see later changes.
		/// </summary>
		internal IEnumerable<TextSegment> GetSegments()
		{
			return this.segments;
		}
		public int Count
		{
			get
			{
				return this.segments.Count;
			}
		}
		public object SyncRoot
		{
			get
			{
				return this.syncRoot;
			}
		}
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// The segment lands at position Count, and the callback runs after the append, so a
		/// handler already finds it in the collection.
		/// </summary>
		public void Add(TextSegment segment)
		{
			this.segments.Add(segment);
			if (this.itemAdded != null)
			{
				this.itemAdded(this, new TextSegmentCollection.SegmentEventArgs(segment));
			}
		}
		/// <summary>
		/// idx is 1-based: idx 1 reads list slot 0. List.Remove drops the first entry equal to the
		/// fetched segment, then the removal callback receives it.
		/// </summary>
		internal void RemoveAt(int idx)
		{
			TextSegment textSegment = this.segments[idx - 1];
			textSegment.hkxo();
			this.segments.Remove(textSegment);
			if (this.itemRemoved != null)
			{
				this.itemRemoved(this, new TextSegmentCollection.SegmentEventArgs(textSegment));
			}
		}
		/// <summary>
		/// Same 1-based lookup as RemoveAt, but without hkxo and without a callback.
		/// </summary>
		internal void RemoveAtQuiet(int idx)
		{
			TextSegment item = this.segments[idx - 1];
			this.segments.Remove(item);
		}
		internal bool TryRemove(TextSegment segment)
		{
			bool result;
			if (this.segments.Contains(segment))
			{
				// IndexOf gives a 0-based slot, and +1 turns it back into a position. For example,
				// slot 2 becomes idx 3, which RemoveAtQuiet maps back to slot 2.
				this.RemoveAtQuiet(this.segments.IndexOf(segment) + 1);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// A null segment is ignored without error. idx 1 inserts at the front and idx Count+1
		/// appends; other values make List.Insert throw.
		/// </summary>
		internal void InsertAt(int idx, TextSegment segment)
		{
			if (segment != null)
			{
				this.segments.Insert(idx - 1, segment);
				if (this.itemAdded != null)
				{
					this.itemAdded(this, new TextSegmentCollection.SegmentEventArgs(segment));
				}
			}
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new TextSegmentCollection.SegmentEnumerator(this.segments);
		}
		public IEnumerator<TextSegment> GetEnumerator()
		{
			return new TextSegmentCollection.SegmentEnumerator(this.segments);
		}
		/// <summary>
		/// Writes segments to consecutive array slots from index upward. SetValue throws once the
		/// array runs out of room.
		/// </summary>
		public void CopyTo(TextSegment[] array, int index)
		{
			foreach (TextSegment current in this.GetSegments())
			{
				array.SetValue(current, index);
				index++;
			}
		}
		internal void CopyToInternal(TextSegment[] array, int index)
		{
			foreach (TextSegment current in this.GetSegments())
			{
				array.SetValue(current, index);
				index++;
			}
		}
		public TextSegment this[int index]
		{
			get
			{
				// Only positions 1 through Count are accepted, so 0 is always rejected.
				if (index <= 0 || index > this.segments.Count)
				{
					throw new IndexOutOfRangeException(StringTable2.GetString2(-1500502655));
				}
				return this.segments[index - 1];
			}
		}
		internal TextSegment GetAt(int idx)
		{
			if (idx <= 0 || idx > this.segments.Count)
			{
				throw new IndexOutOfRangeException(StringTable2.GetString2(-1500502655));
			}
			return this.segments[idx - 1];
		}
		/// <summary>
		/// Empties the list without calling hkxo or firing removal callbacks.
		/// </summary>
		public void Clear()
		{
			this.segments.Clear();
		}
		public bool Contains(TextSegment item)
		{
			return this.segments.Contains(item);
		}
		public bool Remove(TextSegment item)
		{
			bool result;
			if (this.segments.Contains(item))
			{
				// Converts the 0-based IndexOf result to the 1-based position RemoveAt expects.
				this.RemoveAt(this.segments.IndexOf(item) + 1);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Forwards to the list's own enumerator, so changing the list during a foreach makes
		/// MoveNext throw.
		/// </summary>
		private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IEnumerator, IDisposable
		{
			private IEnumerator<TextSegment> inner;
			private int position;
			public SegmentEnumerator(List<TextSegment> segments)
			{
				this.inner = segments.GetEnumerator();
			}
			public bool MoveNext()
			{
				this.position++;
				return this.inner.MoveNext();
			}
			public void Reset()
			{
				this.inner.Reset();
				this.position = 0;
			}
			object IEnumerator.Current
			{
				get
				{
					return this.inner.Current;
				}
			}
			public TextSegment Current
			{
				get
				{
					return this.inner.Current;
				}
			}
			public void Dispose()
			{
			}
		}
	}
}
