/*
 * Keeps an ordered list of text fragments that can be added, appended in bulk, removed or cleared,
 * and calls one combined changed callback after each mutation. Internal methods attach and detach
 * handlers by swapping the delegate field without a lock. Positional access through the indexer
 * and RemoveAtIndex is one-based, so position 1 is the first fragment. Enumeration goes through a
 * private enumerator that wraps the list's own enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    public sealed class TextFragmentCollection : ICollection<TextFragment>
    {
        /// <summary>
        /// Combined delegate for every attached handler; null when none is attached, which is why
        /// each raise checks it first.
        /// </summary>
        private EventHandler changed;
        private readonly List<TextFragment> fragments = new();

        /// <summary>
        /// Dedicated object that callers can lock on; the collection itself never takes this lock.
        /// </summary>
        private readonly object syncRoot = new();

        internal TextFragmentCollection()
        {
        }

        internal void AddChangedHandler(EventHandler handler)
        {
            // Compare-and-swap loop: if another thread replaced the field between the read and the
            // exchange, CompareExchange returns that newer value and the loop retries, so no
            // concurrent subscription is lost.
            EventHandler eventHandler = changed;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
                eventHandler = System.Threading.Interlocked.CompareExchange(ref changed, value, eventHandler2);
            }
            while (!ReferenceEquals(eventHandler, eventHandler2));
        }

        internal void RemoveChangedHandler(EventHandler handler)
        {
            // Same retry loop as AddChangedHandler, with Delegate.Remove building the new value.
            EventHandler eventHandler = changed;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
                eventHandler = System.Threading.Interlocked.CompareExchange(ref changed, value, eventHandler2);
            }
            while (!ReferenceEquals(eventHandler, eventHandler2));
        }

        public int Count => fragments.Count;

        public object SyncRoot => syncRoot;

        public bool IsSynchronized => false;

        public bool IsReadOnly => false;

        public void Add(TextFragment fragment)
        {
            fragments.Add(fragment);
            // Raised only after the list has changed, so handlers see the new Count.
            this.changed?.Invoke(this, EventArgs.Empty);
        }

        internal void AppendCollection(TextFragmentCollection textFragments)
        {
            // The whole batch raises a single notification rather than one per fragment.
            fragments.AddRange(textFragments);
            this.changed?.Invoke(this, EventArgs.Empty);
        }

        internal void RemoveAtIndex(int index)
        {
            // One-based: RemoveAtIndex(1) removes the first fragment, and 0 or Count + 1 throws
            // from the list.
            fragments.RemoveAt(index - 1);
            this.changed?.Invoke(this, EventArgs.Empty);
        }

        internal IEnumerable<TextFragment> AsList()
        {
            // Returns the backing list itself, so callers see later changes to this collection.
            return fragments;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FragmentEnumerator(fragments);
        }

        public IEnumerator<TextFragment> GetEnumerator()
        {
            return new FragmentEnumerator(fragments);
        }

        public void CopyTo(TextFragment[] array, int index)
        {
            TextFragment current;
            foreach (TextFragment item in this)
            {
                current = item;
                // Items are written in enumeration order from index onward; SetValue throws if the
                // array runs out of room.
                array.SetValue(current, index++);
                if (current.Segments.Count <= 0)
                {
                    continue;
                }

                if (current.Segments[1].hkjj() != null)
                {
                    current.Segments[1].hkjj();
                }
            }
        }

        public void Clear()
        {
            // Notifies even when the list was already empty.
            fragments.Clear();
            if (this.changed != null)
            {
                this.changed(this, EventArgs.Empty);
            }
        }

        public bool Contains(TextFragment item)
        {
            return fragments.Contains(item);
        }

        public bool Remove(TextFragment item)
        {
            bool flag = fragments.Remove(item);
            // Nothing is raised when the item was not present; on success the handlers get a quu
            // built from the removed item instead of EventArgs.Empty.
            if (flag && this.changed != null)
            {
                quu e = new(item);
                this.changed(this, e);
            }

            return flag;
        }

        public TextFragment this[int index]
        {
            get
            {
                // Valid indices run from 1 to Count; with three fragments, this[3] returns
                // fragments[2] and this[0] throws.
                if (index <= 0 || index > fragments.Count)
                {
                    throw new IndexOutOfRangeException(StringTable5.Lookup(-844465611));
                }

                return fragments[index - 1];
            }
        }

        private sealed class FragmentEnumerator : IEnumerator<TextFragment>, IDisposable, IEnumerator
        {
            private IEnumerator<TextFragment> inner;

            /// <summary>
            /// Counts MoveNext calls since creation or the last Reset.
            /// </summary>
            private int position;

            public FragmentEnumerator(List<TextFragment> fragments)
            {
                inner = fragments.GetEnumerator();
            }

            object IEnumerator.Current
            {
                get
                {
                    TextFragment current = inner.Current;
                    if (current.Segments.Count > 0)
                    {
                        _ = current.Segments[1].hkjj();
                    }

                    return current;
                }
            }

            public TextFragment Current
            {
                get
                {
                    TextFragment current = inner.Current;
                    if (current.Segments.Count > 0)
                    {
                        _ = current.Segments[1].hkjj();
                    }

                    return current;
                }
            }

            public bool MoveNext()
            {
                position++;
                // Forwards to the list enumerator, which throws if the list was modified during
                // enumeration.
                return inner.MoveNext();
            }

            public void Reset()
            {
                inner.Reset();
                position = 0;
            }

            public void Dispose()
            {
            }
        }
    }
}
