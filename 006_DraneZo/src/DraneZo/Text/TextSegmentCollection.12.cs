/*
 * Keeps an ordered list of TextSegment objects that callers address by one-based position, and
 * tells subscribers through two events when segments are added or removed. Add, InsertAt and
 * Remove change the list and then raise the matching event. RemoveAtSilently and TryRemoveSegment
 * change the list without raising one, and Clear empties it without notice. The events are
 * private, so code in the same assembly subscribes through the internal add and remove methods.
 * Enumeration goes through a private wrapper around the list's own enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
    {
        // Event Add
        private event SegmentEventHandler SegmentAdded;

        // Event Remove
        private event SegmentEventHandler SegmentRemoved;

        /// <summary>
        /// The backing list is zero-based, while the public indexer and the internal position
        /// methods are one-based, so each access subtracts one.
        /// </summary>
        private List<TextSegment> list = new List<TextSegment>();

        /// <summary>
        /// SyncRoot hands out this object, but the collection itself takes no lock on it.
        /// </summary>
        private readonly object syncObject = new object();

        internal TextSegmentCollection()
        {
        }

        /// <summary>
        /// Removing a handler that was never added leaves the event unchanged, because that is how
        /// delegate removal works.
        /// </summary>
        internal void AddSegmentAdded(SegmentEventHandler handler)
        {
            this.SegmentAdded += handler;
        }

        internal void RemoveSegmentAdded(SegmentEventHandler handler)
        {
            this.SegmentAdded -= handler;
        }

        internal void AddSegmentRemoved(SegmentEventHandler handler)
        {
            this.SegmentRemoved += handler;
        }

        internal void RemoveSegmentRemoved(SegmentEventHandler handler)
        {
            this.SegmentRemoved -= handler;
        }

        internal IEnumerable<TextSegment> GetSegmentList()
        {
            return list;
        }

        public int Count => list.Count;

        public object SyncRoot => syncObject;

        public bool IsSynchronized => false;

        public bool IsReadOnly => false;

        /// <summary>
        /// The segment is appended at the end before SegmentAdded is raised. Unlike InsertAt, a
        /// null segment is not rejected here.
        /// </summary>
        public void Add(TextSegment segment)
        {
            list.Add(segment);

            if (SegmentAdded != null)
            {
                SegmentAdded(this, new SegmentEventArgs(segment));
            }
        }

        /// <summary>
        /// The index is one-based, so index 1 removes list[0]. The segment's own Remove is called
        /// before it leaves the list, and SegmentRemoved then receives that same segment. An index
        /// outside 1..Count makes the list indexer throw.
        /// </summary>
        internal void RemoveAtWithEvent(int index)
        {
            TextSegment segment = list[index - 1];
            segment.Remove();
            list.Remove(segment);

            if (SegmentRemoved != null)
            {
                SegmentRemoved(this, new SegmentEventArgs(segment));
            }
        }

        /// <summary>
        /// Takes the same one-based index as RemoveAtWithEvent but does not call segment.Remove()
        /// and raises no event.
        /// </summary>
        internal void RemoveAtSilently(int index)
        {
            TextSegment segment = list[index - 1];
            list.Remove(segment);
        }

        internal bool TryRemoveSegment(TextSegment segment)
        {
            if (list.Contains(segment))
            {
                // IndexOf returns a zero-based position, and adding one gives the form that
                // RemoveAtSilently expects. A segment at list[2] passes 3, which maps back to
                // list[2].
                RemoveAtSilently(list.IndexOf(segment) + 1);

                return true;
            }

            return false;
        }

        /// <summary>
        /// A null segment is ignored. The index is one-based, so 1 inserts at the front and Count +
        /// 1 appends at the end.
        /// </summary>
        internal void InsertAt(int index, TextSegment segment)
        {
            if (segment == null)
            {
                return;
            }

            list.Insert(index - 1, segment);

            if (SegmentAdded != null)
            {
                SegmentAdded(this, new SegmentEventArgs(segment));
            }
        }

        #region IEnumerable members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SegmentEnumerator(list);
        }

        #endregion

        #region IEnumerable<TextSegment> members

        public IEnumerator<TextSegment> GetEnumerator()
        {
            return new SegmentEnumerator(list);
        }

        #endregion

        #region ICollection<TextSegment> members

        /// <summary>
        /// Segments are written in list order starting at array[index]. SetValue throws if the
        /// array is too short to hold them.
        /// </summary>
        public void CopyTo(TextSegment[] array, int index)
        {
            TextSegment item;

            foreach (TextSegment segment in GetSegmentList())
            {
                item = segment;

                array.SetValue(item, index++);
            }
        }

        internal void CopySegmentsTo(TextSegment[] array, int index)
        {
            TextSegment textSegment;

            foreach (TextSegment item in GetSegmentList())
            {
                textSegment = item;

                array.SetValue(textSegment, index++);
            }
        }

        /// <summary>
        /// Valid positions run from 1 to Count. With three segments, this[3] returns list[2], while
        /// this[0] and this[4] throw IndexOutOfRangeException.
        /// </summary>
        public TextSegment this[int index]
        {
            get
            {
                if (index > 0 && index <= list.Count)
                {
                    return list[index - 1];
                }

                throw new IndexOutOfRangeException("The segment index is out of range!");
            }
        }

        internal TextSegment GetAt(int index)
        {
            if (index > 0 && index <= list.Count)
            {
                return list[index - 1];
            }

            throw new IndexOutOfRangeException("The segment index is out of range!");
        }

        /// <summary>
        /// Neither SegmentRemoved nor any segment's Remove is triggered here.
        /// </summary>
        public void Clear()
        {
            list.Clear();
        }

        public bool Contains(TextSegment item)
        {
            return list.Contains(item);
        }

        public bool Remove(TextSegment item)
        {
            if (list.Contains(item))
            {
                RemoveAtWithEvent(list.IndexOf(item) + 1);

                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// MoveNext and Current are passed through to the list's enumerator, so adding or removing
        /// segments during a foreach makes that enumerator throw.
        /// </summary>
        private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IDisposable, IEnumerator
        {
            private IEnumerator<TextSegment> wrappedEnumerator;
            private int currentIndex;

            public SegmentEnumerator(List<TextSegment> list)
            {
                this.wrappedEnumerator = list.GetEnumerator();
            }

            #region IEnumerator members

            public bool MoveNext()
            {
                ++currentIndex;

                return wrappedEnumerator.MoveNext();
            }

            public void Reset()
            {
                wrappedEnumerator.Reset();
                currentIndex = 0;
            }

            object IEnumerator.Current => wrappedEnumerator.Current;

            #endregion

            #region IEnumerator<TextSegment> members

            public TextSegment Current => wrappedEnumerator.Current;

            #endregion

            #region IDisposable members

            public void Dispose()
            {
            }

            #endregion
        }

        #region Event handlers

        /// <summary>
        /// Carries the added or removed segment to each handler.
        /// </summary>
        internal sealed class SegmentEventArgs : EventArgs
        {
            public readonly TextSegment Segment;

            public SegmentEventArgs(TextSegment segment)
            {
                Segment = segment;
            }
        }

        internal delegate void SegmentEventHandler(object sender, SegmentEventArgs e);

        #endregion
    }
}
