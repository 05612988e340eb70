/*
 * Exposes the characters of a TextSegment as a read-only, 1-based collection of CharInfo objects
 * that are built lazily. The indexer asks the segment's InternalCharInfo for an index the first
 * time that index is read and stores the result in _items, so later reads of the same index return
 * the same object. Count follows the segment's current Text length rather than the cache. The
 * nested enumerator walks indices 1 through Count by calling the indexer, so enumeration, CopyTo
 * and Contains all fill the cache as they go. Add, Clear and Remove throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Class aggregates collection of information for text chars.
    /// </summary>
    public sealed class CharInfoCollection : ICollection<CharInfo>, IEnumerable<CharInfo>
    {
        /// <summary>
        /// Source of both the text length and each CharInfo; the collection keeps no copy of the
        /// text, so Count is read from the segment on every call.
        /// </summary>
        private TextSegment _textSegment;
        //1 based indexing 
        private readonly AttributeMap<int, CharInfo> _items = new AttributeMap<int, CharInfo>();
        /// <summary>
        /// Handed out by SyncRoot only; no member of this class locks on it.
        /// </summary>
        private readonly object _syncRoot = new object();
        internal CharInfoCollection(TextSegment textSegment)
        {
            this._textSegment = textSegment;
        }

        /// <summary>
        /// Gets amount of elements in the collection.
        /// </summary>
        public int Count
        {
            get { return this._textSegment.Text.Length; }
        }

        public object SyncRoot
        {
            get { return this._syncRoot; }
        }

        /// <summary>
        /// Always false (not thread-safe).
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Return true.
        /// </summary>
        public bool IsReadOnly
        {
            get { return true; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new CharInfoEnumerator(this);
        }

        public IEnumerator<CharInfo> GetEnumerator()
        {
            return new CharInfoEnumerator(this);
        }

        /// <summary>
        /// Writes items in enumeration order starting at array position index; the array needs room
        /// for Count items from index onward, or SetValue throws.
        /// </summary>
        public void CopyTo(CharInfo[] array, int index)
        {
            foreach (var item in this)
                array.SetValue(item, index++);
        }

        public void Add(CharInfo item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Compares by reference with ==, since CharInfo does not overload it; the scan builds and
        /// caches every CharInfo up to the match.
        /// </summary>
        public bool Contains(CharInfo item)
        {            
            foreach (var _item in this)
            {
                if (item == _item)
                    return true;
            }

            return false;
        }

        public bool Remove(CharInfo item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets char info by it's 1 based index.
        /// </summary>
        /// <param name="index">1 based index.</param>
        public CharInfo this[int index]
        {
            get
            {
                // Rejects 0, negatives and anything above the text length; for the text "abc" the
                // valid indices are 1, 2 and 3.
                if (index <= 0 || index > this.Count)
                    throw new IndexOutOfRangeException(StringTable.GetString(1814245393));
                // On the first access to an index the segment creates the CharInfo and it is
                // cached; every later access returns that cached object.
                if(!_items.ContainsKey(index))
                { 
                    var charInfo = _textSegment.InternalCharInfo(index);
                    _items[index] = charInfo;
                }

                return _items[index];
            }
        }

        private sealed class CharInfoEnumerator : IEnumerator<CharInfo>
        {
            private int position;
            private CharInfoCollection _collection;

            public CharInfoEnumerator(CharInfoCollection collection)
            {
                _collection = collection;
            }

            /// <summary>
            /// position starts at 0, before the first item, and each successful call raises it by
            /// one until it equals Count; for a three-character text MoveNext returns true three
            /// times (positions 1, 2, 3) and then false.
            /// </summary>
            public bool MoveNext()
            {
                if (position >= _collection.Count)
                {
                    return false;
                }

                position++;

                return true;
            }

            public void Reset()
            {
                position = 0;
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public CharInfo Current
            {
                get
                {
                    // Position 0 means MoveNext has not been called yet or Reset was called, so
                    // Current throws; once MoveNext returns false, position stays at Count and
                    // Current still returns the last item.
                    if (position > 0)
                    {
                        return _collection[position];
                    }

                    throw new System.InvalidOperationException();
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
