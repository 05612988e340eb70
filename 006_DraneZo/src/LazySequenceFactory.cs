/*
 * Builds a node list whose contents are never stored: each enumeration asks a cached selector
 * delegate for a fresh iterator over the given node and filter. The delegate, node and filter
 * travel together in one holder that is shared by the sequence and all of its enumerators.
 * Indexing and Length both re-walk the iterator from the start, so each call costs time in
 * proportion to the nodes it visits.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class LazySequenceFactory
{
    public NodeListBase CreateSequence(Node3 node)
    {
        okq filter = new okq(node);
        // The selector is created on first use and kept in a static field, so later calls reuse
        // the same delegate.
        Func<Node3, Filter2, INodeIterator> selector = DelegateCache.CachedSelector;
        if (selector == null)
        {
            selector = new Func<Node3, Filter2, INodeIterator>(DelegateCache.Instance.CreateEntry);
            DelegateCache.CachedSelector = selector;
        }

        DelegateHolder<Node3, Filter2, Func<Node3, Filter2, INodeIterator>> holder = new DelegateHolder<Node3, Filter2, Func<Node3, Filter2, INodeIterator>>(node, filter, selector);
        // The binding scope ends when this method returns; the sequence keeps only the holder.
        using (Subscriptions.EventBindings.BindDelegate(holder))
        {
            return new LazySequence(holder);
        }
    }

    private sealed class LazySequence : NodeListBase
    {
        private readonly DelegateHolder<Node3, Filter2, Func<Node3, Filter2, INodeIterator>> holder;

        public LazySequence(DelegateHolder<Node3, Filter2, Func<Node3, Filter2, INodeIterator>> holder)
        {
            this.holder = holder;
        }

        /// <summary>
        /// Walks from the first node on every call; for index 2, MoveNext runs three times and the
        /// third node is returned. Past the end, Current is null, and a negative index returns null
        /// without moving.
        /// </summary>
        public override Node3 this[int index]
        {
            get
            {
                using (IEnumerator<Node3> enumerator = GetEnumerator())
                {
                    int position = 0;
                    while (position <= index && enumerator.MoveNext())
                        position++;
                    return enumerator.Current;
                }
            }
        }

        /// <summary>
        /// Enumerates every node each time it is read, because no count is stored.
        /// </summary>
        public override int Length
        {
            get
            {
                using (IEnumerator<Node3> enumerator = GetEnumerator())
                {
                    int count = 0;
                    while (enumerator.MoveNext())
                        count++;
                    return count;
                }
            }
        }

        public override IEnumerator<Node3> GetEnumerator()
        {
            return new LazyEnumerator(holder);
        }

        internal sealed class LazyEnumerator : IEnumerator<Node3>, IDisposable, IEnumerator
        {
            private readonly DelegateHolder<Node3, Filter2, Func<Node3, Filter2, INodeIterator>> holder;

            private INodeIterator iterator;

            private Node3 current;

            public LazyEnumerator(DelegateHolder<Node3, Filter2, Func<Node3, Filter2, INodeIterator>> holder)
            {
                this.holder = holder;
            }

            public Node3 Current
            {
                get
                {
                    return current;
                }
            }

            private void SetCurrent(Node3 value)
            {
                current = value;
            }

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            /// <summary>
            /// Builds the iterator on the first MoveNext by invoking the delegate from
            /// holder.cmmz() with holder.cmmv() and holder.cmmx().
            /// </summary>
            private INodeIterator GetIterator()
            {
                if (iterator == null)
                    iterator = holder.cmmz().Invoke(holder.cmmv(), holder.cmmx());
                return iterator;
            }

            public void Dispose()
            {
                ReleaseIterator();
            }

            /// <summary>
            /// A null from NextNode ends the enumeration, so the iterator's null return is the only
            /// end marker.
            /// </summary>
            public bool MoveNext()
            {
                SetCurrent(GetIterator().NextNode());
                return Current != null;
            }

            /// <summary>
            /// Drops the iterator so that the next MoveNext builds a new one starting from the
            /// beginning; Current keeps its last value until then.
            /// </summary>
            public void Reset()
            {
                ReleaseIterator();
            }

            private void ReleaseIterator()
            {
                if (iterator != null)
                {
                    iterator.Dispose();
                    iterator = null;
                }
            }
        }
    }

    [Serializable]
    private sealed class DelegateCache
    {
        public static Func<Node3, Filter2, INodeIterator> CachedSelector;

        public static readonly DelegateCache Instance = new DelegateCache();

        internal INodeIterator CreateEntry(Node3 node, Filter2 filter)
        {
            // Every call makes a new RangeCursor, so enumerators never share a cursor position.
            RangeCursor cursor = new RangeCursor(node, 4294967295L, filter);
            return cursor;
        }
    }
}
