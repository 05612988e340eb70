using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents collection of text fragments <see cref="TextFragment"/>.
    /// </summary>
    public sealed class TextFragmentCollection : ICollection<TextFragment>
    {
        /// <summary>
        /// Invoked after every change so subscribers can refresh cached results.
        /// </summary>
        private EventHandler cacheInvalidationHandler;
        /// <summary>
        /// Stored zero-based; all public indices are one-based.
        /// </summary>
        private List<TextFragment> fragments = new List<TextFragment>();
        internal TextFragmentCollection()
        {
        }
        internal void SubscribeChanged(EventHandler handler)
        {
            EventHandler prevValue;
            EventHandler currentValue = this.cacheInvalidationHandler;
            // Delegates are immutable, so the combined handler is published only if no other
            // thread replaced the field since it was read; otherwise the loop retries with the
            // newer value.
            do
            {
                prevValue = currentValue;
                EventHandler newValue = prevValue + handler;
                currentValue = System.Threading.Interlocked.CompareExchange(ref this.cacheInvalidationHandler, newValue, prevValue);
            }
            while (currentValue != prevValue);
        }

        internal void UnsubscribeChanged(EventHandler handler)
        {
            EventHandler prevValue;
            EventHandler currentValue = this.cacheInvalidationHandler;
            // Same retry loop as SubscribeChanged; removing a handler that was never added leaves
            // the field unchanged.
            do
            {
                prevValue = currentValue;
                EventHandler newValue = prevValue - handler;
                currentValue = System.Threading.Interlocked.CompareExchange(ref this.cacheInvalidationHandler, newValue, prevValue);
            }
            while (currentValue != prevValue);
        }
        /// <summary>
        /// Gets the number of text fragments.
        /// </summary>
        public int Count => fragments.Count;

        /// <summary>
        /// Gets an object that can be used to synchronize access to this collection.
        /// </summary>
        public object SyncRoot => _syncRoot;

        /// <summary>
        /// The object used to synchronize access to this collection.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Gets a value indicating whether an access to this collection is synchronized (thread-safe).
        /// </summary>
        public bool IsSynchronized => false;

        /// <summary>
        /// Gets a value indicating whether this collection of text fragments is read-only.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Adds text fragment to collection.
        /// </summary>
        /// <param name="fragment">Text fragment <see cref="TextFragment"/>.</param>
        public void Add(TextFragment fragment) 
        {
            fragments.Add(fragment);
            this.cacheInvalidationHandler?.Invoke(this, EventArgs.Empty);
        }

        internal void AppendCollection(TextFragmentCollection collection)
        {
            // The argument is read through its own enumeration or copy, which marks the first
            // segment of each appended fragment.
            fragments.AddRange(collection);
            if (this.cacheInvalidationHandler != null)
            {
                this.cacheInvalidationHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The index is one-based, so 1 removes fragments[0]; 0 or Count + 1 makes List.RemoveAt
        /// throw, and then listeners are not notified.
        /// </summary>
        internal void RemoveFragmentAt(int index)
        {
            this.fragments.RemoveAt(index - 1);
            if (this.cacheInvalidationHandler != null)
            {
                this.cacheInvalidationHandler(this, EventArgs.Empty);
            }
        }

        internal IEnumerable<TextFragment> GetFragments()
        {
            // Returns the live inner list, so callers see later changes; enumerating it does not
            // mark segments or notify listeners.
            return fragments;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FragmentEnumerator(fragments);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public IEnumerator<TextFragment> GetEnumerator()
        {
            return new FragmentEnumerator(fragments);
        }

        private sealed class FragmentEnumerator : IEnumerator<TextFragment>
        {
            private IEnumerator<TextFragment> innerEnumerator;
            private int cacheCleared;

            public FragmentEnumerator(List<TextFragment> list) 
            {
                this.innerEnumerator = list.GetEnumerator();
            }

            public bool MoveNext()
            {
                this.cacheCleared++;
                return innerEnumerator.MoveNext();
            }

            public void Reset()
            {
                this.innerEnumerator.Reset();
                this.cacheCleared = 0;
            }
            object IEnumerator.Current
            {
                get
                {
                    TextFragment result = innerEnumerator.Current;
                    if (result.Segments.Count > 0)
                    {
                        // Segments is read from position one, so this marks the first segment;
                        // every read of Current repeats the call, even for the same fragment.
                        result.Segments[1].CreatedByTextFragmentAbsorber();
                    }
                    return result;
                }
            }

            public TextFragment Current
            {
                get
                {
                    TextFragment result = innerEnumerator.Current;
                    if (result.Segments.Count > 0)
                    {
                        result.Segments[1].CreatedByTextFragmentAbsorber();
                    }
                    return result; 
                }
            }
            public void Dispose()
            {
            }
        }
        /// <summary>
        /// Copies the elements of the collection to an Array, starting at a particular Array index.
        /// </summary>
        /// <param name="array">One-dimensional Array that is the destination of the elements copied from collection.</param>
        /// <param name="index">Zero-based index in array at which copying begins.</param>
        public void CopyTo(TextFragment[] array, int index)
        {
            // Enumerating this collection goes through FragmentEnumerator, so each copied fragment
            // is marked. The array index is zero-based, unlike the collection's own indices.
            foreach (TextFragment textFragment in this)
            {
                array.SetValue(textFragment, index++);
                if (textFragment.Segments.Count > 0)
                {
                    if (textFragment.Segments[1].CreatedByTextFragmentAbsorber() != null)
                    {
                        textFragment.Segments[1].CreatedByTextFragmentAbsorber();
                    }
                }
            }
        }

        /// <summary>
        /// Removes all the text fragments from the collection.
        /// </summary>
        public void Clear() 
        {
            fragments.Clear();
            // Listeners are notified even when the collection was already empty.
            if (this.cacheInvalidationHandler != null)
            {
                this.cacheInvalidationHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Return true if this collection contains the specified text fragment.
        /// </summary>
        /// <param name="item">The text fragment.</param>
        /// <returns>True if this collection contains the specified text fragment.</returns>
        public bool Contains(TextFragment item) 
        {
            return this.fragments.Contains(item);
        }

        /// <summary>
        /// Removes a text fragment from this collection.
        /// </summary>
        /// <param name="item">The text fragment.</param>
        /// <returns>True if the text fragment was found in this collection, and it was successfully removed.</returns>
        public bool Remove(TextFragment item)
        {
            bool result = this.fragments.Remove(item);
            // Listeners are notified even when the item was not found and nothing was removed.
            if (this.cacheInvalidationHandler != null)
            {
                this.cacheInvalidationHandler(this, EventArgs.Empty);
            }
            return result;
        }

        /// <summary>
        /// Gets the item at the specific index of collection.
        /// </summary>
        /// <param name="index">One-based index.</param>
        /// <returns>The item at the specified index.</returns>
        public TextFragment this[int index]
        {
            get 
            {
                // The index is one-based: with three fragments, 1 to 3 are valid and [3] returns
                // fragments[2]. This indexer does not mark any segment.
                if (index <= 0 || index > this.fragments.Count) 
                {
                    throw new IndexOutOfRangeException("Out of bound");
                }
                return fragments[index - 1];
            }
        }
    }
}
