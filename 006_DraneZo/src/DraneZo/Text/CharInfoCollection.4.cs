/*
 * Gives read-only, one-based indexed access to per-character information for a text segment's
 * text, building each entry on demand. The indexer asks the segment for a character's info the
 * first time that index is read and keeps the result in a dictionary, so later reads return the
 * cached object. The enumerator walks indexes 1 through Count and reads each one through the
 * indexer, so enumerating, CopyTo and Contains also fill the cache. Add, Clear and Remove throw,
 * which matches IsReadOnly returning true.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
    public sealed class CharInfoCollection : ICollection<CharInfo>, IEnumerable<CharInfo>, IEnumerable
    {
        private readonly TextSegment textSegment;

        /// <summary>
        /// Cache of already built entries, keyed by the same one-based index the indexer accepts.
        /// </summary>
        private readonly Dictionary<int, CharInfo> charInfos = new Dictionary<int, CharInfo>();

        private readonly object syncRoot = new object();

        internal CharInfoCollection(TextSegment segment)
        {
            textSegment = segment;
        }

        /// <summary>
        /// Count is read from the segment's text each time, so it follows the current text length
        /// and not the number of cached entries.
        /// </summary>
        public int Count
        {
            get
            {
                return textSegment.Text.Length;
            }
        }

        public object SyncRoot
        {
            get
            {
                return syncRoot;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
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
        /// Writes Count items starting at array[index], in enumeration order, so the array needs
        /// Count free slots from that position.
        /// </summary>
        public void CopyTo(CharInfo[] array, int index)
        {
            foreach (CharInfo item in this)
            {
                array[index] = item;
                index++;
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

        /// <summary>
        /// Linear scan that builds every entry not yet cached; it stops at the first match.
        /// </summary>
        public bool Contains(CharInfo item)
        {
            foreach (CharInfo current in this)
            {
                if (item == current)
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

        public CharInfo this[int index]
        {
            get
            {
                // Valid indexes are 1 through Count. For text "abc", 1, 2 and 3 are accepted,
                // while 0 and 4 throw.
                if (index <= 0 || index > Count)
                {
                    throw new IndexOutOfRangeException(StringTable.Get(516778927));
                }
                if (!charInfos.ContainsKey(index))
                {
                    CharInfo charInfo = textSegment.GetCharInfo(index);
                    charInfos[index] = charInfo;
                }
                return charInfos[index];
            }
        }

        private sealed class CharInfoEnumerator : IEnumerator<CharInfo>, IDisposable, IEnumerator
        {
            /// <summary>
            /// Zero means "before the first item"; after a successful MoveNext it holds the current
            /// one-based index.
            /// </summary>
            private int position;

            private readonly CharInfoCollection collection;

            public CharInfoEnumerator(CharInfoCollection collection)
            {
                this.collection = collection;
            }

            /// <summary>
            /// With Count 2, the calls return true (position 1), true (position 2), then false, and
            /// position stays at 2.
            /// </summary>
            public bool MoveNext()
            {
                if (position >= collection.Count)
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
                get
                {
                    return Current;
                }
            }

            public CharInfo Current
            {
                get
                {
                    // Reading Current before the first MoveNext, or after Reset, throws because
                    // position 0 is not a valid index.
                    if (position <= 0)
                    {
                        throw new InvalidOperationException();
                    }
                    return collection[position];
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
