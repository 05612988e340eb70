using System;
using prt = DraneZo.Text;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents collection of char informations for TextSegment.
    /// </summary>
    public sealed class CharInfoCollection : ICollection<CharInfo>
    {
        private TextSegment _textSegment;
        private KeyedCache<int, CharInfo> _charDictionary = new KeyedCache<int, CharInfo>();
        private readonly object _syncRoot = new object();

        internal CharInfoCollection(TextSegment textSegment)
        {
            _textSegment = textSegment;
        }

        /// <summary>
        /// Total number of CharInfos within the collection 
        /// </summary>
        public int Count
        {
            // Count is read from the segment's current text on every call, so it follows any
            // change to that text.
            get { return _textSegment.Text.Length; }
        }

        /// <summary>
        /// Object that represents a Synchronization
        /// </summary>
        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        /// <summary>
        /// Value indicating whether the access to the collection is synchronized 
        /// (thread-safe) or not 
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Value indicating whether the collection is read-only or not 
        /// </summary>
        public bool IsReadOnly
        {
            get { return true; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new CharInfoEnumerator(this);
        }

        /// <summary>
        /// The IEnumerable interface requires us to implement a function GetEnumerator and return an 
        /// IEnumerator. 
        /// </summary>
        public IEnumerator<CharInfo> GetEnumerator()
        {
            return new CharInfoEnumerator(this);
        }

        /// <summary> 
        ///  Copies entire CharInfoCollection to a one-dimensional array. 
        /// </summary> 
        public void CopyTo(CharInfo[] array, int index)
        {
            // Writes in one-based enumeration order starting at index, so the array needs room for
            // Count items from that position.
            foreach (CharInfo i in this)
            {
                array.SetValue(i, index++);
            }
        }

        /// <summary>
        /// Adds an cell to the CharInfoCollection.
        /// </summary>
        /// <param name="item">The charInfo to add.</param>
        public void Add(CharInfo item)
        {
            // The collection is read-only; Add, Clear and Remove all throw.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Clears the contents of the CharInfoCollection.
        /// </summary>
        public void Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks to see if the contexts of a CharInfoCollection contain the charInfo.
        /// </summary>
        /// <param name="item">The CharInfo to search for in the CharInfoCollection.</param>
        /// <returns>True or false base on if the CharInfo is contained in the collection.</returns>
        public bool Contains(CharInfo item)
        {
            // This walks the whole collection, which also fills the cache for every index. == is
            // reference equality here because CharInfo defines no operator, so a separately built
            // CharInfo with equal values does not match.
            foreach (CharInfo charinfo in this)
            {
                if (item == charinfo)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the CharInfo for the specified index.
        /// </summary>
        public CharInfo this[int index]
        {
            get
            {
                // Indices are one-based: valid values run from 1 to Count inclusive. For a
                // five-character text, 1 through 5 are accepted and 0 or 6 throw.
                if ((index <= 0) || (index > Count))
                {
                    throw new IndexOutOfRangeException(LocalizedStrings.GetString2(-1500386602));
                }

                // The segment is asked for a CharInfo only when this index has no cached entry, so
                // later reads of the same index reuse the stored value.
                if (!_charDictionary.ContainsKey(index))
                {
                    prt::CharInfo charInfo = _textSegment.GetCharInfo(index);
                    _charDictionary[index] = charInfo;
                }

                return _charDictionary[index];
            }
        }

        /// <summary>
        /// Removes a CharInfo object from the CharInfoCollection.
        /// </summary>
        /// <param name="item">The CharInfo to remove.</param>
        public bool Remove(CharInfo item)
        {
            throw new NotSupportedException();
        }


        private sealed class CharInfoEnumerator : IEnumerator<CharInfo>
        {
            private int _curIndex;
            private CharInfoCollection _collectionToEnumerate;

            public CharInfoEnumerator(CharInfoCollection collectionToEnumerate)
            {
                _collectionToEnumerate = collectionToEnumerate;
            }

            /// <summary>
            /// The index starts at 0, before the first item, and then steps through 1 to Count.
            /// Once it reaches Count, every further call returns false.
            /// </summary>
            public bool MoveNext()
            {
                if (_curIndex >= _collectionToEnumerate.Count)
                    return false;
                ++_curIndex;
                return true;
            }

            public void Reset() { _curIndex = 0; }

            object IEnumerator.Current { get { return Current; } }
            public CharInfo Current
            {
                get
                {
                    // Zero means MoveNext has not been called yet, or Reset was called.
                    if (_curIndex > 0) return _collectionToEnumerate[_curIndex];
                    throw new InvalidOperationException();
                }
            }

            public void Dispose() { }
        }
    }
}
