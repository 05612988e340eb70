using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents collection of text fragments.
    /// </summary>
    public sealed class TextFragmentCollection : ICollection<TextFragment>
    {
        private readonly object sync = new object();
        private List<TextFragment> list = new List<TextFragment>();
        private EventHandler asyncHandler;

        internal TextFragmentCollection()
        {
        }

        /// <summary>
        /// Lock-free subscribe: if another thread swaps the handler between the read and the
        /// exchange, CompareExchange returns that newer value and the loop retries on it, so no
        /// concurrent subscription is lost. Combining with a null handler yields the added handler
        /// alone.
        /// </summary>
        internal void AddChangeHandler(EventHandler asyncHandler)
        {
            var localAsyncHandler = this.asyncHandler;
            EventHandler newHandler;
            EventHandler evt;
            do
            {
                evt = localAsyncHandler;
                newHandler = (EventHandler)Delegate.Combine(evt, asyncHandler);
                localAsyncHandler = System.Threading.Interlocked.CompareExchange(ref this.asyncHandler, newHandler, evt);
            } while (localAsyncHandler != evt);
        }

        /// <summary>
        /// Same retry loop as AddChangeHandler. Removing a handler that was never added leaves the
        /// delegate unchanged.
        /// </summary>
        internal void RemoveChangeHandler(EventHandler asyncHandler)
        {
            var localAsyncHandler = this.asyncHandler;
            EventHandler newHandler;
            EventHandler evt;
            do
            {
                evt = localAsyncHandler;
                newHandler = (EventHandler)Delegate.Remove(evt, asyncHandler);
                localAsyncHandler = System.Threading.Interlocked.CompareExchange(ref this.asyncHandler, newHandler, evt);
            } while (localAsyncHandler != evt);
        }

        /// <summary>
        /// Gets the number of elements contained in DraneZo.Text.TextFragmentCollection.
        /// </summary>
        /// <returns> The number of elements contained in DraneZo.Text.TextFragmentCollection.</returns>
        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        /// <returns> An object that can be used to synchronize access to the collection.</returns>
        public object SyncRoot
        {
            // The collection's own members never lock this object, so callers that share the
            // collection across threads must lock it themselves.
            get
            {
                return this.sync;
            }
        }

        /// <summary>
        /// Gets a value indicating whether access to the collection is synchronized (thread-safe).
        /// </summary>
        /// <returns> true if access to the collection is synchronized (thread-safe); otherwise, false.</returns>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        /// <returns> value indicating whether the collection is read-only.</returns>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds an item to the System.Collections.Generic.ICollection`1.
        /// </summary>
        /// <param name="fragment">The object to add to the System.Collections.Generic.ICollection`1.</param>
        public void Add(TextFragment fragment)
        {
            this.list.Add(fragment);
            var handler = this.asyncHandler;
            if (handler != null)
            {
                // Runs after the list has changed, so handlers see the new contents.
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Add items of another collection to existing collection
        /// </summary>
        /// <param name="fragments">Collection of items to add</param>
        /// <remarks>It is needed to avoid events triggering when adding each item
        /// if entire set is defined by array``
        /// </remarks>
        internal void AddCollection(TextFragmentCollection fragments)
        {
            // One notification for the whole batch instead of one per item. List.AddRange sees an
            // ICollection and fills itself through CopyTo, so each added fragment's formatting is
            // refreshed on the way in.
            this.list.AddRange(fragments);
            if (this.asyncHandler != null)
            {
                this.asyncHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Removes object with specified index from collection
        /// </summary>
        /// <param name="index">Index of object to remove</param>
        internal void RemoveAtIndex(int index)
        {
            // The index is one-based: 1 removes the first stored fragment. Values outside 1..Count
            // make List.RemoveAt throw ArgumentOutOfRangeException before any notification.
            this.list.RemoveAt(index - 1);
            if (this.asyncHandler != null)
            {
                this.asyncHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Yields the stored fragments without the formatting refresh that
        /// FragmentEnumerator.Current performs.
        /// </summary>
        internal IEnumerable<TextFragment> GetFragments() => list;

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FragmentEnumerator(list);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public IEnumerator<TextFragment> GetEnumerator()
        {
            return new FragmentEnumerator(list);
        }

        /// <summary>
        /// Copies the elements of the System.Collections.Generic.ICollection`1 to an System.Array, starting at a particular System.Array index.
        /// </summary>
        /// <param name="array">The one-dimensional System.Array that is the destination of the elements copied from System.Collections.Generic.ICollection`1. The System.Array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(TextFragment[] array, int index)
        {
            foreach (TextFragment fragment in this)
            {
                // The index advances once per fragment. A destination too short for Count items
                // from index throws partway through.
                array.SetValue(fragment, index++);
                // Segments[1] is read only after Count > 0 is checked, so fragments without
                // segments are copied without a refresh.
                if (fragment.Segments.Count > 0)
                {
                    fragment.Segments[1].UpdateFormattingFromFragment();
                }
            }
        }   

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        public void Clear()
        {
            // Handlers are notified even when the collection was already empty.
            this.list.Clear();
            if (this.asyncHandler != null)
            {
                this.asyncHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Determines whether the collection contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the collection.</param>
        /// <returns>true if item is found in the collection; otherwise, false.</returns>
        public bool Contains(TextFragment item)
        {
            return this.list.Contains(item);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="item">The object to remove from the collection.</param>
        /// <returns>true if item was successfully removed from the collection; otherwise, false.</returns>
        public bool Remove(TextFragment item)
        {
            bool removed = this.list.Remove(item);
            // Handlers are notified even when the item was not found and nothing changed.
            if (this.asyncHandler != null)
            {
                this.asyncHandler(this, EventArgs.Empty);
            }

            return removed;
        }

        /// <summary>
        /// Gets TextFragment from collection by specified index.
        /// </summary>
        /// <param name="index">Index of TextFragment object.</param>
        /// <returns>TextFragment from collection by specified index.</returns>
        public TextFragment this[int index]
        {
            get
            {
                // The index is one-based: with Count 3, values 1..3 are valid and map to list
                // positions 0..2.
                if (index < 1 || index > this.list.Count)
                {
                    throw new IndexOutOfRangeException(SharedMessages.IndexMustBeMoreThanZero);
                }

                return this.list[index - 1];
            }
        }

        /// <summary>
        /// Wraps the list's enumerator so every read of Current refreshes the fragment's formatting
        /// first. Changing the list during enumeration makes the next MoveNext throw
        /// InvalidOperationException.
        /// </summary>
        private sealed class FragmentEnumerator : IEnumerator<TextFragment>
        {
            private IEnumerator<TextFragment> enumerator;
            private int position;

            public FragmentEnumerator(List<TextFragment> innerCollection)
            {
                this.enumerator = innerCollection.GetEnumerator();
            }

            public bool MoveNext()
            {
                position++;
                return this.enumerator.MoveNext();
            }

            public void Reset()
            {
                this.enumerator.Reset();
                position = 0;
            }

            object IEnumerator.Current
            {
                get
                {
                    // Each read of Current repeats the refresh, so reading it twice refreshes
                    // twice.
                    var result = this.enumerator.Current;
                    if (result.Segments.Count > 0)
                    {                        
                        result.Segments[1].UpdateFormattingFromFragment();
                    }

                    return result;
                }
            }

            public TextFragment Current
            {
                get
                {
                    var result = this.enumerator.Current;
                    if (result.Segments.Count > 0)
                    {                        
                        result.Segments[1].UpdateFormattingFromFragment();
                    }

                    return result;
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
