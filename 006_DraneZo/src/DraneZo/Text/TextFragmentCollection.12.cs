/*
 * Keeps an ordered list of TextFragment objects and raises one combined EventHandler after each
 * call to Add, AppendFragments, RemoveAtOneBased, Clear or Remove. Internal methods attach and
 * detach handlers by swapping the delegate without locks. Positional access counts from 1 for both
 * the indexer and RemoveAtOneBased. Enumeration and CopyTo walk the list in order through the
 * nested FragmentEnumerator, which wraps the list's own enumerator.
 */
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// This class represents a collection of <see cref="T:DraneZo.Text.TextFragment" /> objects.
    /// </summary>
    public sealed class TextFragmentCollection : ICollection<TextFragment>, IEnumerable<TextFragment>, IEnumerable
    {
        /// <summary>
        /// Combined delegate of every attached handler, or null when none are attached, which is
        /// why each raising site checks it first.
        /// </summary>
        private System.EventHandler monitorHandler;

        private List<TextFragment> fragments = new List<TextFragment>();

        /// <summary>
        /// SyncRoot returns this object so callers can lock around access, but no member of this
        /// class locks on it, which matches IsSynchronized being false.
        /// </summary>
        private readonly object syncRoot = new object();

        internal TextFragmentCollection()
        {
        }

        internal void AddChangedHandler(System.EventHandler value)
        {
            System.EventHandler eventHandler = monitorHandler;
            System.EventHandler eventHandler2;
            // This loop reads the current delegate, builds the combined one and publishes it only
            // if no other thread replaced monitorHandler meanwhile. CompareExchange returns the
            // value it found, so a mismatch retries with that newer value.
            do
            {
                eventHandler2 = eventHandler;
                System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(eventHandler2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange(ref monitorHandler, value2, eventHandler2);
            }
            while ((object)eventHandler != eventHandler2);
        }

        internal void RemoveChangedHandler(System.EventHandler value)
        {
            System.EventHandler eventHandler = monitorHandler;
            System.EventHandler eventHandler2;
            do
            {
                // This is the same retry loop as AddChangedHandler, and Delegate.Remove leaves the
                // delegate unchanged when value was never attached.
                eventHandler2 = eventHandler;
                System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(eventHandler2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange(ref monitorHandler, value2, eventHandler2);
            }
            while ((object)eventHandler != eventHandler2);
        }

        public int Count => fragments.Count;

        public object SyncRoot
        {
            get { return syncRoot; }
        }

        public bool IsSynchronized => false;

        public bool IsReadOnly => false;

        /// <param name="fragment">The fragment.</param>
        public void Add(TextFragment fragment)
        {
            fragments.Add(fragment);
            // The event is raised after the list is updated, so handlers that read Count already
            // see the new fragment.
            monitorHandler?.Invoke(this, System.EventArgs.Empty);
        }

        internal void AppendFragments(TextFragmentCollection collection)
        {
            // The whole batch triggers one notification, not one per fragment.
            fragments.AddRange(collection);
            if (monitorHandler != null)
            {
                monitorHandler(this, System.EventArgs.Empty);
            }
        }

        internal void RemoveAtOneBased(int index)
        {
            // Converts the 1-based position to a 0-based one, so index 1 removes fragments[0].
            // With index 0 or Count+1, List.RemoveAt throws before the event fires.
            fragments.RemoveAt(index - 1);
            if (monitorHandler != null)
            {
                monitorHandler(this, System.EventArgs.Empty);
            }
        }

        internal IEnumerable<TextFragment> AsList()
        {
            // Returns the backing list itself, so callers see later changes and enumerate it
            // without going through FragmentEnumerator.
            return fragments;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FragmentEnumerator(fragments);
        }

        /// <returns> A type that implements the System.Collections.Generic.IEnumerator`1 interface for the System.Collections.Generic.IEnumerable`1.</returns>
        public IEnumerator<TextFragment> GetEnumerator()
        {
            return new FragmentEnumerator(fragments);
        }

        /// <param name="array">The array.</param>
        /// <param name="index">The index.</param>
        public void CopyTo(TextFragment[] array, int index)
        {
            // Fills array from index onward in list order, and SetValue throws if the array runs
            // out of slots before the list ends.
            foreach (TextFragment item in this)
            {
                array.SetValue(item, index++);
                if (item.Segments.Count > 0)
                {
                    if (item.Segments[1].hdzk() != null)
                    {
                        item.Segments[1].hdzk();
                    }
                }
            }
        }

        public void Clear()
        {
            fragments.Clear();
            // Clearing an already empty collection still raises the event.
            if (monitorHandler != null)
            {
                monitorHandler(this, System.EventArgs.Empty);
            }
        }

        /// <param name="item">The item.</param>
        public bool Contains(TextFragment item)
        {
            return fragments.Contains(item);
        }

        /// <param name="item">The item.</param>
        public bool Remove(TextFragment item)
        {
            bool result = fragments.Remove(item);
            // The event fires even when item was not found and result is false.
            if (monitorHandler != null)
            {
                monitorHandler(this, System.EventArgs.Empty);
            }

            return result;
        }

        /// <param name="index">The index.</param>
        public TextFragment this[int index]
        {
            get
            {
                // Indexing is 1-based, so with three fragments the valid indexes are 1 to 3 and
                // index 3 returns fragments[2]. An index of 0, a negative index or 4 throws
                // IndexOutOfRangeException.
                if (index <= 0 || index > fragments.Count)
                {
                    throw new System.IndexOutOfRangeException("Invalid index value");
                }

                return fragments[index - 1];
            }
        }

        /// <summary>
        /// Because this wraps the list's enumerator, changing the collection during a foreach makes
        /// the next MoveNext throw InvalidOperationException.
        /// </summary>
        private sealed class FragmentEnumerator : IEnumerator<TextFragment>, System.IDisposable, IEnumerator
        {
            IEnumerator<TextFragment> enumerator;

            int index;

            public FragmentEnumerator(List<TextFragment> fragments)
            {
                enumerator = fragments.GetEnumerator();
            }

            public bool MoveNext()
            {
                ++this.index;
                return enumerator.MoveNext();
            }

            public void Reset()
            {
                this.enumerator.Reset();
                this.index = 0;
            }

            object IEnumerator.Current
            {
                get
                {
                    TextFragment fragment = this.enumerator.Current;
                    if (fragment.Segments.Count > 0)
                    {
                        fragment.Segments[1].hdzk();
                    }

                    return fragment;
                }
            }

            public TextFragment Current
            {
                get
                {
                    // When the fragment has any segments, this calls hdzk on Segments[1] and
                    // discards the result before returning the fragment, just as the non-generic
                    // Current does.
                    TextFragment fragment = this.enumerator.Current;
                    if (fragment.Segments.Count > 0)
                    {
                        fragment.Segments[1].hdzk();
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
