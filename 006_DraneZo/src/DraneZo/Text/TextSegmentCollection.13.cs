using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents a collection of TextSegment objects that holds references on DraneZo.Text.TextFragment's markup.
	/// </summary>
	public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
	{
		/// <summary>
		/// Passes straight through to the list's own enumerator, so changing the collection during
		/// a walk throws as a List would.
		/// </summary>
		private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IDisposable, IEnumerator
		{
			private IEnumerator<TextSegment> enumerator;

			private int count;

			public SegmentEnumerator(List<TextSegment> segments)
			{
				enumerator = segments.GetEnumerator();
			}

			public bool MoveNext()
			{
				count++;
				return enumerator.MoveNext();
			}

			public void Reset()
			{
				enumerator.Reset();
				count = 0;
			}

			object IEnumerator.Current
			{
				get
				{
					return enumerator.Current;
				}
			}

			public TextSegment Current
			{
				get
				{
					return enumerator.Current;
				}
			}

			public void Dispose()
			{
			}
		}

		internal delegate void SegmentChangedHandler(object sender, SegmentEventArgs e);

		internal sealed class SegmentEventArgs : EventArgs
		{
			public readonly TextSegment Segment;

			public SegmentEventArgs(TextSegment segment)
			{
				Segment = segment;
			}
		}

		private List<TextSegment> items = new List<TextSegment>();

		private readonly object SyncLock = new object();

		private SegmentChangedHandler itemAdded;

		private SegmentChangedHandler itemRemoved;

		internal TextSegmentCollection()
		{
		}

		/// <summary>
		/// Lock-free subscribe: if another thread changed the handler between the read and the
		/// exchange, the loop retries with the newer value so neither change is lost.
		/// </summary>
		internal void AddItemAddedHandler(SegmentChangedHandler handler)
		{
			SegmentChangedHandler current = this.itemAdded;
			SegmentChangedHandler value;
			do
			{
				value = current;
				SegmentChangedHandler value2 = (SegmentChangedHandler)Delegate.Combine(value, handler);
				current = Interlocked.CompareExchange(ref this.itemAdded, value2, value);
			}
			while (current != value);
		}

		internal void RemoveItemAddedHandler(SegmentChangedHandler handler)
		{
			SegmentChangedHandler current = this.itemAdded;
			SegmentChangedHandler value;
			do
			{
				value = current;
				SegmentChangedHandler value2 = (SegmentChangedHandler)Delegate.Remove(value, handler);
				current = Interlocked.CompareExchange(ref this.itemAdded, value2, value);
			}
			while (current != value);
		}

		internal void AddItemRemovedHandler(SegmentChangedHandler handler)
		{
			SegmentChangedHandler current = this.itemRemoved;
			SegmentChangedHandler value;
			do
			{
				value = current;
				SegmentChangedHandler value2 = (SegmentChangedHandler)Delegate.Combine(value, handler);
				current = Interlocked.CompareExchange(ref this.itemRemoved, value2, value);
			}
			while (current != value);
		}

		internal void RemoveItemRemovedHandler(SegmentChangedHandler handler)
		{
			SegmentChangedHandler current = this.itemRemoved;
			SegmentChangedHandler value;
			do
			{
				value = current;
				SegmentChangedHandler value2 = (SegmentChangedHandler)Delegate.Remove(value, handler);
				current = Interlocked.CompareExchange(ref this.itemRemoved, value2, value);
			}
			while (current != value);
		}

		/// <summary>
		/// Returns the live list, so later changes to the collection show through it.
		/// </summary>
		internal IEnumerable<TextSegment> GetSegments()
		{
			return items;
		}

		/// <summary>
		/// Gets the number of elements actually contained in list.
		/// </summary>
		public int Count
		{
			get
			{
				return items.Count;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the list.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return SyncLock;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the list is synchronized.
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the DraneZo.Text.TextSegmentCollection is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Adds an text segment.
		/// </summary>
		/// <param name="segment">The TextSegment to add.</param>
		public void Add(TextSegment segment)
		{
			items.Add(segment);
			if (this.itemAdded != null)
			{
				this.itemAdded(this, new SegmentEventArgs(segment));
			}
		}

		/// <summary>
		/// Index is one-based, like the indexer. The segment's hdyy runs before it leaves the list,
		/// and itemRemoved is raised only after removal, so handlers never see it still listed.
		/// </summary>
		internal void RemoveAt(int index)
		{
			TextSegment textSegment = items[index - 1];
			textSegment.hdyy();
			items.Remove(textSegment);
			if (this.itemRemoved != null)
			{
				this.itemRemoved(this, new SegmentEventArgs(textSegment));
			}
		}

		/// <summary>
		/// Index is one-based; no itemRemoved is raised and hdyy is not run.
		/// </summary>
		internal void RemoveAtWithoutEvent(int index)
		{
			TextSegment item = items[index - 1];
			items.Remove(item);
		}

		/// <summary>
		/// Unlike Remove, neither hdyy nor itemRemoved is run for the segment.
		/// </summary>
		internal bool TryRemoveWithoutEvent(TextSegment segment)
		{
			if (items.Contains(segment))
			{
				RemoveAtWithoutEvent(items.IndexOf(segment) + 1);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Index is one-based: 1 inserts at the front and Count + 1 appends. A null segment is
		/// ignored without raising itemAdded.
		/// </summary>
		internal void InsertAt(int index, TextSegment textSegment)
		{
			if (textSegment == null)
			{
				return;
			}
			items.Insert(index - 1, textSegment);
			if (this.itemAdded != null)
			{
				this.itemAdded(this, new SegmentEventArgs(textSegment));
			}
		}

		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return new SegmentEnumerator(items);
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An IEnumerator object that can be used to iterate through the collection.</returns>
		public IEnumerator<TextSegment> GetEnumerator()
		{
			return new SegmentEnumerator(items);
		}

		/// <summary>
		/// Copies the elements of the ICollection to an array, starting at particular Array index.
		/// </summary>
		/// <param name="array">The one-dimensional array that is the destination of the elements copied from ICollection.
		/// The array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		public void CopyTo(TextSegment[] array, int index)
		{
			TextSegment itm = null;
			foreach (TextSegment element in GetSegments())
			{
				array.SetValue(itm = element, index++);
				if (itm.hdzk() != null)
				{
					itm.hdzk();
				}
			}
		}

		internal void CopyAllTo(TextSegment[] array, int index)
		{
			TextSegment itm = null;
			foreach (TextSegment textSegment in GetSegments())
			{
				array.SetValue(itm = textSegment, index++);
				if (itm.hdzk() != null)
				{
					itm.hdzk();
				}
			}
		}

		/// <summary>
		/// Gets element at the specified index.
		/// </summary>
		/// <param name="index">The one-based index of the element to get.</param>
		/// <returns>The element at the specified index.</returns>
		public TextSegment this[int index]
		{
			get
			{
				// Valid indexes are 1 to Count; with three items, index 3 reads items[2], and 0 or
				// 4 throw.
				if (index <= 0 || index > items.Count)
				{
					throw new IndexOutOfRangeException("Non-existed index!");
				}
				return items[index - 1];
			}
		}

		internal TextSegment GetAt(int index)
		{
			// Same one-based rule as the indexer.
			if (index <= 0 || index > items.Count)
			{
				throw new IndexOutOfRangeException("Non-existed index!");
			}
			return items[index - 1];
		}

		/// <summary>
		/// Removes all elements from the DraneZo.Text.TextSegmentCollection.
		/// </summary>
		public void Clear()
		{
			items.Clear();
		}

		/// <summary>
		/// Determines whether an element is in the DraneZo.Text.TextSegmentCollection.
		/// </summary>
		/// <param name="item">The segment to locate in the DraneZo.Text.TextSegmentCollection.</param>
		/// <returns>true if item is found in the collection; otherwise, false.</returns>
		public bool Contains(TextSegment item)
		{
			return items.Contains(item);
		}

		/// <summary>
		/// Removes the first occurrence of a specific segment from the DraneZo.Text.TextSegmentCollection.
		/// </summary>
		/// <param name="item">The segment to remove from the DraneZo.Text.TextSegmentCollection.</param>
		/// <returns>true if item is successfully removed; otherwise, false. This method also returns false if 
		/// item was not found in the DraneZo.Text.TextSegmentCollection.</returns>
		public bool Remove(TextSegment item)
		{
			// IndexOf is zero-based, so 1 is added for the one-based RemoveAt, which also raises
			// itemRemoved.
			if (items.Contains(item))
			{
				RemoveAt(items.IndexOf(item) + 1);
				return true;
			}
			return false;
		}
	}
}
