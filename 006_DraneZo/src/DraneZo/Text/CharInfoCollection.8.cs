using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a collection of CharInfo
    /// </summary>
    public sealed class CharInfoCollection : ICollection<CharInfo>
    {
        #region Fields

        private TextSegment textSegment;
        /// <summary>
        /// Caches CharInfo objects by their 1-based index, so repeated reads of one character
        /// return the same instance and ask the segment only once.
        /// </summary>
        private AttributeMap<int, CharInfo> cache = new AttributeMap<int, CharInfo>();
        #endregion

        #region Constructors

        /// <summary>
        /// The collection stores no characters itself. Count and items are read from the segment
        /// when requested.
        /// </summary>
        internal CharInfoCollection(TextSegment textSegment)
        {
            this.textSegment = textSegment;
        }

        #endregion

        #region ICollection Members

        #region Summary properties

        /// <summary>
        /// Gets the number of items being held in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                // Count follows the segment's current text length, so an empty text gives an empty
                // collection and a changed text changes Count.
                return this.textSegment.Text.Length;
            }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        /// <returns>An object that can be used to synchronize access to the collection.</returns>
        public object SyncRoot
        {
            get
            {
                return this.syncRoot;
            }
        }
        private readonly object syncRoot = new object();

        /// <summary>
        /// Gets a value indicating whether the collection is thread safe.
        /// In this version of the library the value is always false, which means that you must always lock the collection when enumerating it.
        /// </summary>
        /// <returns>true if the collection is thread safe; otherwise - false.</returns>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return true; }
        }

        #endregion

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// IEnumerable.GetEnumerator implementation.
        /// </summary>
        /// <returns>Returns an enumerator for this class.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new CharInfoEnumerator(this);
        }

        /// <summary>
        /// Gets a typesafe enumerator for this collection.
        /// </summary>
        /// <returns>Returns a typesafe enumerator for this class.</returns>
        public IEnumerator<CharInfo> GetEnumerator()
        {
            return new CharInfoEnumerator(this);
        }

        /// <summary>
        /// Copies the elements of the collection to an array, starting at a particular index.
        /// </summary>
        /// <param name="array">The one-dimensional array that is the destination of the elements copied from the collection.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(CharInfo[] array, int index)
        {
            // Items go to index, index+1, and so on. The array needs room for Count items from
            // index, or SetValue throws after the earlier items were already written.
            foreach (var item in this)
                array.SetValue(item, index++);
        }

        #endregion

        #region Own Members

        /// <summary>
        /// Adds item to the collection.
        /// </summary>
        /// <param name="item">The item to add to the collection.</param>
        /// <exception cref="NotSupportedException">The collection is read-only.</exception>
        public void Add(CharInfo item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        /// <exception cref="NotSupportedException">The collection is read-only.</exception>
        public void Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Determines whether this collection contains a specified item.
        /// </summary>
        /// <param name="item">The item to looked for in the collection.</param>
        /// <returns>Value true if collection contains the specified item; otherwise, value false.</returns>
        public bool Contains(CharInfo item)
        {
            // Compares by reference, so only a CharInfo obtained from this collection matches.
            // Enumerating also creates and caches every item up to the match.
            foreach (var ci in this)
                if (item == ci)
                    return true;
            return false;
        }

        /// <summary>
        /// Removes a specific item from the collection.
        /// </summary>
        /// <param name="item">The item to remove from the <see cref="CharInfoCollection"/>.</param>
        /// <exception cref="NotSupportedException">The collection is read-only.</exception>
        public bool Remove(CharInfo item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the CharInfo element at the specified index.
        /// </summary>
        /// <param name="index">Index within the collection, starting at 1.</param>
        /// <returns>CharInfo object.</returns>
        public CharInfo this[int index]
        {
            get
            {
                // Indexing is 1-based. The valid range is 1 to Count, so index 0 throws; for a
                // 5-character text, indices 1 to 5 are valid.
                if (index <= 0 || index > this.Count)
                    throw new IndexOutOfRangeException(StringDecoder.Decode(-1297531421));
                // The first access asks the segment, and later accesses reuse the cached object.
                if (!this.cache.ContainsKey(index))
                {
                    CharInfo charInfo = this.textSegment.GetCharInfo(index);
                    this.cache[index] = charInfo;
                }
                return this.cache[index];
            }
        }
        #endregion

        #region Typesafe Enumerator

        /// <summary>
        /// Type-safe enumerator.
        /// </summary>
        private sealed class CharInfoEnumerator : IEnumerator<CharInfo>
        {
            #region Fields

            /// <summary>
            /// 0 means before the first item. After MoveNext it holds the 1-based index that is
            /// passed to the collection's indexer.
            /// </summary>
            int nIndex;
            CharInfoCollection collection;

            #endregion

            #region Constructor

            /// <summary>
            /// Initialize an instance of this class.
            /// </summary>
            /// <remarks>
            /// It is used internally by the <see cref="CharInfoCollection.GetEnumerator"/> method.
            /// </remarks>
            /// <param name="tmp">Calling collection.</param>
            public CharInfoEnumerator(CharInfoCollection tmp)
            {
                collection = tmp;
            }

            #endregion

            #region IEnumerator Members

            /// <summary>
            /// Gets the <see cref="CharInfo"/> relating to the current position in the
            /// underlying collection.
            /// </summary>
            /// <remarks>
            /// This method calls the strongly-typed <see cref="Current"/> property.
            /// </remarks>
            /// <value>The <see cref="CharInfo"/> relating to the current position in the
            /// underlying collection.</value>
            object System.Collections.IEnumerator.Current
            {
                get { return this.Current; }
            }

            /// <summary>
            /// Gets the <see cref="CharInfo"/> relating to the current position in the
            /// underlying collection.
            /// </summary>
            /// <value>The <see cref="CharInfo"/> relating to the current position in the
            /// underlying collection.</value>
            /// <seealso cref="CharInfoCollection.GetEnumerator"/>
            public CharInfo Current
            {
                get
                {
                    // Reading Current before the first MoveNext, or after Reset, throws.
                    if (nIndex > 0)
                        return this.collection[nIndex];
                    else
                        throw new InvalidOperationException();
                }
            }

            /// <summary>
            /// Moves to the next element in the collection.
            /// </summary>
            /// <remarks>
            /// This method is required by IEnumerable.
            /// </remarks>
            /// <seealso cref="Reset"/>
            /// <returns>Returns true if there is another item in the underlying collection.</returns>
            public bool MoveNext()
            {
                // Count is read on every call. Example: with Count 3 the indices are 1, 2 and 3,
                // then false, and nIndex stays at 3, so Current keeps returning the last item.
                if (this.nIndex >= this.collection.Count) return false;
                this.nIndex++;
                return true;
            }

            /// <summary>
            /// Resets the enumerator to its initial position (the start of the collection).
            /// </summary>
            /// <remarks>
            /// This method is required by IEnumerable.
            /// </remarks>
            /// <seealso cref="MoveNext"/>
            public void Reset()
            {
                this.nIndex = 0;
            }

            #region IDisposable Members

            /// <summary>
            /// Releases the resources associated with the collection.
            /// </summary>
            /// <remarks>
            /// Required to satisfy IEnumerator.
            /// </remarks>
            public void Dispose()
            {
            }

            #endregion

            #endregion
        }

        #endregion
    }
}
