/*
 * Keeps an ordered list of text segments addressed by 1-based positions and notifies internally
 * registered handlers when segments are added or removed. Handlers are attached and detached
 * through lock-free compare-and-swap loops, while the list itself is changed without any locking.
 * Add, InsertAt, RemoveAt and Remove raise notifications; RemoveAtWithoutNotify, TryRemove and
 * Clear change the list silently. Enumeration and the copy methods walk the underlying list in
 * insertion order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
    /// <summary>
    /// Mixes conventions: the indexer, GetAt, InsertAt and RemoveAt take 1-based positions, while
    /// CopyTo takes a 0-based array offset.
    /// </summary>
    public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
    {
        /// <summary>
        /// Multicast delegate run after a segment enters the list; null while no handler is
        /// attached.
        /// </summary>
        private SegmentChangedHandler addedHandler;

        private SegmentChangedHandler removedHandler;

        /// <summary>
        /// Backing store in insertion order; position n in this class's API is element n-1 here.
        /// </summary>
        private readonly List<TextSegment> segments = new List<TextSegment>();

        /// <summary>
        /// Handed out by SyncRoot; no member of this class locks on it.
        /// </summary>
        private readonly object syncRoot = new object();

        internal TextSegmentCollection()
        {
        }

        internal void AddAddedHandler(SegmentChangedHandler handler)
        {
            // Retry loop: build the combined delegate from the snapshot, then swap it in only if
            // the field still holds that snapshot. If another thread changed the field meanwhile,
            // CompareExchange returns the newer value and the loop combines again from it, so
            // neither registration is lost.
            SegmentChangedHandler current = this.addedHandler;
            SegmentChangedHandler previous;
            do
            {
                previous = current;
                SegmentChangedHandler value = (SegmentChangedHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange<SegmentChangedHandler>(ref this.addedHandler, value, previous);
            }
            while (current != previous);
        }

        internal void RemoveAddedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler current = this.addedHandler;
            SegmentChangedHandler previous;
            do
            {
                previous = current;
                // Delegate.Remove drops the last matching invocation; if the handler was never
                // attached, the value is unchanged and the loop ends after one swap.
                SegmentChangedHandler value = (SegmentChangedHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange<SegmentChangedHandler>(ref this.addedHandler, value, previous);
            }
            while (current != previous);
        }

        /// <summary>
        /// Same retry pattern as AddAddedHandler, applied to the removed-handler field.
        /// </summary>
        internal void AddRemovedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler current = this.removedHandler;
            SegmentChangedHandler previous;
            do
            {
                previous = current;
                SegmentChangedHandler value = (SegmentChangedHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange<SegmentChangedHandler>(ref this.removedHandler, value, previous);
            }
            while (current != previous);
        }

        internal void RemoveRemovedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler current = this.removedHandler;
            SegmentChangedHandler previous;
            do
            {
                previous = current;
                SegmentChangedHandler value = (SegmentChangedHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange<SegmentChangedHandler>(ref this.removedHandler, value, previous);
            }
            while (current != previous);
        }

        /// <summary>
        /// Returns the live list, not a snapshot, so later changes are visible through it.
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
                // The list is changed without taking any lock, so this reports false.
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

        public void Add(TextSegment segment)
        {
            // The list is updated before handlers run, so they already see the new segment in
            // Count. Null is not rejected here and is stored and reported like any other value.
            this.segments.Add(segment);
            if (this.addedHandler != null)
            {
                this.addedHandler(this, new SegmentEventArgs(segment));
            }
        }

        internal void RemoveAt(int index)
        {
            // Position 1 maps to segments[0]; position 0 or one beyond Count makes List throw
            // ArgumentOutOfRangeException before anything changes.
            TextSegment textSegment = this.segments[index - 1];
            // hedu is called while the segment is still in the list and before handlers are
            // notified.
            textSegment.hedu();
            // Removal is by value, so if the same segment appears twice, the first occurrence is
            // removed, which may not be the one at index.
            this.segments.Remove(textSegment);
            if (this.removedHandler != null)
            {
                this.removedHandler(this, new SegmentEventArgs(textSegment));
            }
        }

        internal void RemoveAtWithoutNotify(int index)
        {
            TextSegment textSegment = this.segments[index - 1];
            this.segments.Remove(textSegment);
        }

        internal bool TryRemove(TextSegment segment)
        {
            if (this.segments.Contains(segment))
            {
                // Adding 1 converts List's 0-based IndexOf into this class's 1-based position.
                // Unlike Remove, this path skips hedu and the removed handlers.
                this.RemoveAtWithoutNotify(this.segments.IndexOf(segment) + 1);
                return true;
            }
            return false;
        }

        internal void InsertAt(int index, TextSegment segment)
        {
            // A null segment is ignored without inserting or notifying.
            if (segment == null)
            {
                return;
            }
            // Position 1 inserts at the front and Count+1 appends; e.g. with 2 segments, 3
            // appends, and 4 or 0 makes List throw.
            this.segments.Insert(index - 1, segment);
            if (this.addedHandler != null)
            {
                this.addedHandler(this, new SegmentEventArgs(segment));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Built on List's enumerator, so changing the collection during a foreach makes the
            // next MoveNext throw InvalidOperationException.
            return new SegmentEnumerator(this.segments);
        }

        public IEnumerator<TextSegment> GetEnumerator()
        {
            return new SegmentEnumerator(this.segments);
        }

        /// <summary>
        /// index is a 0-based array offset; e.g. with 3 segments and index 2, array[2], array[3]
        /// and array[4] are filled, and the array's own bounds checks apply.
        /// </summary>
        public void CopyTo(TextSegment[] array, int index)
        {
            foreach (TextSegment textSegment in this.GetSegments())
            {
                array.SetValue(textSegment, index);
                index++;
                if (textSegment.heeg() != null)
                {
                    textSegment.heeg();
                }
            }
        }

        /// <summary>
        /// Same walk as CopyTo, reachable only from inside the assembly.
        /// </summary>
        internal void CopyInto(TextSegment[] array, int index)
        {
            foreach (TextSegment textSegment in this.GetSegments())
            {
                array.SetValue(textSegment, index);
                index++;
                if (textSegment.heeg() != null)
                {
                    textSegment.heeg();
                }
            }
        }

        public TextSegment this[int index]
        {
            get
            {
                // Valid positions are 1 to Count; with 3 segments, 0 and 4 both throw.
                if (index <= 0 || index > this.segments.Count)
                {
                    throw new IndexOutOfRangeException(StringResources.cpps(-1036417922));
                }
                return this.segments[index - 1];
            }
        }

        internal TextSegment GetAt(int index)
        {
            if (index <= 0 || index > this.segments.Count)
            {
                throw new IndexOutOfRangeException(StringResources.cpps(-1036417922));
            }
            return this.segments[index - 1];
        }

        public void Clear()
        {
            // Empties the list without calling hedu or the removed handlers.
            this.segments.Clear();
        }

        public bool Contains(TextSegment item)
        {
            return this.segments.Contains(item);
        }

        public bool Remove(TextSegment item)
        {
            if (this.segments.Contains(item))
            {
                // Goes through RemoveAt, so hedu and the removed handlers run, unlike TryRemove.
                this.RemoveAt(this.segments.IndexOf(item) + 1);
                return true;
            }
            return false;
        }

        internal sealed class SegmentEventArgs : EventArgs
        {
            public readonly TextSegment Segment;

            public SegmentEventArgs(TextSegment segment)
            {
                this.Segment = segment;
            }
        }

        /// <summary>
        /// Forwards to the list's own enumerator, so order and modification checks are those of
        /// List&lt;T&gt;.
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

        /// <summary>
        /// sender is the collection that raised the notification; e carries the affected segment.
        /// </summary>
        internal delegate void SegmentChangedHandler(object sender, SegmentEventArgs e);
    }
}
