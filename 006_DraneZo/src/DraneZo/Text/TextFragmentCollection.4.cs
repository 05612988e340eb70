using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// A collection of text fragments.
    /// </summary>
    public sealed class TextFragmentCollection : ICollection<TextFragment>
    {
        /// <summary>
        /// The event handler that resets search cache in case when the collection changes.
        /// </summary>
        private EventHandler CollectionChanged;

        /// <summary>
        /// Subscribes for notifications about collection changes.
        /// </summary>
        /// <param name="handler">A handler that is notified when the collection changes.</param>
        internal void AddChangeListener(EventHandler handler)
        {
            // Combining with a null field yields the handler itself, so the first subscription
            // needs no special case.
            EventHandler current = CollectionChanged;
            EventHandler oldHandler;
            do
            {
                oldHandler = current;
                EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, handler);
                // The exchange only succeeds if no other thread replaced the handler since it was
                // read; otherwise the loop retries with the newer value, so no concurrent
                // subscription is lost.
                current = System.Threading.Interlocked.CompareExchange(ref CollectionChanged, newHandler, oldHandler);
            }
            while (current != oldHandler);
        }

        internal void RemoveChangeListener(EventHandler handler)
        {
            EventHandler current = CollectionChanged;
            EventHandler oldHandler;
            do
            {
                oldHandler = current;
                // Removing a handler that was never added leaves the chain unchanged, and removing
                // the last one leaves the field null.
                EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, handler);
                current = System.Threading.Interlocked.CompareExchange(ref CollectionChanged, newHandler, oldHandler);
            }
            while (current != oldHandler);
        }

        /// <summary>
        /// The collection of text fragments.
        /// </summary>
        private List<TextFragment> collection = new List<TextFragment>();
        private readonly object syncRoot = new object();

        /// <summary>
        /// The number of the text fragments.
        /// </summary>
        public int Count => collection.Count;

        /// <summary>
        /// An object that is used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot => syncRoot;
        /// <summary>
        /// No member locks SyncRoot, so callers sharing the collection across threads must lock it
        /// themselves.
        /// </summary>
        public bool IsSynchronized => false;
        public bool IsReadOnly => false;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextFragmentCollection"/> class.
        /// </summary>
        internal TextFragmentCollection() { }

        /// <summary>
        /// Appends the specified text fragment to the collection.
        /// </summary>
        /// <param name="fragment">A text fragment to append to the collection.</param>
        public void Add(TextFragment fragment)
        {
            collection.Add(fragment); 
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adds several items into the collection.
        /// </summary>
        /// <param name="collection">Collection of items to add.</param>
        internal void AppendCollection(TextFragmentCollection collection)
        {
            // List.AddRange sees an ICollection and copies through the other collection's CopyTo,
            // so appended fragments are readied as they are read.
            this.collection.AddRange(collection);
            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes item at specified index.
        /// </summary>
        /// <param name="index">Index of removed item.</param>
        internal void RemoveFragmentAt(int index)
        {
            // Positions are one-based, so position 1 removes the first stored fragment.
            collection.RemoveAt(index - 1);
            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// This hands out the inner list, so walking it skips the dictionary filling done by the
        /// enumerator.
        /// </summary>
        internal IEnumerable<TextFragment> GetFragments() { return collection; }

        IEnumerator IEnumerable.GetEnumerator() { return new FragmentEnumerator(collection); }
        public IEnumerator<TextFragment> GetEnumerator() { return new FragmentEnumerator(collection); }

        /// <summary>
        /// Implements <see cref="IEnumerator">IEnumerator</see> interface for <see cref="TextFragmentCollection">TextFragmentCollection</see>.
        /// </summary>
        private sealed class FragmentEnumerator : IEnumerator<TextFragment>
        {
            private IEnumerator<TextFragment> enumerator;
            private int index;

            /// <summary>
            /// Initializes a new instance of <see cref="FragmentEnumerator">FragmentEnumerator</see> class.
            /// </summary>
            /// <param name="collection">Collection of text fragments to enumerate.</param>
            public FragmentEnumerator(List<TextFragment> collection)
            {
                enumerator = collection.GetEnumerator();
            }

            /// <summary>
            /// Gets the element of the collection at the current position of the enumerator.
            /// </summary>
            object IEnumerator.Current
            {
                get
                {
                    TextFragment item = enumerator.Current;
                    // Each fragment that has segments gets the lookup dictionary of segment 1
                    // filled every time it is read through the enumerator.
                    if (item.Segments.Count > 0)
                        item.Segments[1].FillFragmentDictionary();
                    return item;
                }
            }

            /// <summary>
            /// Advances the enumerator to the next element of the collection.
            /// </summary>
            /// <returns>True if the enumerator was successfully advanced to the next element; False if the enumerator has passed the end of the collection.</returns>
            public bool MoveNext()
            {
                index++;
                return enumerator.MoveNext();
            }

            /// <summary>
            /// Sets the enumerator to its initial position, which is before the first element in the collection.
            /// </summary>
            public void Reset()
            {
                enumerator.Reset();
                index = 0;
            }

            /// <summary>
            /// Gets the element in the collection at the current position of the enumerator.
            /// </summary>
            public TextFragment Current
            {
                get
                {
                    TextFragment item = enumerator.Current;
                    if (item.Segments.Count > 0)
                        item.Segments[1].FillFragmentDictionary();
                    return item;
                }
            }

            /// <summary>
            /// Performs application-defined tasks associated with freeing.
            /// </summary>
            public void Dispose() { }
        }

        /// <summary>
        /// Copies all the elements of the current collection to the specified one-dimensional array starting at the specified target index.
        /// </summary>
        /// <param name="array">The one-dimensional array that is the destination of the elements copied from the current collection.</param>
        /// <param name="index">A 32-bit integer that represents the index in array at which copying begins.</param>
        public void CopyTo(TextFragment[] array, int index)
        {
            // Walking this collection rather than the inner list readies each fragment through the
            // enumerator before it is stored.
            foreach (TextFragment tf in this)
            {
                 // A target array that is too short throws midway, and the fragments copied before
                 // that stay in it.
                 array.SetValue(tf, index++);
                 if (tf.Segments.Count > 0)
                 {
                     if (tf.Segments[1].FillFragmentDictionary() != null)
                         tf.Segments[1].FillFragmentDictionary();
                 }
             }
        }

        public void Clear()
        {
            collection.Clear();
            // Listeners are told even when the collection was already empty.
            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }

        public bool Contains(TextFragment item)
        {
            return collection.Contains(item);
        }

        public bool Remove(TextFragment item)
        {
            var result = collection.Remove(item);
            // Listeners are told only when a fragment was actually removed, and they get the
            // removed fragment in the event arguments; other changes pass empty arguments.
            if (result && CollectionChanged != null)
            {
                var args = new FragmentRemovedEventArgs(item);
                CollectionChanged(this, args);
            }

            return result;
        }

        public TextFragment this[int index]
        {
            get
            {
                // Positions run from 1 to Count; 0 and Count + 1 both throw.
                if (index <= 0 || index > collection.Count)
                    throw new IndexOutOfRangeException("Index outside the bounds of a collection.");

                return collection[index - 1];
            }
        }
    }
}
