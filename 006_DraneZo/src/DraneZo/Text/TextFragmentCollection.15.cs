/*
 * Holds an ordered list of text fragments and exposes it through a 1-based indexer and 1-based
 * removal, while the ICollection methods use the list's own order. Every mutating call then
 * invokes the registered change handlers with this collection as sender. Handlers are added and
 * removed without locks by swapping the combined delegate atomically. Enumeration goes through a
 * private wrapper whose Current calls hdnp on Segments[1] of each fragment it returns, so foreach,
 * CopyTo and AddCollection all trigger that call.
 */
namespace DraneZo.Text
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Represents collection of text fragments
    /// </summary>
    public sealed class TextFragmentCollection : ICollection<TextFragment>, IEnumerable
    {
        /// <summary>
        /// Combined delegate of all subscribers, updated only through AddChangedHandler and
        /// RemoveChangedHandler; null when nobody is subscribed.
        /// </summary>
        private EventHandler changedHandler;
        /// <summary>
        /// Collection of text fragments
        /// </summary>
        private List<TextFragment> fragments = new List<TextFragment>();

        // synchronized object
        private readonly object syncRoot = new object();

        /// <summary>
        /// Internal constructor, so instances can only be created inside this assembly.
        /// </summary>
        internal TextFragmentCollection()
        {
        }

        public int Count
        {
            get
            {
                return this.fragments.Count;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this.syncRoot;
            }
        }

        /// <summary>
        /// SyncRoot is exposed for callers to lock on, but the collection takes no lock itself,
        /// hence false.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Add text fragment to the collection
        /// </summary>
        /// <param name="fragment">object of TextFragment class</param>
        public void Add(TextFragment fragment)
        {
            this.fragments.Add(fragment);
            changedHandler?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Internal usage only
        /// </summary>
        /// <param name="collection">Fragments to add.</param>
        internal void AddCollection(TextFragmentCollection collection)
        {
            // List.AddRange copies an ICollection<T> source through its CopyTo, which enumerates
            // the source and so runs the hdnp call on its fragments.
            this.fragments.AddRange(collection);
            if (changedHandler != null)
                changedHandler.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Internal method.
        /// </summary>
        /// <param name="index">Index of fragment in collection.</param>
        internal void RemoveAt(int index)
        {
            // Index is 1-based like the indexer: RemoveAt(1) removes fragments[0], and RemoveAt(0)
            // asks the list for -1 and throws.
            fragments.RemoveAt(index - 1);
            if (changedHandler != null)
                changedHandler.Invoke(this, System.EventArgs.Empty);
        }

        internal void RemoveChangedHandler(EventHandler handler)
        {
            EventHandler xeh = changedHandler;
            EventHandler eh;
            do
            {
                eh = xeh;
                // CompareExchange stores the new delegate only if the field still holds eh; if
                // another thread changed it first, the returned value differs and the loop retries
                // against that newer delegate.
                xeh = Interlocked.CompareExchange<EventHandler>(ref changedHandler, (EventHandler)System.Delegate.Remove(eh, handler), eh);
            }
            while (xeh != eh);
        }

        internal void AddChangedHandler(EventHandler handler)
        {
            EventHandler xeh = changedHandler;
            EventHandler eh;
            do
            {
                eh = xeh;
                // Same compare-and-retry loop as removal, combining instead of removing.
                xeh = Interlocked.CompareExchange<EventHandler>(ref changedHandler, (EventHandler)System.Delegate.Combine(eh, handler), eh);
            }
            while (xeh != eh);
        }

        internal IEnumerable<TextFragment> GetFragmentList()
        {
            // Returns the live inner list rather than a copy, so callers see later changes, and
            // iterating it skips the wrapper enumerator's hdnp call.
            return this.fragments;
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return new TextFragmentEnumerator(this.fragments);
        }

        public IEnumerator<TextFragment> GetEnumerator()
        {
            return new TextFragmentEnumerator(this.fragments);
        }

        public void CopyTo(TextFragment[] array, int index)
        {
            foreach (var item in this)
            {
                // Writes consecutive slots starting at index; an array too short for Count items
                // throws partway through.
                array.SetValue(item, index++);
                if (item.Segments.Count > 0 && item.Segments[1].hdnp() != null)
                    item.Segments[1].hdnp();
            }
        }

        public void Clear()
        {
            this.fragments.Clear();
            if (changedHandler != null)
                changedHandler.Invoke(this, System.EventArgs.Empty);
        }

        public bool Contains(TextFragment item)
        {
            return this.fragments.Contains(item);
        }

        public bool Remove(TextFragment item)
        {
            // Handlers are notified even when the item was not found and false is returned.
            var isOK = this.fragments.Remove(item);
            if (changedHandler != null)
                changedHandler.Invoke(this, System.EventArgs.Empty);
            return isOK;
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public TextFragment this[int index]
        {
            get
            {
                // Valid indices run from 1 to Count: with three fragments, index 3 returns
                // fragments[2], while 0 or 4 throw.
                if (index <= 0 || index > this.fragments.Count)
                    throw new IndexOutOfRangeException("Please check 'this.TotalFragments >= index' before embed text fragment into block.");
                return this.fragments[index - 1];
            }
        }

        private sealed class TextFragmentEnumerator : IEnumerator<TextFragment>
        {
            /// <summary>
            /// Wrapped List enumerator, which throws if the list is modified during enumeration.
            /// </summary>
            private IEnumerator<TextFragment> inner;
            private int position;

            public TextFragmentEnumerator(List<TextFragment> textFragmentCollection)
            {
                this.inner = textFragmentCollection.GetEnumerator();
            }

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

            object IEnumerator.Current
            {
                get
                {
                    var retVal = this.inner.Current;
                    // Reading Current calls hdnp each time it is read, not just once per item.
                    if (retVal.Segments.Count > 0)
                        retVal.Segments[1].hdnp();
                    return retVal;
                }
            }

            public TextFragment Current
            {
                get
                {
                    var retVal = this.inner.Current;
                    if (retVal.Segments.Count > 0)
                        retVal.Segments[1].hdnp();
                    return retVal;
                }
            }

            public void Dispose()
            {}
        }
    }
}
