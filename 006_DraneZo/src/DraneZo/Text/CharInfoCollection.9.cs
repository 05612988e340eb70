/*
 * Exposes the characters of a text segment as a read-only, 1-based collection of CharInfo objects
 * built on demand. The count follows the segment's current text length, and the indexer asks the
 * segment to create each entry the first time its index is read, then caches it by index. The
 * nested enumerator walks indexes 1 through Count through that indexer, so enumeration, Contains
 * and CopyTo all fill and reuse the same cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text;

/// <summary>
///     Represents collection of characters.
/// </summary>
public sealed class CharInfoCollection : ICollection<CharInfo>, IEnumerable<CharInfo>, IEnumerable
{
    private TextSegment owner;
    private readonly object syncObject = new();

    /// <summary>
    /// Cache of created entries keyed by 1-based index, so repeated reads of one index return the
    /// same instance.
    /// </summary>
    private LookupMap<int, CharInfo> linesColection = new();

    internal CharInfoCollection(TextSegment segment)
    {
        owner = segment;
    }

    /// <inheritdoc />
    public int Count
    {
        get
        {
            // Recomputed on every call from the owner's text, so the count follows any change in
            // text length.
            var count = owner.Text.Length;
            return count;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return new CharInfoEnumerator(this);
    }

    /// <inheritdoc />
    public IEnumerator<CharInfo> GetEnumerator()
    {
        return new CharInfoEnumerator(this);
    }

    /// <inheritdoc />
    public void CopyTo(CharInfo[] array, int index)
    {
        // Writes one slot per character in enumeration order starting at index; for example, 3
        // characters with index 2 fill slots 2, 3 and 4.
        foreach (var item in this)
        {
            array.SetValue(item, index++);
        }
    }

    /// <inheritdoc />
    public object SyncRoot
    {
        get
        {
            return syncObject;
        }
    }

    /// <inheritdoc />
    public bool IsSynchronized
    {
        get { return false; }
    }

    /// <inheritdoc />
    public bool IsReadOnly
    {
        get { return true;}
    }

    /// <inheritdoc />
    public void Add(CharInfo item)
    {
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    public void Clear()
    {
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    public bool Contains(CharInfo item)
    {
        foreach (var element in this)
        {
            // Reference comparison, which matches because the indexer caches each entry, so
            // enumeration yields the same instances a caller got earlier.
            if (item == element)
            {
                return true;
            }
        }

        return false;
    }

    /// <inheritdoc />
    public bool Remove(CharInfo item)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     Gets <see cref="CharInfo"/> at a specific index in the collection.
    /// </summary>
    /// <param name="index">Index, value from 1 to <see cref="Count"/>.</param>
    /// <returns></returns>
    /// <exception cref="IndexOutOfRangeException"></exception>
    public CharInfo this[int index]
    {
        get
        {
            // Valid range is 1 through Count, so 0 is rejected, unlike zero-based lists; with 5
            // characters, indexes 1 to 5 pass.
            if (index <= 0 || index > Count)
            {
                throw new IndexOutOfRangeException(StringTable.GetString(1487818456));
            }

            if (!linesColection.ContainsKey(index))
            {
                // The segment builds an entry only the first time this index is read; later reads
                // come from the cache.
                var chnk = owner.CreateChunk(index);
                linesColection[index] = chnk;
            }

            return linesColection[index];
        }
    }

    private sealed class CharInfoEnumerator : IEnumerator<CharInfo>
    {
        /// <summary>
        /// Starts at 0, meaning before the first element; each MoveNext raises it by one, up to
        /// Count, matching the indexer's 1-based range.
        /// </summary>
        private int index;

        private CharInfoCollection collection;

        public CharInfoEnumerator(CharInfoCollection collection)
        {
            this.collection = collection;
        }

        /// <inheritdoc />
        public bool MoveNext()
        {
            if (index < collection.Count)
            {
                index++;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <inheritdoc />
        public void Reset()
        {
            index = 0;
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        /// <inheritdoc />
        public CharInfo Current
        {
            get
            {
                // Reading Current before the first MoveNext, or after Reset, throws because index
                // is still 0.
                if (index > 0)
                {
                    return collection[index];
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
        }
    }
}
