using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using DraneZo;
namespace DraneZo.Text
{
    /// <summary>
    /// Represents collection of text fragments
    /// </summary>
    public sealed class TextFragmentCollection : ICollection<TextFragment>
    {
        private readonly object _lock_ = new object();
        private readonly List<TextFragment> _list_ = new List<TextFragment>();

        private EventHandler _collectionChanged;

        /// <summary>
        /// Constructs TextFragmentCollection
        /// </summary>
        internal TextFragmentCollection()
        {
        }
        
        /// <summary>
        /// Delegates are immutable, so a new combined delegate is built and published with a
        /// compare-and-swap. If another thread changed the field in the meantime, the loop retries
        /// from the value it saw, and no concurrent registration is lost.
        /// </summary>
        internal void AddChangedHandler(EventHandler collectionChanged)
        {
            EventHandler current = _collectionChanged;
            EventHandler original;
                
            do
            {
                original = current;
                var updated = (EventHandler)Delegate.Combine(original, collectionChanged);
                current = Interlocked.CompareExchange(ref _collectionChanged, updated, original);

            } while (current != original);
        }

        /// <summary>
        /// This uses the same compare-and-swap loop as AddChangedHandler. Removing a handler that
        /// was never added leaves the delegate unchanged, and the loop ends on the first pass.
        /// </summary>
        internal void RemoveChangedHandler(EventHandler collectionChanged)
        {
            EventHandler current = _collectionChanged;
            EventHandler original;

            do
            {
                original = current;
                var updated = (EventHandler)Delegate.Remove(original, collectionChanged);
                current = Interlocked.CompareExchange(ref _collectionChanged, updated, original);

            } while (current != original);
        }

        /// <summary>
        /// Returns fragments count
        /// </summary>
        public int Count
        {
            get { return _list_.Count; }
        }

        /// <summary>
        /// Returns object that can be used for synchronization
        /// </summary>
        public object SyncRoot
        {
            // No member of this class locks on this object. Callers that share the collection
            // across threads must lock on it themselves, which is why IsSynchronized reports
            // false.
            get { return _lock_; }
        }

        /// <summary> Checks whether list is synchronized and thread-safe </summary>
        /// <returns> True if it is synchronized or thread-safe and false otherwise </returns>
        public bool IsSynchronized
        {
            get { return false; }
        }
        
        /// <summary> Checks if collection is read-only and cannot be edited. </summary>
        /// <returns> True if collection is read-only and false otherwise </returns>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Adds text fragment to the collection
        /// </summary>
        /// <param name="fragment">The text fragment to add</param>
        public void Add(TextFragment fragment)
        {
            _list_.Add(fragment);
            _collectionChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void AppendCollection(TextFragmentCollection collection)
        {
            // Listeners get a single notification for the whole batch, even when the source
            // collection is empty.
            _list_.AddRange(collection);
            if (_collectionChanged != null)
                _collectionChanged(this, EventArgs.Empty);
        }

        internal void RemoveFragmentAt(int index)
        {
            // The index is one-based like the indexer, but nothing here checks its range. A bad
            // value fails inside the list itself.
            _list_.RemoveAt(index - 1);
            if (_collectionChanged != null)
                _collectionChanged(this, EventArgs.Empty);
        }

        internal IEnumerable<TextFragment> AsList()
        {
            // This hands out the live list, not a copy, and iterating it skips the per-fragment
            // refresh done by the enumerator.
            return _list_;
        }
        
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new FragmentEnumerator(_list_);
        }

        /// <summary> Creates enumerator for a list to simplify foreach loop </summary>
        /// <returns> Generic enumerator </returns>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public IEnumerator<TextFragment> GetEnumerator()
        {
            return new FragmentEnumerator(_list_);
        }

        /// <summary> Copies collection into an array starting from index specified. </summary>
        /// <param name="array"> An array to copy data from current collection to. </param>
        /// <param name="index"> Position in the array at which copying starts. </param>
        public void CopyTo(TextFragment[] array, int index)
        {
            // Going through this collection's own enumerator means every fragment is refreshed via
            // Current as it is copied. If the array runs out of room partway, the fragments
            // already copied stay written.
            foreach (var fragment in this)
            {
                array.SetValue(fragment, index++);
                if (fragment.Segments.Count > 0 && fragment.Segments[1].ActualizeState() != null)
                    fragment.Segments[1].ActualizeState();
            }
        }

        private sealed class FragmentEnumerator : IEnumerator<TextFragment>
        {
            public FragmentEnumerator(List<TextFragment> list)
            {
                _enumerator_ = list.GetEnumerator();
            }

            /// <summary>
            /// Moves current position to next value in a list
            /// </summary>
            /// <returns>True if next value exists; false otherwise</returns>
            public bool MoveNext()
            {
                _position_ += 1;
                return _enumerator_.MoveNext();
            }

            /// <summary>
            /// Stes current position to initial value
            /// </summary>
            public void Reset()
            {
                _enumerator_.Reset();
                _position_ = 0;
            }

            /// <summary> Returns current item in the list </summary>
            object IEnumerator.Current
            {
                get
                {
                    // This mirrors the generic Current, so a non-generic foreach refreshes
                    // fragments the same way.
                    var fragment = _enumerator_.Current;
                    if (fragment.Segments.Count > 0)
                        fragment.Segments[1].ActualizeState();
                    return fragment;
                }
            }

            /// <summary> Returns current item in the list </summary>
            public TextFragment Current
            {
                get
                {
                    // Before the fragment is handed out, the segment at index 1 is refreshed, so
                    // callers see its current state. Fragments with no segments are returned as
                    // they are.
                    var fragment = _enumerator_.Current;
                    if (fragment.Segments.Count > 0)
                        fragment.Segments[1].ActualizeState();
                    return fragment;
                }
            }

            /// <summary> Frees enumerator resources </summary>
            public void Dispose()
            {
            }

            private readonly IEnumerator<TextFragment> _enumerator_;
            private int _position_;
        }

        /// <summary>
        /// Removes all objects from collection.
        /// </summary>
        public void Clear()
        {
            _list_.Clear();
            if (_collectionChanged != null)
                _collectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets a value indicating whether the collection contains a specific value.</summary>
        /// <param name="item">The fragment to locate in the collection.</param>
        /// <returns>True if item is found in the collection; otherwise, false.</returns>
        public bool Contains(TextFragment item)
        {
            return _list_.Contains(item);
        }

        /// <summary>
        /// Removes a specific item from the collection. </summary>
        /// <returns>True if item was successfully removed from the collection; otherwise, false. This method returns false if item is not found in the collection.</returns>
        public bool Remove(TextFragment item)
        {
            // Listeners are told even when the item was not found and nothing changed.
            var result = _list_.Remove(item);
            if (_collectionChanged != null)
                _collectionChanged(this, EventArgs.Empty);

            return result;
        }

        /// <summary> Gets text fragment by index.  </summary>
        /// <param name="index"> Index in the collection. </param>
        /// <returns> Returns text fragment by index.  </returns>
        public TextFragment this[int index]
        {
            get
            {
                // Positions start at one, so a collection of 3 accepts 1 to 3, and index 3 reads
                // list slot 2. Zero or a negative value throws.
                if (index <= 0 || index > _list_.Count)
                {
                    throw new IndexOutOfRangeException("Incorrect fragment index.");
                }

                return _list_[index - 1];
            }
        }


    }
}
