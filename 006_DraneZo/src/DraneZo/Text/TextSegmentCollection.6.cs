using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// this class represents container for TextSegments
    /// </summary>
    public sealed class TextSegmentCollection : ICollection<TextSegment>
    {
        private SegmentChangedHandler segmentAdded;
        private SegmentChangedHandler segmentRemoved;

        private List<TextSegment> segments = new List<TextSegment>();

        private readonly object syncRoot = new object();

        internal TextSegmentCollection()
        {
        }

        /// <summary>
        /// Lock-free add: combine with the current delegate and publish it only if no other thread
        /// changed the field meanwhile. Otherwise retry with the newer value, so concurrent
        /// subscriptions are never lost.
        /// </summary>
        internal void AddSegmentAddedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler Action = segmentAdded;
            SegmentChangedHandler val;
            do
            {
                val = Action;
                SegmentChangedHandler value = (SegmentChangedHandler)global::System.Delegate.Combine(val, handler);
                Action = global::System.Threading.Interlocked.CompareExchange(ref segmentAdded, value, val);
            }
            while ((object)Action != val);
        }

        /// <summary>
        /// Same compare-and-swap retry as the add methods, using Delegate.Remove. Removing a
        /// handler that was never added leaves the field unchanged.
        /// </summary>
        internal void RemoveSegmentAddedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler Action = segmentAdded;
            SegmentChangedHandler val;
            do
            {
                val = Action;
                SegmentChangedHandler value = (SegmentChangedHandler)global::System.Delegate.Remove(val, handler);
                Action = global::System.Threading.Interlocked.CompareExchange(ref segmentAdded, value, val);
            }
            while ((object)Action != val);
        }

        /// <summary>
        /// Same retry pattern as AddSegmentAddedHandler, applied to the removal event.
        /// </summary>
        internal void AddSegmentRemovedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler Action = segmentRemoved;
            SegmentChangedHandler val;
            do
            {
                val = Action;
                SegmentChangedHandler value = (SegmentChangedHandler)global::System.Delegate.Combine(val, handler);
                Action = global::System.Threading.Interlocked.CompareExchange(ref segmentRemoved, value, val);
            }
            while ((object)Action != val);
        }

        /// <summary>
        /// Same retry pattern as RemoveSegmentAddedHandler, applied to the removal event.
        /// </summary>
        internal void RemoveSegmentRemovedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler Action = segmentRemoved;
            SegmentChangedHandler val;
            do
            {
                val = Action;
                SegmentChangedHandler value = (SegmentChangedHandler)global::System.Delegate.Remove(val, handler);
                Action = global::System.Threading.Interlocked.CompareExchange(ref segmentRemoved, value, val);
            }
            while ((object)Action != val);
        }

        /// <summary>
        /// Returns the live backing list, not a copy, so callers see later changes.
        /// </summary>
        internal IEnumerable<TextSegment> GetSegmentList() => this.segments;

        /// <summary>
        /// Gets a value indicating whether the collection size.
        /// </summary>
        /// <value>Size of the collection.</value>
        public int Count => this.segments.Count;

        /// <summary>
        /// The object that can be used to synchronize access to the collection
        /// </summary>
        public object SyncRoot => this.syncRoot;

        /// <summary>
        /// Gets a value indicating whether access to the collection is synchronized.
        /// </summary>
        /// <value><c>true</c> if this instance is synchronized; otherwise, <c>false</c>.</value>
        public bool IsSynchronized => false;

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly => false;

        /// <summary>
        /// Adds an item to the collection
        /// </summary>
        /// <param name="segment">The DraneZo.TextSegment object to add to the end of the DraneZo.TextSegmentCollection</param>
        public void Add(TextSegment segment)
        {
            // The segment is stored before subscribers are told, so handlers already see it in the
            // collection. A null segment is accepted here, unlike in InsertAt.
            this.segments.Add(segment);
            if (segmentAdded != null)
                segmentAdded(this, new SegmentEventArgs(segment));
        }

        /// <summary>
        /// The index is 1-based. An index outside 1..Count makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal void RemoveAt(int index)
        {
            TextSegment textSegment = segments[index - 1];
            textSegment.hjow();
            segments.Remove(textSegment);
            // Subscribers are notified only after the segment has left the list.
            if (segmentRemoved != null)
                segmentRemoved(this, new SegmentEventArgs(textSegment));
        }

        /// <summary>
        /// Removes the segment without notifying the removal subscribers.
        /// </summary>
        internal void RemoveAtWithoutEvent(int index)
        {
            TextSegment item = segments[index - 1];
            segments.Remove(item);
        }

        internal bool TryRemoveSegment(TextSegment segment)
        {
            if (segments.Contains(segment))
            {
                // IndexOf is 0-based, so add 1 to match the 1-based RemoveAtWithoutEvent.
                RemoveAtWithoutEvent(segments.IndexOf(segment) + 1);
                return true;
            }
            return false;
        }

        internal void InsertAt(int index, TextSegment segment)
        {
            // A null segment is silently ignored, and no event is raised.
            if (segment == null)
                return;
            // Converts to the List's 0-based position. For example, index 1 inserts at the front
            // and index Count + 1 appends. Any other index makes Insert throw.
            segments.Insert(index - 1, segment);
            if (segmentAdded != null)
                segmentAdded(this, new SegmentEventArgs(segment));
        }

        /// <summary>
        /// Enumerates the live list. Adding or removing segments during enumeration makes the List
        /// enumerator throw InvalidOperationException.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator() => new SegmentEnumerator(this.segments);

        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        /// <returns>A System.Collections.IEnumerator<TextSegment> for the entire DraneZo.TextSegmentCollection. </returns>
        public IEnumerator<TextSegment> GetEnumerator() => new SegmentEnumerator(this.segments);

        /// <summary>
        /// Copies the entire collection to a compatible one-dimensional System.Array, starting at the specified index of the target System.Array.
        /// </summary>
        /// <param name="array">The one-dimensional DraneZo.TextSegment that is the destination of the DraneZo.TextSegmentCollection elements copied from DraneZo.TextSegmentCollection</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(TextSegment[] array, int index)
        {
            // Copies in collection order, starting at the 0-based array index. The array must have
            // room for Count elements from that index.
            foreach (TextSegment textSegment in GetSegmentList())
            {
                array.SetValue(textSegment, index++);
                if (textSegment.hjpi() != null)
                    textSegment.hjpi();
            }
        }

        internal void CopyToArray(TextSegment[] array, int index)
        {
            foreach (TextSegment textSegment in GetSegmentList())
            {
                array.SetValue(textSegment, index++);
                if (textSegment.hjpi() != null)
                    textSegment.hjpi();
            }
        }

        /// <summary>
        ///  Gets TextSegment with specified index.
        /// </summary>
        /// <param name="index">index of TextSegment to be returned. Valid value is any positive index of existing segment.</param>
        /// <returns>TextSegment with specified index.</returns>
        /// <exception cref="T:System.IndexOutOfRangeException">Exception is thrown when the specified index is not valid.</exception>
        public TextSegment this[int index]
        {
            get
            {
                // The range check here makes a bad index throw IndexOutOfRangeException rather
                // than the List's ArgumentOutOfRangeException. With Count 3, indexes 1 to 3 are
                // valid and index 3 returns the element at list position 2.
                if (index <= 0 || index > this.segments.Count)
                    throw new IndexOutOfRangeException("Please provide a valid index");
                return segments[index - 1];
            }
        }

        internal TextSegment GetAt(int index)
        {
            // Same 1-based check as the indexer.
            if (index <= 0 || index > this.segments.Count)
                throw new IndexOutOfRangeException("Please provide a valid index");
            return segments[index - 1];
        }

        /// <summary>Removes all items from the collection</summary>
        public void Clear() => this.segments.Clear();

        /// <summary>
        /// Determines whether the collection contains the specified TextSegment.
        /// </summary>
        /// <param name="item">The DraneZo.TextSegment to check</param>
        public bool Contains(TextSegment item) => this.segments.Contains(item);

        /// <summary>
        /// Remove the specified TextSegment
        /// </summary>
        /// <param name="item"> The DraneZo.TextSegment to remove</param>
        /// <returns>false if item not found in the collection, otherwise true.</returns>
        public bool Remove(TextSegment item)
        {
            if (segments.Contains(item))
            {
                // Converts the 0-based IndexOf result to the 1-based index RemoveAt expects. This
                // path does raise the removal event.
                RemoveAt(segments.IndexOf(item) + 1);
                return true;
            }
            return false;
        }

        /// <summary>This class represents enumerator for the container of the segments</summary>
        private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IDisposable, IEnumerator
        {
            private IEnumerator<TextSegment> inner;
            private int position;

            public SegmentEnumerator(List<TextSegment> segments)
                => this.inner = (IEnumerator<TextSegment>)segments.GetEnumerator();

            public bool MoveNext()
            {
                ++this.position;
                return this.inner.MoveNext();
            }

            public void Reset()
            {
                this.inner.Reset();
                this.position = 0;
            }

            object IEnumerator.Current => (object)this.inner.Current;

            public TextSegment Current => this.inner.Current;

            public void Dispose()
            {
            }
        }

        internal sealed class SegmentEventArgs : EventArgs
        {
            public readonly TextSegment Segment;

            public SegmentEventArgs(TextSegment segment) => this.Segment = segment;
        }

        internal delegate void SegmentChangedHandler(object obj, SegmentEventArgs args);
    }
}
