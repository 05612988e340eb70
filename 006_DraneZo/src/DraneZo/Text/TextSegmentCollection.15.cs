/*
 * Holds an ordered list of TextSegment items, addressed by 1-based positions, and reports
 * additions and removals to registered handlers. Add and Insert change the list and then raise the
 * item-added handlers. Remove and RemoveAt call hdnd on the segment, drop it and raise the
 * item-removed handlers. The Silently variants and Clear change the list without calling hdnd or
 * any handler. Enumeration, CopyTo and GetSegmentList all read the same underlying list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
    public sealed class TextSegmentCollection : ICollection<TextSegment>
    {
        internal delegate void SegmentEventHandler(object sender, SegmentEventArgs e);

        private SegmentEventHandler itemAdded;

        private SegmentEventHandler itemRemoved;

        /// <summary>
        /// Backing store: list slot i holds the segment at public position i + 1.
        /// </summary>
        private List<TextSegment> segments = new List<TextSegment>();

        private readonly object syncRoot = new object();

        internal TextSegmentCollection()
        {
        }

        internal void AddItemAddedHandler(SegmentEventHandler value)
        {
            // Lock-free registration: read the field, build the combined delegate, and publish it
            // only if the field still holds what was read. If another thread changed it in
            // between, CompareExchange returns that newer value, which differs from previous, so
            // the loop retries on top of it and neither registration is lost.
            SegmentEventHandler current = itemAdded;
            SegmentEventHandler previous;
            do
            {
                previous = current;
                SegmentEventHandler combined = (SegmentEventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref itemAdded, combined, previous);
            }
            while (current != previous);
        }

        internal void RemoveItemAddedHandler(SegmentEventHandler value)
        {
            // Same compare-and-swap loop as AddItemAddedHandler, with Delegate.Remove. Removing a
            // handler that was never added leaves the list unchanged, and the loop then ends after
            // one pass.
            SegmentEventHandler current = itemAdded;
            SegmentEventHandler previous;
            do
            {
                previous = current;
                SegmentEventHandler reduced = (SegmentEventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref itemAdded, reduced, previous);
            }
            while (current != previous);
        }

        internal void AddItemRemovedHandler(SegmentEventHandler value)
        {
            SegmentEventHandler current = itemRemoved;
            SegmentEventHandler previous;
            do
            {
                previous = current;
                SegmentEventHandler combined = (SegmentEventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref itemRemoved, combined, previous);
            }
            while (current != previous);
        }

        internal void RemoveItemRemovedHandler(SegmentEventHandler value)
        {
            SegmentEventHandler current = itemRemoved;
            SegmentEventHandler previous;
            do
            {
                previous = current;
                SegmentEventHandler reduced = (SegmentEventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref itemRemoved, reduced, previous);
            }
            while (current != previous);
        }

        /// <summary>
        /// Returns the live list rather than a snapshot, so callers see later additions and
        /// removals.
        /// </summary>
        internal IEnumerable<TextSegment> GetSegmentList()
        {
            return segments;
        }

        public int Count
        {
            get
            {
                return segments.Count;
            }
        }

        public object SyncRoot
        {
            get
            {
                return syncRoot;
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
        /// Appends without a null check, unlike Insert. Handlers run after the segment is already
        /// in the list.
        /// </summary>
        public void Add(TextSegment segment)
        {
            segments.Add(segment);
            if (itemAdded != null)
            {
                itemAdded(this, new SegmentEventArgs(segment));
            }
        }

        /// <summary>
        /// index is 1-based: RemoveAt(1) takes list slot 0, and index 0 fails inside List. The
        /// segment is then removed by value, so if it appears more than once, the first equal entry
        /// goes.
        /// </summary>
        internal void RemoveAt(int index)
        {
            TextSegment segment = segments[index - 1];
            // hdnd runs before the segment leaves the list, and handlers run only after it is
            // gone.
            segment.hdnd();
            segments.Remove(segment);
            if (itemRemoved != null)
            {
                itemRemoved(this, new SegmentEventArgs(segment));
            }
        }

        /// <summary>
        /// Same 1-based lookup as RemoveAt, but no hdnd call and no handler notification.
        /// </summary>
        internal void RemoveAtSilently(int index)
        {
            TextSegment segment = segments[index - 1];
            segments.Remove(segment);
        }

        internal bool RemoveSilently(TextSegment chunk)
        {
            if (segments.Contains(chunk))
            {
                // IndexOf is 0-based, so +1 turns it into the 1-based position RemoveAtSilently
                // expects. A segment in slot 2 is passed as 3, which maps back to slot 2.
                RemoveAtSilently(segments.IndexOf(chunk) + 1);
                return true;
            }
            return false;
        }

        internal void Insert(int index, TextSegment chunk)
        {
            // A null segment is ignored: it is neither inserted nor reported.
            if (chunk == null)
            {
                return;
            }
            // 1-based position: with 3 segments, index 1 puts the chunk first and index 4 appends
            // it. Index 0 or 5 fails inside List.
            segments.Insert(index - 1, chunk);
            if (itemAdded != null)
            {
                itemAdded(this, new SegmentEventArgs(chunk));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Both enumerators wrap the list's own enumerator, so changing the collection mid-loop
            // makes the next MoveNext throw.
            return new SegmentEnumerator(segments);
        }

        public IEnumerator<TextSegment> GetEnumerator()
        {
            return new SegmentEnumerator(segments);
        }

        public void CopyTo(TextSegment[] array, int index)
        {
            // Writes entries in list order starting at array[index]. The array must have room for
            // Count entries from that point.
            foreach (TextSegment item in GetSegmentList())
            {
                array[index++] = item;
                if (item.hdnp() != null)
                {
                    item.hdnp();
                }
            }
        }

        internal void CopySegmentsTo(TextSegment[] array, int index)
        {
            foreach (TextSegment item in GetSegmentList())
            {
                array[index++] = item;
                if (item.hdnp() != null)
                {
                    item.hdnp();
                }
            }
        }

        public TextSegment this[int index]
        {
            get
            {
                // Valid positions run from 1 to Count. With 3 segments, index 3 returns slot 2,
                // while 0 or 4 throws.
                if (index <= 0 || index > segments.Count)
                {
                    throw new IndexOutOfRangeException(StringTable.alfo(-1310679147));
                }
                return segments[index - 1];
            }
        }

        /// <summary>
        /// Same 1-based bounds check and lookup as the indexer.
        /// </summary>
        internal TextSegment GetAt(int index)
        {
            if (index <= 0 || index > segments.Count)
            {
                throw new IndexOutOfRangeException(StringTable.alfo(-1310679147));
            }
            return segments[index - 1];
        }

        public void Clear()
        {
            // Empties the list without calling hdnd and without notifying item-removed handlers.
            segments.Clear();
        }

        public bool Contains(TextSegment item)
        {
            return segments.Contains(item);
        }

        public bool Remove(TextSegment item)
        {
            // Routes through RemoveAt so that hdnd and the item-removed handlers run. Returns
            // false, with no side effects, when the item is absent.
            if (segments.Contains(item))
            {
                RemoveAt(segments.IndexOf(item) + 1);
                return true;
            }
            return false;
        }

        private sealed class SegmentEnumerator : IEnumerator<TextSegment>
        {
            private IEnumerator<TextSegment> inner;

            private int position;

            public SegmentEnumerator(List<TextSegment> list)
            {
                inner = list.GetEnumerator();
            }

            public bool MoveNext()
            {
                position++;
                // Current is valid only after MoveNext has returned true.
                return inner.MoveNext();
            }

            public void Reset()
            {
                inner.Reset();
                position = 0;
            }

            object IEnumerator.Current
            {
                get
                {
                    return inner.Current;
                }
            }

            public TextSegment Current
            {
                get
                {
                    return inner.Current;
                }
            }

            public void Dispose()
            {
            }
        }

        internal sealed class SegmentEventArgs : EventArgs
        {
            /// <summary>
            /// The segment that was added or removed, fixed when the args are created.
            /// </summary>
            public readonly TextSegment Segment;

            public SegmentEventArgs(TextSegment segment)
            {
                Segment = segment;
            }
        }
    }
}
