using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a collection of DraneZo.Text.TextFragment
    /// </summary>
    public sealed class TextFragmentCollection : ICollection<TextFragment>
    {
        /// <summary>
        /// Occurs when any of the changes to the collection happen.
        /// </summary>
        private EventHandler changed;

        internal void AddChangedHandler(EventHandler handler)
        {
            EventHandler current = changed;
            EventHandler previous;
            do
            {
                previous = current;
                // Delegates are immutable, so a new combined delegate is built and stored only if
                // no other thread replaced the field in the meantime; otherwise the loop retries
                // with the newer value.
                EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref changed, combined, previous);
            }
            while ((object)current != previous);
        }

        internal void RemoveChangedHandler(EventHandler handler)
        {
            EventHandler current = changed;
            EventHandler previous;
            do
            {
                previous = current;
                // Same retry pattern as AddChangedHandler. Removing a handler that was never added
                // leaves the field unchanged.
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref changed, reduced, previous);
            }
            while ((object)current != previous);
        }

        /// <summary>
        /// Gets number of items in collection
        /// </summary>
        public int Count => fragments.Count;

        /// <summary>
        /// Gets an object that can be used to synchronize access to the DraneZo.Text.TextFragmentCollection
        /// </summary>
        public object SyncRoot => syncRoot;

        /// <summary>
        /// Gets a value indicating whether access to the DraneZo.Text.TextFragmentCollection is synchronized (thread safe).
        /// </summary>
        public bool IsSynchronized => false;

        private List<TextFragment> fragments = new List<TextFragment>();

        private readonly object syncRoot = new object();

        internal TextFragmentCollection()
        {
        }

        /// <summary>
        /// Adds the item into the collection
        /// </summary>
        /// <param name="fragment">A DraneZo.Text.TextFragment object.</param>
        public void Add(TextFragment fragment)
        {
            fragments.Add(fragment);
            changed?.Invoke(this, EventArgs.Empty);
        }

        internal void AddRange(TextFragmentCollection fragments)
        {
            // List.AddRange treats the argument as an ICollection<TextFragment>, so it takes Count
            // and fills itself through this type's CopyTo.
            this.fragments.AddRange(fragments);
            changed?.Invoke(this, EventArgs.Empty);
        }

        internal void RemoveAt(int index)
        {
            // Public positions start at one. Index 0 or anything above Count throws from
            // List.RemoveAt.
            fragments.RemoveAt(index - 1);
            changed?.Invoke(this, EventArgs.Empty);
        }

        IEnumerator IEnumerable.GetEnumerator() => new FragmentEnumerator(fragments);

        internal IEnumerable<TextFragment> GetFragmentList()
        {
            // This is the live backing list, so changes made through it raise no change event.
            return fragments;
        }

        /// <summary>
        /// Provides an DraneZo.Text.TextFragmentCollection iterator.
        /// </summary>
        public IEnumerator<TextFragment> GetEnumerator() => new FragmentEnumerator(fragments);

        /// <summary>
        /// Copies items from the collection to array starting at given index
        /// </summary>
        /// <param name="array">DraneZo.Text.TextFragment[] object.</param>
        /// <param name="index">Start index value.</param>
        public void CopyTo(TextFragment[] array, int index)
        {
            // Enumerating through this collection means each item passes through
            // FragmentEnumerator.Current as well. An array too small for Count throws partway
            // through, after the earlier items have been written.
            foreach (TextFragment item in this)
            {
                array.SetValue(item, index++);
                if (item.Segments.Count > 0)
                {
                    if (item.Segments[1].heeg() != null)
                    {
                        item.Segments[1].heeg();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the collection
        /// </summary>
        public void Clear()
        {
            fragments.Clear();
            changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets a boolean flag indicating whether collection's IsReadOnly property is read-only.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Check collection contains a TextFragment in it
        /// </summary>
        /// <param name="item">A DraneZo.Text.TextFragment object.</param>
        /// <returns>A bool.</returns>
        public bool Contains(TextFragment item) => fragments.Contains(item);

        /// <summary>
        /// Delete a TextFragment from the collection
        /// </summary>
        /// <param name="item">A DraneZo.Text.TextFragment object.</param>
        /// <returns>True if delete successfully else false;</returns>
        public bool Remove(TextFragment item)
        {
            // The change event fires even when the item was absent and nothing was removed.
            bool result = fragments.Remove(item);
            changed?.Invoke(this, EventArgs.Empty);
            return result;
        }

        /// <summary>
        /// Gets a TextFragment object from the collection.
        /// </summary>
        public TextFragment this[int index]
        {
            get
            {
                // The valid range is 1 to Count. For example, with three items, index 3 maps to
                // list slot 2.
                if (index <= 0 || index > fragments.Count)
                {
                    throw new IndexOutOfRangeException(StringResources.cpps(-1036425504));
                }
                return fragments[index - 1];
            }
        }

        private sealed class FragmentEnumerator : IEnumerator<TextFragment>
        {
            private IEnumerator<TextFragment> inner;

            private int position;

            public FragmentEnumerator(List<TextFragment> fragments)
            {
                inner = fragments.GetEnumerator();
            }

            public bool MoveNext()
            {
                position++;
                // Changing the collection during enumeration makes the list enumerator throw here.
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
                    TextFragment fragment = inner.Current;
                    // Index 1 is used as the first segment, and an empty Segments collection skips
                    // the call.
                    if (fragment.Segments.Count > 0)
                    {
                        fragment.Segments[1].heeg();
                    }
                    return fragment;
                }
            }

            /// <summary>
            /// Both Current getters call heeg, so typed and untyped enumeration return items in the
            /// same state.
            /// </summary>
            public TextFragment Current
            {
                get
                {
                    TextFragment fragment = inner.Current;
                    if (fragment.Segments.Count > 0)
                    {
                        fragment.Segments[1].heeg();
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
