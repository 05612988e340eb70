/*
 * Exposes the characters of a text segment as a read-only collection of CharInfo objects, creating
 * each one on first request through the segment and storing it in a cache keyed by position.
 * Positions are 1-based and run from 1 to Count, the length of the segment's text. The nested
 * enumerator walks positions 1..Count through the indexer, so enumeration, CopyTo and Contains all
 * fill the cache as they go. Add, Clear and Remove always throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    public sealed class CharInfoCollection : ICollection<CharInfo>, IEnumerable<CharInfo>, IEnumerable
    {
        private TextSegment segment;

        private CharInfoCache<int, CharInfo> charInfos = new CharInfoCache<int, CharInfo>();

        private readonly object syncRoot = new object();

        internal CharInfoCollection(TextSegment textSegment)
        {
            segment = textSegment;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new CharInfoEnumerator(this);
        }

        public IEnumerator<CharInfo> GetEnumerator()
        {
            return new CharInfoEnumerator(this);
        }

        public void CopyTo(CharInfo[] array, int index)
        {
            // Items are written in enumeration order starting at array[index], so the array needs
            // room for Count items from that offset.
            foreach (CharInfo item in this)
            {
                array.SetValue(item, index++);
            }
        }

        public void Add(CharInfo item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(CharInfo item)
        {
            foreach (CharInfo item2 in this)
            {
                // Matching is by reference, so an equal but distinct CharInfo is not found; every
                // item up to a match is created and cached along the way.
                if (ReferenceEquals(item, item2))
                {
                    return true;
                }
            }
            return false;
        }

        public bool Remove(CharInfo item)
        {
            throw new NotSupportedException();
        }

        public int Count => segment.Text.Length;

        public object SyncRoot => syncRoot;

        public bool IsSynchronized => false;

        public bool IsReadOnly => true;

        public CharInfo this[int index]
        {
            get
            {
                // Index 0 is rejected: for a three-character text, Count is 3 and only 1, 2 and 3
                // are valid.
                if (index <= 0 || index > Count)
                {
                    throw new IndexOutOfRangeException(ResourceStrings.gjzz(1336106236));
                }
                // A CharInfo is built by the segment only when its position is not yet cached.
                if (!charInfos.ContainsKey(index))
                {
                    CharInfo value = segment.hjsw(index);
                    charInfos[index] = value;
                }
                return charInfos[index];
            }
        }

        private sealed class CharInfoEnumerator : IEnumerator<CharInfo>, IEnumerator, IDisposable
        {
            private int position;

            private CharInfoCollection collection;

            public CharInfoEnumerator(CharInfoCollection owner)
            {
                collection = owner;
            }

            public bool MoveNext()
            {
                // Position 0 means before the first item; once position reaches Count, further
                // calls keep returning false.
                if (position >= collection.Count)
                {
                    return false;
                }
                // Incrementing before reading makes the first Current position 1, matching the
                // 1-based indexer.
                position++;
                return true;
            }

            public void Reset()
            {
                position = 0;
            }

            object IEnumerator.Current => Current;

            public CharInfo Current
            {
                get
                {
                    // Reading Current before the first MoveNext, or after Reset, throws.
                    if (position > 0)
                    {
                        return collection[position];
                    }
                    throw new InvalidOperationException();
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
