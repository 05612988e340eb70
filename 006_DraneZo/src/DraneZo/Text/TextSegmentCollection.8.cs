using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
    /// <summary>
    /// The collection of <see cref="TextSegment" />.
    /// </summary>
    public sealed class TextSegmentCollection : ICollection<TextSegment>
    {
        internal TextSegmentCollection()
        {
        }

        private event SegmentEventHandler itemAdded;

        private event SegmentEventHandler itemRemoved;

        private readonly List<TextSegment> segments = new();

        private readonly object syncRoot = new();

        internal void AddItemAddedHandler(SegmentEventHandler handler)
        {
            // Handlers are combined without a lock. Delegates are immutable, so a new combined
            // delegate is built and swapped in only if the field still holds the value that was
            // read. If another thread changed it meanwhile, the loop retries with the newer value.
            var current = itemAdded;
            while (true)
            {
                var expected = current;
                var value = (SegmentEventHandler)Delegate.Combine(expected, handler);
                current = Interlocked.CompareExchange(ref itemAdded, value, expected);
                // Reference comparison: the swap succeeded only when the returned field value is
                // the exact instance this pass started from.
                if ((object)current == expected)
                {
                    break;
                }
            }
        }

        internal void RemoveItemAddedHandler(SegmentEventHandler handler)
        {
            // Same lock-free retry as adding. Removing a handler that was never added leaves the
            // delegate unchanged.
            var current = itemAdded;
            while (true)
            {
                var expected = current;
                var value = (SegmentEventHandler)Delegate.Remove(expected, handler);
                current = Interlocked.CompareExchange(ref itemAdded, value, expected);
                if ((object)current == expected)
                {
                    break;
                }
            }
        }

        internal void AddItemRemovedHandler(SegmentEventHandler handler)
        {
            var current = itemRemoved;
            while (true)
            {
                var expected = current;
                var value = (SegmentEventHandler)Delegate.Combine(expected, handler);
                current = Interlocked.CompareExchange(ref itemRemoved, value, expected);
                if ((object)current == expected)
                {
                    break;
                }
            }
        }

        internal void RemoveItemRemovedHandler(SegmentEventHandler handler)
        {
            var current = itemRemoved;
            while (true)
            {
                var expected = current;
                var value = (SegmentEventHandler)Delegate.Remove(expected, handler);
                current = Interlocked.CompareExchange(ref itemRemoved, value, expected);
                if ((object)current == expected)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// This returns the live list, not a copy. Changes made through this collection show up in
        /// any holder of the result.
        /// </summary>
        internal IEnumerable<TextSegment> GetSegments()
        {
            return segments;
        }

        /// <summary>
        /// Gets the number of elements in the collection
        /// </summary>
        public int Count
        {
            get { return segments.Count; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the <see cref="TextSegmentCollection" />
        /// collection.
        /// </summary>
        public object SyncRoot
        {
            // No member of this class locks on this object. Callers that share the collection
            // across threads must lock on it themselves, as IsSynchronized reports.
            get { return syncRoot; }
        }

        /// <summary>
        /// Gets a value indicating whether access to the <see cref="TextSegmentCollection" /> is synchronized (thread-safe).
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Adds an object to the end of the <see cref="TextSegmentCollection" />.
        /// </summary>
        /// <param name="segment">The object to be added to the end of the <see cref="TextSegmentCollection" />.</param>
        public void Add(TextSegment segment)
        {
            segments.Add(segment);
            if (itemAdded != null)
            {
                itemAdded(this, new SegmentEventArgs(segment));
            }
        }

        internal void RemoveAt(int index)
        {
            // The index is 1-based. The segment is read first so it can be passed to hjsf and to
            // the notification after it leaves the list.
            var textSegment = segments[index - 1];
            // This runs before the segment is removed, and only on this path. RemoveAtQuiet and
            // TryRemoveQuiet skip it.
            textSegment.hjsf();
            segments.Remove(textSegment);
            if (itemRemoved != null)
            {
                itemRemoved(this, new SegmentEventArgs(textSegment));
            }
        }

        /// <summary>
        /// This removes the segment at the 1-based index without calling hjsf and without raising
        /// itemRemoved.
        /// </summary>
        internal void RemoveAtQuiet(int index)
        {
            var item = segments[index - 1];
            segments.Remove(item);
        }

        internal bool TryRemoveQuiet(TextSegment segment)
        {
            // If the segment is absent, false is returned and nothing changes. No notification is
            // raised on either outcome.
            if (segments.Contains(segment))
            {
                RemoveAtQuiet(segments.IndexOf(segment) + 1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The index is 1-based and accepted from 1 to Count + 1. With two segments, index 3
        /// appends at the end.
        /// </summary>
        internal void InsertAt(int index, TextSegment segment)
        {
            // A null segment is ignored without error and raises no notification. Add has no such
            // check.
            if (segment == null)
            {
                return;
            }

            segments.Insert(index - 1, segment);
            if (itemAdded != null)
            {
                itemAdded(this, new SegmentEventArgs(segment));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SegmentEnumerator(segments);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="TextSegmentCollection" />.
        /// </summary>
        /// <returns>The iterator (<see cref="IEnumerator" />).</returns>
        public IEnumerator<TextSegment> GetEnumerator()
        {
            return new SegmentEnumerator(segments);
        }

        /// <summary>
        /// Copies the entire <see cref="TextSegmentCollection" /> to a one-dimensional
        /// <see cref="T:DraneZo.Text.TextSegment" /> array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional <see cref="T:DraneZo.Text.TextSegment" /> array that is the destination
        /// of the elements copied from <see cref="TextSegmentCollection" />. The array must have zero-based indexing.
        /// </param>
        /// <param name="index">The zero-based index in <c>array</c> at which copying begins.</param>
        /// <exception cref="T:System.ArgumentNullException"><c>array</c> is null reference (Nothing in Visual Basic).</exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><c>index</c> is less than zero.</exception>
        /// <exception cref="T:System.ArgumentException">
        /// The number of elements in the source <see cref="TextSegmentCollection" /> is greater than the available space
        /// from <c>index</c> to the end of the destination <c>array</c>.
        /// </exception>
        public void CopyTo(TextSegment[] array, int index)
        {
            var current = default(TextSegment);
            foreach (var item in GetSegments())
            {
                current = item;
                // Segments are copied in list order from the given position. Starting at 2 with
                // three segments fills slots 2, 3 and 4.
                array.SetValue(current, index++);
                if (current.hjsr() != null)
                {
                    current.hjsr();
                }
            }
        }

        internal void CopyItemsTo(TextSegment[] array, int index)
        {
            var current = default(TextSegment);
            foreach (var item in GetSegments())
            {
                current = item;
                array.SetValue(current, index++);
                if (current.hjsr() != null)
                {
                    current.hjsr();
                }
            }
        }

        /// <summary>
        /// Gets or sets the element at the specific index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        public TextSegment this[int index]
        {
            get
            {
                // Valid indexes run from 1 to Count, so index 0 is rejected. With three segments,
                // 1, 2 and 3 are accepted and map to list slots 0, 1 and 2.
                if (index <= 0 || index > Count)
                {
                    throw new IndexOutOfRangeException(ResourceStrings.gjzz(1336088474));
                }

                return segments[index - 1];
            }
        }

        internal TextSegment GetAt(int index)
        {
            // Same 1-based range check as the indexer, so both reject the same values.
            if (index <= 0 || index > Count)
            {
                throw new IndexOutOfRangeException(ResourceStrings.gjzz(1336088474));
            }

            return segments[index - 1];
        }

        /// <summary>
        /// Removes all objects from the <see cref="TextSegmentCollection" />.
        /// </summary>
        public void Clear()
        {
            // No itemRemoved notification is raised for the cleared segments, and hjsf is not
            // called on them.
            segments.Clear();
        }

        /// <summary>
        /// Determines whether an element is in the <see cref="TextSegmentCollection" />.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="TextSegmentCollection" />.</param>
        /// <returns>
        /// <see langword="true" /> if <c>item</c> is found in the <see cref="TextSegmentCollection" />; otherwise,
        /// <see langword="false" />.
        /// </returns>
        public bool Contains(TextSegment item)
        {
            return segments.Contains(item);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="TextSegmentCollection" />.
        /// </summary>
        /// <param name="item">The object to remove from the <see cref="TextSegmentCollection" />.</param>
        /// <returns>
        /// <see langword="true" /> if <c>item</c> is successfully removed from the <see cref="TextSegmentCollection" />;
        /// otherwise, <see langword="false" />. This method also returns <see langword="false" /> if <c>item</c> was not
        /// found in the <see cref="TextSegmentCollection" />.
        /// </returns>
        public bool Remove(TextSegment item)
        {
            if (segments.Contains(item))
            {
                // IndexOf is zero-based, so one is added. A segment in list slot 0 is removed
                // through RemoveAt(1). The itemRemoved notification fires only when the item was
                // found.
                RemoveAt(segments.IndexOf(item) + 1);
                return true;
            }

            return false;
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
        /// This wraps the list's own enumerator, so changing the collection during enumeration
        /// makes the next MoveNext throw InvalidOperationException.
        /// </summary>
        private sealed class SegmentEnumerator : IEnumerator<TextSegment>
        {
            private readonly IEnumerator<TextSegment> enumerator;

            private int position;

            public SegmentEnumerator(List<TextSegment> list)
            {
                enumerator = list.GetEnumerator();
            }

            public bool MoveNext()
            {
                position++;
                return enumerator.MoveNext();
            }

            public void Reset()
            {
                enumerator.Reset();
                position = 0;
            }

            object IEnumerator.Current
            {
                get { return enumerator.Current; }
            }

            public TextSegment Current
            {
                get { return enumerator.Current; }
            }

            public void Dispose()
            {
            }
        }

        internal delegate void SegmentEventHandler(object sender, SegmentEventArgs args);
    }
}
