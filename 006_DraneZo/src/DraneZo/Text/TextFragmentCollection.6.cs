using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a collection of text fragments.
    /// </summary>
    public sealed class TextFragmentCollection : ICollection<TextFragment>
    {
        private EventHandler changed;
        private List<TextFragment> fragments = new List<TextFragment>();
        private readonly object syncRoot = new object();

        internal TextFragmentCollection()
        {
        }

        internal void AddChangeListener(EventHandler handler)
        {
            // Delegates are immutable, so a listener is added by building a new combined delegate
            // and swapping it in. The compare-exchange loop retries whenever another thread
            // replaced the field between the read and the write, so no concurrent addition is
            // lost.
            var current = this.changed;
            EventHandler original;
            do
            {
                original = current;
                EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
                current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.changed, combined, original);
            }
            while (object.ReferenceEquals(current, original) == false);
        }

        internal void RemoveChangeListener(EventHandler handler)
        {
            var current = this.changed;
            EventHandler original;
            do
            {
                // This works the same way as adding a listener. Delegate.Remove returns the
                // original delegate unchanged when the handler was never added.
                original = current;
                EventHandler combined = (EventHandler)Delegate.Remove(original, handler);
                current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.changed, combined, original);
            }
            while (object.ReferenceEquals(current, original) == false);
        }

        /// <summary>
        /// Gets the number of fragments in the collection.
        /// </summary>
        public int Count { get { return fragments.Count; } }

        /// <summary>
        /// Gets an object that can be used to synchronize the collection access.
        /// </summary>
        public object SyncRoot { get { return syncRoot; } }

        /// <summary>
        /// Gets a value indicating whether access to the collection is synchronized (thread safe).
        /// </summary>
        public bool IsSynchronized { get { return false; } }

        /// <summary>
        /// Gets a value indicating whether <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Adds a fragment at the end of the collection.
        /// </summary>
        /// <param name="fragment">Fragment to add.</param>
        public void Add(TextFragment fragment)
        {
            this.fragments.Add(fragment);
            // The notification is raised after the list is updated, so listeners see the new
            // contents.
            this.changed?.Invoke(this, EventArgs.Empty);
        }

        internal void AddCollection(TextFragmentCollection collection)
        {
            // Each item is read through this collection's enumerator. The whole batch raises a
            // single notification.
            this.fragments.AddRange(collection);
            if (this.changed != null)
            {
                this.changed(this, EventArgs.Empty);
            }
        }

        internal void RemoveAtPosition(int position)
        {
            // The position is one-based to match the indexer. Position 0, or any position past
            // Count, throws from List.RemoveAt.
            this.fragments.RemoveAt(position - 1);
            if (this.changed != null)
            {
                this.changed(this, EventArgs.Empty);
            }
        }

        internal IEnumerable<TextFragment> GetFragmentList()
        {
            // This returns the backing list itself, not a copy, so later changes show up in it.
            return this.fragments;
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An iterator that iterates through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FragmentEnumerator(this.fragments);
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An iterator that iterates through the collection.</returns>
        public IEnumerator<TextFragment> GetEnumerator()
        {
            return new FragmentEnumerator(this.fragments);
        }

        /// <summary>
        /// Copies the collection items to an array.
        /// </summary>
        /// <param name="array">Destination array.</param>
        /// <param name="index">The index in destination array at which copying begins.</param>
        public void CopyTo(TextFragment[] array, int index)
        {
            // This enumerates through FragmentEnumerator, so each fragment gets the same
            // per-fragment step as in normal enumeration. The array needs room for Count items
            // starting at index, otherwise SetValue throws partway through.
            foreach (TextFragment fragment in this)
            {
                array.SetValue(fragment, index++);
                if (fragment.Segments.Count > 0)
                {
                    if (fragment.Segments[1].hipj() != null)
                    {
                        fragment.Segments[1].hipj();
                    }
                }
            }
        }

        /// <summary>
        /// Removes all fragments from the collection.
        /// </summary>
        public void Clear()
        {
            // Listeners are notified even when the collection was already empty.
            this.fragments.Clear();
            if (this.changed != null)
            {
                this.changed(this, EventArgs.Empty);
            }
        }

        public bool Contains(TextFragment item)
        {
            return this.fragments.Contains(item);
        }

        /// <summary>
        /// Removes the specified fragment.
        /// </summary>
        /// <param name="item">The fragment to remove.</param>
        public bool Remove(TextFragment item)
        {
            EventArgs args;

            // Listeners are notified only when something was actually removed. The arguments carry
            // the removed fragment so a listener can tell which one went.
            var result = fragments.Remove(item);
            if (result && changed != null)
            {
                var removedArgs = new FragmentRemovedEventArgs(item);
                args = removedArgs;
                changed(this, args);
            }

            return result;
        }

        /// <summary>
        /// Represents typed enumerator of TextFragment collection.
        /// </summary>
        private sealed class FragmentEnumerator : IEnumerator<TextFragment>
        {
            private IEnumerator<TextFragment> inner;
            private int position;

            public FragmentEnumerator(List<TextFragment> list)
            {
                // This wraps the list's own enumerator, so changing the collection during
                // enumeration makes MoveNext throw InvalidOperationException.
                this.inner = list.GetEnumerator();
            }

            public bool MoveNext()
            {
                this.position++;
                return inner.MoveNext();
            }

            public void Reset()
            {
                inner.Reset();
                position = 0;
            }

            object IEnumerator.Current
            {
                get
                {
                    var result = this.inner.Current;
                    if (result.Segments.Count > 0)
                    {
                        result.Segments[1].hipj();
                    }

                    return result;
                }
            }

            public TextFragment Current
            {
                get
                {
                    // This repeats the untyped Current accessor so that typed and untyped
                    // enumeration behave alike.
                    var result = this.inner.Current;
                    if (result.Segments.Count > 0)
                    {
                        result.Segments[1].hipj();
                    }

                    return result;
                }
            }

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// Gets the <see cref="TextFragment"/> at the specified index.
        /// </summary>
        /// <param name="index">Index of the <see cref="DraneZo.Text.TextFragment"/> (1-based).</param>
        public TextFragment this[int index]
        {
            get
            {
                // Valid indexes run from 1 to Count, and index 1 maps to fragments[0]. On an empty
                // collection every index throws.
                if (index <= 0 || index > fragments.Count)
                {
                    throw new IndexOutOfRangeException(StringTable.amnu(-292968860));
                }

                return fragments[index - 1];
            }
        }
    }
}
