using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents the text segments collection.
    /// </summary>
    public sealed class TextSegmentCollection : ICollection<TextSegment>
    {
        /// <summary>
        /// Carries the text segment that was added to or removed from the collection.
        /// </summary>
        internal sealed class SegmentEventArgs : EventArgs
        {
            /// <summary>
            /// Gets the segment.
            /// </summary>
            public readonly TextSegment Segment;
            /// <summary>
            /// Initialize a new instance of the SegmentEventArgs class.
            /// </summary>
            public SegmentEventArgs(TextSegment segment) : base()
            {
                Segment = segment;
            }
        }
        internal delegate void SegmentChangedHandler(object sender, SegmentEventArgs e);
        private SegmentChangedHandler _addedHandler;
        private SegmentChangedHandler _removedHandler;
        internal TextSegmentCollection()
        {
        }
        /// <summary>
        /// Lock-free subscribe: the compare-exchange only stores the combined delegate if the field
        /// still holds the one read, and otherwise the loop retries with the newer value, so
        /// concurrent subscribers are never lost.
        /// </summary>
        internal void AddSegmentAddedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler priorHandler;
            SegmentChangedHandler currentHandler = _addedHandler;
            do
            {
                priorHandler = currentHandler;
                SegmentChangedHandler d = (SegmentChangedHandler)Delegate.Combine(priorHandler, handler);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref _addedHandler, d, priorHandler);
            }
            while (currentHandler != priorHandler);
        }
        /// <summary>
        /// Same retry loop as subscribing. Removing a handler that was never added leaves the field
        /// as it is.
        /// </summary>
        internal void RemoveSegmentAddedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler priorHandler;
            SegmentChangedHandler currentHandler = _addedHandler;
            do
            {
                priorHandler = currentHandler;
                SegmentChangedHandler d = (SegmentChangedHandler)Delegate.Remove(priorHandler, handler);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref _addedHandler, d, priorHandler);
            }
            while (currentHandler != priorHandler);
        }
        internal void AddSegmentRemovedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler priorHandler;
            SegmentChangedHandler currentHandler = _removedHandler;
            do
            {
                priorHandler = currentHandler;
                SegmentChangedHandler d = (SegmentChangedHandler)Delegate.Combine(priorHandler, handler);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref _removedHandler, d, priorHandler);
            }
            while (currentHandler != priorHandler);
        }
        internal void RemoveSegmentRemovedHandler(SegmentChangedHandler handler)
        {
            SegmentChangedHandler priorHandler;
            SegmentChangedHandler currentHandler = _removedHandler;
            do
            {
                priorHandler = currentHandler;
                SegmentChangedHandler d = (SegmentChangedHandler)Delegate.Remove(priorHandler, handler);
                currentHandler = System.Threading.Interlocked.CompareExchange(ref _removedHandler, d, priorHandler);
            }
            while (currentHandler != priorHandler);
        }
        /// <summary>
        /// Hands back the live list rather than a copy, so callers see later adds and removals.
        /// </summary>
        internal IEnumerable<TextSegment> GetSegments()
        {
            return innerList;
        }
        #region Private Fields
        private List<TextSegment> innerList = new List<TextSegment>();
        /// <summary>
        /// None of the methods here lock on this object. It only serves callers who synchronise
        /// access themselves, which is why IsSynchronized is false.
        /// </summary>
        private readonly object internalSyncRoot = new object();
        #endregion
        #region Public Properties
        /// <summary>
        /// Gets the number of items in the collection.
        /// </summary>
        public int Count => innerList.Count;
        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot => internalSyncRoot;
        /// <summary>
        /// Gets a value indicating whether access to the ICollection is synchronized (thread safe).
        /// </summary>
        public bool IsSynchronized => false;
        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly => false;
        #endregion
        #region Public methods
        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="segment">The item to add to the collection.</param>
        public void Add(TextSegment segment)
        {
            innerList.Add(segment);
            // Handlers run after the segment is already in the list, so they see the new Count.
            if (_addedHandler != null)
                _addedHandler(this, new SegmentEventArgs(segment));
        }
        /// <summary>
        /// The index is one-based, so 1 removes the first segment. hjnh runs before the segment
        /// leaves the list, and the removed event fires only after the list has changed.
        /// </summary>
        internal void RemoveAt(int index)
        {
            TextSegment segment = innerList[index - 1];
            segment.hjnh();
            innerList.Remove(segment);
            if (_removedHandler != null)
                _removedHandler(this, new SegmentEventArgs(segment));
        }
        /// <summary>
        /// Takes out the segment at the one-based index with no hjnh call and no removed event, so
        /// listeners are not told.
        /// </summary>
        internal void RemoveWithoutNotify(int index)
        {
            TextSegment segment = innerList[index - 1];
            innerList.Remove(segment);
        }
        internal bool TryRemoveSegment(TextSegment target)
        {
            if (innerList.Contains(target))
            {
                // IndexOf is zero-based, so one is added to match the one-based index that
                // RemoveWithoutNotify expects.
                RemoveWithoutNotify(innerList.IndexOf(target) + 1);
                return true;
            }
            return false;
        }
        /// <summary>
        /// The index is one-based. With three segments, an index of 4 appends, and an index of 1
        /// puts the segment first.
        /// </summary>
        internal void InsertAt(int index, TextSegment segment)
        {
            // A null segment is ignored with no event, whereas Add stores and reports a null.
            if (segment == null)
                return;
            innerList.Insert(index - 1, segment);
            if (_addedHandler != null)
                _addedHandler(this, new SegmentEventArgs(segment));
        }
        #endregion
        #region Interface implementation
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return new SegmentEnumerator(innerList);
        }

        /// <summary>
        /// Returns the IEnumerator interface for the class.
        /// </summary>
        /// <returns>IEnumerator interface for the class.</returns>
        public IEnumerator<TextSegment> GetEnumerator()
        {
            return new SegmentEnumerator(innerList);
        }

        /// <summary>
        /// Copies the elements of the ICollection to an Array, starting at a particular Array index.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="index">The index.</param>
        public void CopyTo(TextSegment[] array, int index)
        {
            // The array needs Count free slots from index on. For example, three segments copied
            // at index 2 fill slots 2, 3 and 4.
            foreach (TextSegment segment in GetSegments())
            {
                array.SetValue(segment, index);
                if (segment.hjnt() != null)
                    segment.hjnt();
                index++;
            }
        }
        internal void CopyItemsTo(TextSegment[] array, int index)
        {
            foreach (TextSegment segment in GetSegments())
            {
                array.SetValue(segment, index);
                if (segment.hjnt() != null)
                    segment.hjnt();

                index++;
            }
        }
        #endregion
        #region Indexes
        /// <summary>
        /// Gets the element at a one based index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The <see cref="TextSegment"/>.</returns>
        public TextSegment this[int index]
        {
            // Valid indexes run from 1 to Count. An index of 0 or one past Count throws here
            // rather than in the list.
            get { if (index <= 0 || index > innerList.Count) throw new IndexOutOfRangeException(ResourceStrings.dsku(8713455)); return innerList[index - 1]; }
        }
        internal TextSegment GetAt(int index)
        {
            if (index <= 0 || index > innerList.Count) throw new IndexOutOfRangeException(ResourceStrings.dsku(8713455)); return innerList[index - 1];
        }

        #endregion
        #region Methods
        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        public void Clear()
        {
            // Empties the list without calling hjnh and without raising removed events.
            innerList.Clear();
        }

        /// <summary>
        /// Checks, whether a specified text segment contains in a collection.
        /// </summary>
        /// <param name="item">Text segment to check.</param>
        /// <returns><b>true</b> if text segment contains in a collection; otherwise, <b>false</b>.</returns>
        public bool Contains(TextSegment item)
        {
            return innerList.Contains(item);
        }

        /// <summary>
        /// Removes a specified text segment from a collection.
        /// </summary>
        /// <param name="item">Text segment to remove.</param>
        /// <returns><b>true</b> if text segment is successfully removed; otherwise, <b>false</b>.</returns>
        public bool Remove(TextSegment item)
        {
            if (innerList.Contains(item))
            {
                // Goes through RemoveAt, so a public removal raises the removed event.
                // TryRemoveSegment does not.
                RemoveAt(innerList.IndexOf(item) + 1);
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #region Inner classes
        private sealed class SegmentEnumerator : IEnumerator<TextSegment>
        {
            private IEnumerator<TextSegment> _enumerator;
            private int _iteration;

            public SegmentEnumerator(List<TextSegment> list)
            {
                // Wraps the list's own enumerator, so changing the collection during a foreach
                // makes the next MoveNext throw InvalidOperationException.
                _enumerator = list.GetEnumerator();
            }

            object IEnumerator.Current => _enumerator.Current;

            public bool MoveNext()
            {
                _iteration++;
                return _enumerator.MoveNext();
            }
            public void Reset()
            {
                _enumerator.Reset();
                _iteration = 0;
            }
            public TextSegment Current => _enumerator.Current;

            public void Dispose()
            {
            }
        }
        #endregion
    }
}
