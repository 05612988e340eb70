using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.Text
{
    /// <summary>
    /// Collection of text fragments.
    /// </summary>
    public sealed class TextFragmentCollection : ICollection<TextFragment>
    {
        #region Initialization
        /// <summary>
        /// Create TextFragmentCollection
        /// </summary>
        internal TextFragmentCollection()
        {
        }
        #endregion

        /// <summary>
        /// Fragments of the collection.
        /// </summary>
        private List<TextFragment> fragments = new List<TextFragment>();

        /// <summary>
        /// Gets the number of fragments contained in this collection.
        /// </summary>
        public int Count
        {
            get { return fragments.Count; }
        }

        /// <summary>
        /// Gets the collection SyncRoot.
        /// </summary>
        public object SyncRoot
        {
            get { return syncRoot; }
        }

        /// <summary>
        /// Whether access to the collection is synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Private object that callers may lock on. The collection itself takes no lock when
        /// reading or changing its list.
        /// </summary>
        private readonly object syncRoot = new object();

        /// <summary>
        /// Collection changed event handler.
        /// </summary>
        private EventHandler collectionChanged;

        /// <summary>
        /// Internal handler to subscribe/unsubscribe collection update event.
        /// </summary>
        /// <param name="handler">target method to invoke collection changed.</param>
        internal void AddChangedHandler(EventHandler handler)
        {
            // Lock-free subscribe. Delegates are immutable, so Combine builds a new one. The swap
            // only succeeds if no other thread replaced the field since it was read; otherwise the
            // loop retries with the newer value.
            EventHandler current = this.collectionChanged;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
                current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.collectionChanged, combined, previous);
            }
            while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Internal handler to subscribe/unsubscribe collection update event.
        /// </summary>
        /// <param name="handler">target method to invoke collection changed.</param>
        internal void RemoveChangedHandler(EventHandler handler)
        {
            // Lock-free unsubscribe, mirroring AddChangedHandler: retry until the field still
            // holds the delegate the reduced one was built from.
            EventHandler current = this.collectionChanged;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, handler);
                current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.collectionChanged, reduced, previous);
            }
            while (!ReferenceEquals(current, previous));
        }

        /// <summary>
        /// Not read only
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Add a fragment to the collection.
        /// </summary>
        /// <param name="fragment">Fragment to add.</param>
        public void Add(TextFragment fragment)
        {
            this.fragments.Add(fragment);

            // Subscribers are notified only after the list has changed, so handlers see the new
            // contents.
            EventHandler handler = this.collectionChanged;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Add fragments from one collection to the current one.
        /// </summary>
        /// <param name="collection">Collection to get fragments from.</param>
        internal void AppendCollection(TextFragmentCollection collection)
        {
            // AddRange walks the source through its enumerator, so the source's pending style
            // changes are applied as its fragments are appended.
            this.fragments.AddRange(collection);

            if (null != this.collectionChanged)
            {
                this.collectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Remove a fragment from the collection.
        /// </summary>
        /// <param name="index">Index of fragment to remove.</param>
        internal void RemoveAt(int index)
        {
            // Converts the one-based position to the list's zero-based one: index 1 removes the
            // first fragment.
            this.fragments.RemoveAt(index - 1);

            if (null != this.collectionChanged)
            {
                this.collectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns all fragments in the collection.
        /// </summary>
        internal IEnumerable<TextFragment> GetFragments()
        {
            return fragments;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FragmentEnumerator(this.fragments);
        }

        /// <summary>
        /// Returns enumerator for the collection.
        /// </summary>
        public IEnumerator<TextFragment> GetEnumerator()
        {
            return new FragmentEnumerator(this.fragments);
        }

        /// <summary>
        /// Copies the values to the array.
        /// </summary>
        /// <param name="array">Target array.</param>
        /// <param name="index">Index in the array to start copying at.</param>
        public void CopyTo(TextFragment[] array, int index)
        {
            // Enumerating through this collection's own enumerator applies each fragment's pending
            // style changes as it is copied. Array positions stay zero-based, starting at index.
            foreach (TextFragment fragment in this)
            {
                array.SetValue(fragment, index++);
                if (fragment.Segments.Count > 0)
                {
                    if (fragment.Segments[1].GetTextState() != null) //Just to apply delayed changes from text fragment
                    {
                        fragment.Segments[1].GetTextState();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the collection of items.
        /// </summary>
        public void Clear()
        {
            // Subscribers are notified even when the collection was already empty.
            this.fragments.Clear();

            if (null != this.collectionChanged)
            {
                this.collectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Whether collection contains a fragment.
        /// </summary>
        /// <param name="item">Fragment to check existence for.</param>
        /// <returns>True if fragment is found, false otherwise.</returns>
        public bool Contains(TextFragment item)
        {
            return this.fragments.Contains(item);
        }

        /// <summary>
        /// Remove fragment.
        /// </summary>
        /// <param name="item">Fragment to remove.</param>
        /// <returns>True if fragment was removed, false otherwise.</returns>
        public bool Remove(TextFragment item)
        {
            var result = this.fragments.Remove(item);

            // Subscribers are told only when something was actually removed, and they get the
            // removed fragment in the event arguments.
            if (result && null != this.collectionChanged)
            {
                this.collectionChanged(this, new FragmentEventArgs(item));
            }

            return result;
        }

        /// <summary>
        /// Indexator collection.
        /// </summary>
        /// <param name="index">index of fragment.</param>
        /// <returns>Fragment at the given one-based index.</returns>
        public TextFragment this[int index]
        {
            get
            {
                // Positions are one-based. Valid values run from 1 to Count, so with 3 fragments,
                // 1..3 are accepted and 0 or 4 throw.
                if (index <= 0 || index > this.fragments.Count)
                    throw new IndexOutOfRangeException("Index was out of range for text fragment");
                return fragments[index - 1];
            }
        }

        /// <summary>
        /// Wraps the list enumerator so that every fragment handed out has its pending text-style
        /// changes applied first.
        /// </summary>
        private sealed class FragmentEnumerator : IEnumerator<TextFragment>
        {
            private IEnumerator<TextFragment> e;
            private int position = 0;

            public FragmentEnumerator(List<TextFragment> list)
            {
                this.e = list.GetEnumerator();
            }

            public bool MoveNext()
            {
                position++;
                return this.e.MoveNext();
            }

            public void Reset()
            {
                this.e.Reset();
                this.position = 0;
            }

            object IEnumerator.Current
            {
                get
                {
                    var fragment = this.e.Current;
                    if (fragment.Segments.Count > 0)
                    {
                        // Segments are indexed from one, so index 1 is the first segment. Reading
                        // its text state applies the fragment's pending style changes before the
                        // caller sees the fragment.
                        fragment.Segments[1].GetTextState(); //Just to apply delayed changes from text fragment
                    }
                    return fragment;
                }
            }

            public TextFragment Current
            {
                get
                {
                    var fragment = this.e.Current;
                    if (fragment.Segments.Count > 0)
                    {
                        // Segments are indexed from one. Reading the first segment's text state
                        // applies pending style changes before the fragment is returned.
                        fragment.Segments[1].GetTextState(); //Just to apply delayed changes from text fragment
                    }
                    return fragment;
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
