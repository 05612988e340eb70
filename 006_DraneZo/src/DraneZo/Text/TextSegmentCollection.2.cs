/*
 * Keeps an ordered list of TextSegment objects behind a 1-based index, so position 1 is the first
 * segment. Add and InsertAt raise the item-added handlers once the segment is in the list.
 * RemoveAt and Remove first commit the segment's edit options, then raise the item-removed
 * handlers. The quiet variants only change the list. Handler chains live in two delegate fields
 * that are updated with a lock-free compare-and-swap loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
	public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
	{
		internal sealed class ItemEventArgs : EventArgs
		{
			public readonly TextSegment Item;

			public ItemEventArgs(TextSegment item)
			{
				Item = item;
			}
		}

		/// <summary>
		/// Forwards MoveNext, Reset and Current to the list's own enumerator, so it walks the live
		/// segment list in order.
		/// </summary>
		private sealed class Enumerator2 : IEnumerator<TextSegment>, IDisposable, IEnumerator
		{
			private IEnumerator<TextSegment> inner;

			private int position;

			object IEnumerator.Current => inner.Current;

			public TextSegment Current => inner.Current;

			public Enumerator2(List<TextSegment> segments)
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

		internal delegate void ItemEventHandler(object sender, ItemEventArgs e);

		private ItemEventHandler itemAdded;

		private ItemEventHandler itemRemoved;

		private List<TextSegment> segments = new List<TextSegment>();

		private readonly object syncRoot = new object();

		public int Count => segments.Count;

		public object SyncRoot => syncRoot;

		public bool IsSynchronized => false;

		public bool IsReadOnly => false;

		internal TextSegmentCollection()
		{
		}

		/// <summary>
		/// Builds a new combined or reduced delegate chain from the value last read.
		/// CompareExchange stores it only if the field still holds that value. Otherwise it retries
		/// with the newer chain, so concurrent add and remove calls do not drop each other's
		/// handlers.
		/// </summary>
		private static void UpdateHandler(ref ItemEventHandler target, ItemEventHandler handler, bool add)
		{
			ItemEventHandler current = target;
			ItemEventHandler seen;
			do
			{
				seen = current;
				ItemEventHandler updated = (ItemEventHandler)(add ? Delegate.Combine(seen, handler) : Delegate.Remove(seen, handler));
				current = Interlocked.CompareExchange(ref target, updated, seen);
			}
			while (current != seen);
		}

		internal void AddItemAddedHandler(ItemEventHandler handler)
		{
			UpdateHandler(ref itemAdded, handler, true);
		}

		internal void RemoveItemAddedHandler(ItemEventHandler handler)
		{
			UpdateHandler(ref itemAdded, handler, false);
		}

		internal void AddItemRemovedHandler(ItemEventHandler handler)
		{
			UpdateHandler(ref itemRemoved, handler, true);
		}

		internal void RemoveItemRemovedHandler(ItemEventHandler handler)
		{
			UpdateHandler(ref itemRemoved, handler, false);
		}

		internal IEnumerable<TextSegment> GetSegments()
		{
			return segments;
		}

		public void Add(TextSegment segment)
		{
			segments.Add(segment);
			// The segment is added before handlers run, so they already see it in Count and in
			// enumeration.
			if (itemAdded != null)
			{
				itemAdded(this, new ItemEventArgs(segment));
			}
		}

		/// <summary>
		/// Index is 1-based, so index 1 takes segments[0]. Edit options are committed while the
		/// segment is still in the list, and handlers are notified only after removal.
		/// </summary>
		internal void RemoveAt(int index)
		{
			TextSegment textSegment = segments[index - 1];
			textSegment.CommitEditOptions();
			segments.Remove(textSegment);
			if (itemRemoved != null)
			{
				itemRemoved(this, new ItemEventArgs(textSegment));
			}
		}

		/// <summary>
		/// Uses the same 1-based lookup as RemoveAt but skips committing edit options and raising
		/// events.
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
				// IndexOf is 0-based, so adding 1 turns list position 0 into index 1 as
				// RemoveAtQuietly expects.
				RemoveAtQuietly(segments.IndexOf(segment) + 1);
				return true;
			}
			return false;
		}

		/// <summary>
		/// A null segment is ignored with no event. Index 1 inserts at the front, and Count + 1
		/// appends.
		/// </summary>
		internal void InsertAt(int index, TextSegment segment)
		{
			if (segment == null)
			{
				return;
			}
			segments.Insert(index - 1, segment);
			if (itemAdded != null)
			{
				itemAdded(this, new ItemEventArgs(segment));
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new Enumerator2(segments);
		}

		public IEnumerator<TextSegment> GetEnumerator()
		{
			return new Enumerator2(segments);
		}

		/// <summary>
		/// Writes segments in list order into consecutive slots starting at index.
		/// </summary>
		public void CopyTo(TextSegment[] array, int index)
		{
			foreach (TextSegment item in GetSegments())
			{
				array.SetValue(item, index++);
				if (item.GetFontResources() != null)
				{
					item.GetFontResources();
				}
			}
		}

		internal void CopyItemsTo(TextSegment[] array, int index)
		{
			foreach (TextSegment item in GetSegments())
			{
				array.SetValue(item, index++);
				if (item.GetFontResources() != null)
				{
					item.GetFontResources();
				}
			}
		}

		public TextSegment this[int index]
		{
			get
			{
				// Accepts 1 through Count. With 3 segments, index 3 reads segments[2], and 0 or 4
				// throws.
				if (index <= 0 || index > segments.Count)
				{
					throw new IndexOutOfRangeException("Segment index must be greater than 0 and less than number of segments in the collection");
				}
				return segments[index - 1];
			}
		}

		internal TextSegment GetAt(int index)
		{
			if (index <= 0 || index > segments.Count)
			{
				throw new IndexOutOfRangeException("Segment index must be greater than 0 and less than number of segments in the collection");
			}
			return segments[index - 1];
		}

		/// <summary>
		/// Empties the list directly, so no item-removed handlers run and no edit options are
		/// committed.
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
		/// Goes through RemoveAt, so unlike RemoveQuietly it commits edit options and notifies
		/// handlers.
		/// </summary>
		public bool Remove(TextSegment item)
		{
			if (segments.Contains(item))
			{
				RemoveAt(segments.IndexOf(item) + 1);
				return true;
			}
			return false;
		}
	}
}
