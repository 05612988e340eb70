using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
    {
        #region Fields

        internal delegate void SegmentHandler(object sender, SegmentEventArgs e);
        private List<TextSegment> m_segments = new List<TextSegment>();
        readonly object m_locker = new object();

        private SegmentHandler m_onAdd;
        private SegmentHandler m_onDelete;

        #endregion

        internal TextSegmentCollection()
        {
        }

        #region Handlers

        /// <summary>
        /// Subscribes a handler that is called when new segment is added into the collection
        /// </summary>
        internal void AddAddedHandler(SegmentHandler handler)
        {
            m_onAdd = (SegmentHandler)Delegate.Combine(m_onAdd, handler);
        }

        /// <summary>
        /// Removing a handler that was never added leaves the subscriptions unchanged.
        /// </summary>
        internal void RemoveAddedHandler(SegmentHandler handler)
        {
            m_onAdd = (SegmentHandler)Delegate.Remove(m_onAdd, handler);
        }

        /// <summary>
        /// Subscribes a handler that is called when one of the segments is deleted from the collection
        /// </summary>
        internal void AddRemovedHandler(SegmentHandler handler)
        {
            m_onDelete = (SegmentHandler)Delegate.Combine(m_onDelete, handler);
        }

        internal void RemoveRemovedHandler(SegmentHandler handler)
        {
            m_onDelete = (SegmentHandler)Delegate.Remove(m_onDelete, handler);
        }

        #endregion

        #region Get Enumerator

        /// <summary>
        /// Returns the live list rather than a copy, so changing the collection while this is
        /// enumerated makes the enumeration throw.
        /// </summary>
        internal IEnumerable<TextSegment> GetItems()
        {
            return m_segments;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets number of items contained in TextSegmentCollection.
        /// </summary>
        public int Count
        {
            get { return m_segments.Count; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the TextSegmentCollection.
        /// </summary>
        public Object SyncRoot
        {
            get { return m_locker; }
        }

        /// <summary>
        /// Gets an object indicates, whether the access to the TextSegmentCollection is synchronized (thread-safe)
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the TextSegmentCollection is read-only
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the segment to collection.
        /// </summary>
        /// <param name="segment">The segment to add.</param>
        public void Add(TextSegment segment)
        {
            m_segments.Add(segment);

            // Handlers run after the segment is in the list, so they see it counted. A null
            // segment is stored and still reported.
            if (m_onAdd != null)
            {
                m_onAdd(this, new SegmentEventArgs(segment));
            }
        }

        /// <summary>
        /// Delete item on one-based index
        /// </summary>
        /// <param name="index">One-based index of the segment.</param>
        internal void RemoveAt(int index)
        {
            var segment = m_segments[index - 1];

            // The segment is detached from its document before it leaves the list, and delete
            // handlers run only after removal, so they see the reduced Count.
            segment.UnbindDocument();
            m_segments.Remove(segment);

            if (m_onDelete != null)
            {
                m_onDelete(this, new SegmentEventArgs(segment));
            }
        }

        /// <summary>
        /// Removes without detaching the segment from its document and without calling delete
        /// handlers.
        /// </summary>
        internal void RemoveAtSilently(int index)
        {
            var segment = m_segments[index - 1];
            m_segments.Remove(segment);
        }

        /// <summary>
        /// Silent counterpart of Remove: a found segment stays bound to its document and no delete
        /// handler runs.
        /// </summary>
        internal bool RemoveItem(TextSegment segment)
        {
            if (m_segments.Contains(segment))
            {
                RemoveAtSilently(m_segments.IndexOf(segment) + 1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The index is one-based, so Count + 1 appends. A null paragraph is ignored and raises no
        /// added handler.
        /// </summary>
        internal void InsertAt(int index, TextSegment paragraph)
        {
            if (paragraph == null)
                return;

            m_segments.Insert(index - 1, paragraph);
            if (m_onAdd != null)
            {
                m_onAdd(this, new SegmentEventArgs(paragraph));
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SegmentEnumerator(m_segments);
        }

        #endregion

        #region IEnumerable<TextSegment> Members

        public IEnumerator<TextSegment> GetEnumerator()
        {
            return new SegmentEnumerator(m_segments);
        }

        #endregion

        #region Copying the elements of the ICollection to an Array

        /// <summary>
        /// Copies the entire TextSegmentCollection to a compatible one-dimensional array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The target array.</param>
        /// <param name="index">The index in the target array at which copying begins.</param>
        public void CopyTo(TextSegment[] array, int index)
        {
            foreach (TextSegment item in GetItems())
            {
                array.SetValue(item, index++);
            }
        }

        internal void CopyItemsTo(TextSegment[] array, int index)
        {
            foreach (TextSegment item in GetItems())
            {
                array.SetValue(item, index++);
            }
        }

        #endregion

        #region Indexer

        public TextSegment this[int index]
        {
            get
            {
                // One-based: with Count 3, indexes 1 to 3 are valid, and 0 or 4 throws.
                if (index <= 0 || index > m_segments.Count)
                    throw new IndexOutOfRangeException(GlobalResources.IndexInvalidZeroBased);
                return m_segments[index - 1];
            }
        }

        internal TextSegment GetAt(int index)
        {
            if (index <= 0 || index > m_segments.Count)
                throw new IndexOutOfRangeException(GlobalResources.IndexInvalidZeroBased);
            return m_segments[index - 1];
        }

        #endregion

        #region Clear

        /// <summary>
        /// Removes all segments from the collection
        /// </summary>
        public void Clear()
        {
            // Clear neither detaches segments from their document nor calls delete handlers.
            m_segments.Clear();
        }
        #endregion

        #region Item Checker

        public Boolean Contains(TextSegment item)
        {
            return (m_segments.Contains(item));
        }

        #endregion

        #region Remove Item

        /// <summary>
        /// Removes the first occurrence of a specific segment from the collection.
        /// </summary>
        /// <param name="item">The segment to remove.</param>
        /// <returns>True if the segment was found and removed; otherwise false.</returns>
        public bool Remove(TextSegment item)
        {
            // IndexOf is zero-based and RemoveAt is one-based, hence the + 1. The first equal
            // entry is the one removed.
            if (m_segments.Contains(item))
            {
                RemoveAt(m_segments.IndexOf(item) + 1);
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Wraps the list's enumerator, so adding or removing segments during a foreach makes
        /// MoveNext throw InvalidOperationException.
        /// </summary>
        private sealed class SegmentEnumerator : IEnumerator<TextSegment>
        {
            IEnumerator<TextSegment> _enumerator;
            Int32 _position;

            public SegmentEnumerator(List<TextSegment> collection)
            {
                _enumerator = collection.GetEnumerator();
            }

            #region IEnumerator Members

            public bool MoveNext()
            {
                this._position++;

                return _enumerator.MoveNext();
            }

            public void Reset()
            {
                _enumerator.Reset();
                _position = 0;
            }

            object IEnumerator.Current
            {
                get { return _enumerator.Current; }
            }

            #endregion

            #region IEnumerator<TextSegment> Members

            public TextSegment Current
            {
                get { return _enumerator.Current; }
            }

            #endregion

            #region IDisposable Members

            public void Dispose()
            {
            }

            #endregion
        }

        internal sealed class SegmentEventArgs : EventArgs
        {
            public readonly TextSegment Segment;
            public SegmentEventArgs(TextSegment segment) { Segment = segment; }
        }
    }
}
