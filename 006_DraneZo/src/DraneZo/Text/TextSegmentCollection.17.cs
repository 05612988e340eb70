/*
 * Keeps an ordered list of TextSegment items that callers address by 1-based position, and
 * notifies internal subscribers when segments are added or removed. Subscribing to the added and
 * removed handlers goes through lock-free compare-and-swap loops. Add, InsertAt, RemoveAt and
 * Remove change the list first and then fire those handlers. The WithoutEvent variants and Clear
 * change the list without firing anything. Enumeration and copying walk the same underlying List,
 * so changing the collection while iterating makes the List enumerator throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents iterable <see cref="TextSegment"/> collection.
    /// </summary>
    public sealed class TextSegmentCollection : ICollection<TextSegment>
    {
        /// <summary>
        /// Backing store; public position n maps to segments[n - 1].
        /// </summary>
        private readonly List<TextSegment> segments = new List<TextSegment>();
        private readonly object syncRoot = new object();

        /// <summary>
        /// Multicast delegate run after Add and InsertAt; it changes only through AddAddedHandler
        /// and RemoveAddedHandler.
        /// </summary>
        private SegmentEventHandler added;

        /// <summary>
        /// Multicast delegate run after RemoveAt and Remove; it changes only through
        /// AddRemovedHandler and RemoveRemovedHandler.
        /// </summary>
        private SegmentEventHandler removed;

        internal TextSegmentCollection()
        {
        }

        internal void AddAddedHandler(SegmentEventHandler handler)
        {
            // Reads the field, builds the combined delegate and publishes it only if the field
            // still holds the value that was read.
            for (var current = added; ;)
            {
                var expected = current;
                var combined = (SegmentEventHandler) Delegate.Combine(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref added, combined, expected);
                // If another thread swapped the field in between, CompareExchange returns that
                // newer value, which becomes the next expected and is recombined, so no concurrent
                // subscription is lost.
                if (current == expected)
                {
                    break;
                }
            }
        }

        internal void RemoveAddedHandler(SegmentEventHandler handler)
        {
            for (var current = added; ;)
            {
                var expected = current;
                // Delegate.Remove yields null once the last handler is gone, which the null checks
                // before each invocation rely on.
                var combined = (SegmentEventHandler) Delegate.Remove(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref added, combined, expected);
                if (current == expected)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Same compare-and-swap loop as for the added handlers, applied to the removed field.
        /// </summary>
        internal void AddRemovedHandler(SegmentEventHandler handler)
        {
            for (var current = removed; ;)
            {
                var expected = current;
                var combined = (SegmentEventHandler) Delegate.Combine(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref removed, combined, expected);
                if (current == expected)
                {
                    break;
                }
            }
        }

        internal void RemoveRemovedHandler(SegmentEventHandler handler)
        {
            for (var current = removed; ;)
            {
                var expected = current;
                var combined = (SegmentEventHandler) Delegate.Remove(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref removed, combined, expected);
                if (current == expected)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the live list itself, not a copy.
        /// </summary>
        internal IEnumerable<TextSegment> SnapshotSegments()
        {
            return segments;
        }

        internal sealed class SegmentEventArgs : EventArgs
        {
            public readonly TextSegment Segment;

            public SegmentEventArgs(TextSegment segment)
            {
                this.Segment = segment;
            }
        }

        /// <inheritdoc />
        public int Count => segments.Count;

        /// <inheritdoc />
        public object SyncRoot => syncRoot;

        /// <inheritdoc />
        public bool IsSynchronized => false;

        /// <inheritdoc />
        public bool IsReadOnly => false;

        /// <summary>
        /// Adds new segment to the collection.
        /// </summary>
        /// <param name="segment">New segment.</param>
        public void Add(TextSegment segment)
        {
            // The segment is already stored when handlers run, so they see the updated Count; a
            // null segment is accepted here, unlike in InsertAt.
            segments.Add(segment);

            if (added != null)
            {
                added(this, new SegmentEventArgs(segment));
            }
        }

        internal void RemoveAt(int index)
        {
            // The index is 1-based: index 1 reads segments[0], and index 0 or Count+1 throws from
            // List.
            var segment = segments[index - 1];
            // hdlr runs while the segment is still in the list and before the removed handlers.
            segment.hdlr();
            // Removes by value, so with duplicates the first equal entry is taken out, which may
            // sit before index.
            segments.Remove(segment);

            if (removed != null)
            {
                removed(this, new SegmentEventArgs(segment));
            }
        }

        internal void RemoveAtWithoutEvent(int index)
        {
            var segment = segments[index - 1];
            segments.Remove(segment);
        }

        internal bool RemoveWithoutEvent(TextSegment segment)
        {
            if (segments.Contains(segment))
            {
                // IndexOf is 0-based; adding 1 converts it to the 1-based index
                // RemoveAtWithoutEvent expects.
                RemoveAtWithoutEvent(segments.IndexOf(segment) + 1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// With Count 2, InsertAt(1) puts the segment first and InsertAt(3) appends it; a null
        /// segment is ignored and raises no event.
        /// </summary>
        internal void InsertAt(int index, TextSegment segment)
        {
            if (segment == null)
            {
                return;
            }

            segments.Insert(index - 1, segment);

            if (added != null)
            {
                added(this, new SegmentEventArgs(segment));
            }
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator() => new SegmentEnumerator(segments);

        /// <inheritdoc />
        public IEnumerator<TextSegment> GetEnumerator() => new SegmentEnumerator(segments);

        /// <inheritdoc />
        public void CopyTo(TextSegment[] array, int index)
        {
            foreach (var ar in SnapshotSegments())
            {
                // Slots advance from index, so two segments with index 3 fill array[3] and
                // array[4]; hdmd runs on each non-null segment after it is stored.
                array.SetValue(ar, index++);
                ar?.hdmd();
            }
        }

        internal void CopySegmentsTo(TextSegment[] array, int index)
        {
            foreach (var ar in SnapshotSegments())
            {
                array.SetValue(ar, index++);
                ar?.hdmd();
            }
        }

        public TextSegment this[int index]
        {
            get
            {
                // With Count 3 only indexes 1, 2 and 3 pass this check.
                if (index <= 0 || index > segments.Count)
                {
                    throw new IndexOutOfRangeException(StringTable.gsek(-701551502));
                }

                return segments[index - 1];
            }
        }

        internal TextSegment GetSegmentAt(int index)
        {
            if (index <= 0 || index > segments.Count)
            {
                throw new IndexOutOfRangeException(StringTable.gsek(-701551502));
            }

            return segments[index - 1];
        }

        /// <inheritdoc />
        public void Clear()
        {
            // Neither hdlr nor the removed handlers run for the cleared segments.
            segments.Clear();
        }

        /// <inheritdoc />
        public bool Contains(TextSegment item)
        {
            return segments.Contains(item);
        }

        /// <inheritdoc />
        public bool Remove(TextSegment item)
        {
            if (segments.Contains(item))
            {
                // Goes through RemoveAt, so hdlr and the removed handlers run, unlike
                // RemoveWithoutEvent.
                RemoveAt(segments.IndexOf(item) + 1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Forwards MoveNext, Reset and Current to the List enumerator over the backing list.
        /// </summary>
        private sealed class SegmentEnumerator : IEnumerator<TextSegment>
        {
            private IEnumerator<TextSegment> inner;

            private int position;

            public SegmentEnumerator(List<TextSegment> list)
            {
                inner = list.GetEnumerator();
            }

            /// <inheritdoc />
            public bool MoveNext()
            {
                position++;
                return inner.MoveNext();
            }

            /// <inheritdoc />
            public void Reset()
            {
                inner.Reset();
                position = 0;
            }

            /// <inheritdoc />
            object IEnumerator.Current => inner.Current;

            /// <inheritdoc />
            public TextSegment Current => inner.Current;

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// Shared signature of both handler fields; the sender is the collection and the args carry
        /// the affected segment.
        /// </summary>
        internal delegate void SegmentEventHandler(object sender, SegmentEventArgs e);
    }
}
