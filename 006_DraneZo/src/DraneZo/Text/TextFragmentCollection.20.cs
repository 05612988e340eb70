/*
 * Keeps an ordered list of TextFragment objects and raises one change event after each mutation
 * made through its own methods. Subscribers attach through lock-free add and remove methods that
 * swap the combined delegate atomically. Indexing and RemoveAt are one-based. Enumerating the
 * collection, whether directly or through CopyTo, also calls MergeExtraCSS on the fragments it
 * yields, so reading has side effects on the fragments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using DraneZo.Text;
using System.Runtime.CompilerServices;
using DraneZo;

namespace DraneZo.Text
{
    public sealed class TextFragmentCollection : ICollection<TextFragment>
    {
        #region Fields

        private readonly object syncRoot = new object();
        private List<TextFragment> list = new List<TextFragment>();
        /// <summary>
        /// Holds the combined delegate of all change subscribers; it is null while nobody is
        /// subscribed.
        /// </summary>
        private EventHandler handler;

        #endregion

        #region Constructors

        internal TextFragmentCollection()
        {
        }

        #endregion

        #region Change notification

        internal void AddChangedHandler(EventHandler value)
        {
            // Compare-and-swap loop: if another thread changed the handler between the read and
            // the swap, CompareExchange returns that newer value, the loop rebuilds the combined
            // delegate from it and retries, so no concurrent subscription is lost.
            EventHandler current = this.handler;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref this.handler, combined, previous);
            }
            while (current != previous);
        }

        internal void RemoveChangedHandler(EventHandler value)
        {
            // Same retry loop as AddChangedHandler; Delegate.Remove leaves the handler unchanged
            // if the given delegate was not subscribed.
            EventHandler current = this.handler;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref this.handler, reduced, previous);
            }
            while (current != previous);
        }

        #endregion

        #region Public properties

        public int Count
        {
            get { return this.list.Count; }
        }

        public object SyncRoot
        {
            get { return this.syncRoot;}
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion

        #region Public methods

        public void Add(TextFragment fragment)
        {
            this.list.Add(fragment);
            // Raised after the list is changed, so subscribers already see the new count.
            this.handler?.Invoke( this, EventArgs.Empty );
        }

        internal void AppendCollection( TextFragmentCollection collection)
        {
            // The source collection is read through its own enumeration, so its fragments get the
            // MergeExtraCSS call on the way in; subscribers are told once for the whole batch, not
            // once per fragment.
            this.list.AddRange(collection);
            if (this.handler != null)
                this.handler(this, EventArgs.Empty);
        }

        internal void RemoveAt(int index)
        {
            // One-based position: RemoveAt(1) removes the first fragment, and RemoveAt(0) makes
            // the list throw ArgumentOutOfRangeException.
            this.list.RemoveAt(index - 1);
            if (this.handler != null)
                this.handler(this, EventArgs.Empty);
        }

        internal IEnumerable<TextFragment> GetList()
        {
            // Returns the live backing list itself, so changes made through it raise no change
            // event.
            return this.list;
        }

        #endregion

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FragmentEnumerator(this.list);
        }

        #endregion
        #region ICollection<TextFragment>

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A System.Collections.Generic.IEnumerator&lt;T&gt; that can be used to iterate through the collection.</returns>
        public IEnumerator<TextFragment> GetEnumerator()
        {
            return new FragmentEnumerator(this.list);
        }

        public void CopyTo(TextFragment[] array, int index)
        {
            // Iterates through FragmentEnumerator, so each fragment is already merged once by
            // Current before the explicit call below runs on it again.
            foreach (TextFragment t in this)
            {
                array.SetValue( t, index );
                index++;
                if (t.Segments.Count > 0   )
                    t.Segments[1].MergeExtraCSS();
            }
        }

        #endregion


        public void Clear()
        {
            this.list.Clear();

            if (this.handler != null)
                this.handler(this, EventArgs.Empty);
        }

        public bool Contains(TextFragment item)
        {
           return this.list.Contains(item);
        }

        public bool Remove(TextFragment item)
        {
            // The event is raised whether or not the item was found and removed.
            bool result = this.list.Remove(item);

            if (this.handler != null)
                this.handler(this, EventArgs.Empty);
            return result;
        }

        public TextFragment this[int index]
        {
            get 
            {
                // One-based: with three fragments, valid indexes are 1 to 3, and index 3 returns
                // the list element at position 2.
                if (index <= 0 || index > this.list.Count)
                    throw new IndexOutOfRangeException(""); 
                return this.list[index - 1];
            }
         
        }
        #region Nested Types

        /// <summary>
        /// Wraps the list's own enumerator, so changing the list during a foreach still throws
        /// InvalidOperationException on the next MoveNext.
        /// </summary>
        private sealed class FragmentEnumerator : IEnumerator<TextFragment>
        {
            private IEnumerator<TextFragment> e1;
            private int index;
            #region Constructors

            public FragmentEnumerator(List<TextFragment> list)
            {
                this.e1 = list.GetEnumerator();
            }

            #endregion

            #region IEnumerator

            public bool MoveNext()
            {
                this.index += 1;
                return this.e1.MoveNext();
            }

            public void Reset()
            {
                this.e1.Reset();
                this.index = 0;
            }

            object IEnumerator.Current
            {
                get
                {
                    // Each read of Current repeats the MergeExtraCSS call, so code that reads
                    // Current twice for one element merges that fragment twice.
                    TextFragment fragment = e1.Current;
                    if (fragment.Segments.Count > 0 )
                        fragment.Segments[1].MergeExtraCSS();
                    return fragment;
                }
            }

            #endregion
            #region IEnumerator<TextFragment>

            public TextFragment Current
            {
                get
                {
                    // Same merge step as the non-generic Current above, so foreach gives the same
                    // fragment state whichever interface it goes through.
                    TextFragment fragment = e1.Current ;
                    if (fragment.Segments.Count > 0)
                        fragment.Segments[1].MergeExtraCSS();
                    return fragment;
                }
            }

            public void Dispose()
            {
            }

            #endregion
        }

        #endregion
    }
}
