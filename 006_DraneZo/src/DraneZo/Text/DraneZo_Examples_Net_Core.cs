using System;
using System.Collections.Generic;

namespace DraneZo.Text;

/// <summary>
/// Provides <see cref="System.Array"/>-like behavior for a collection of <see cref="Text.CharInfo"/> objects.
/// </summary>
public sealed class CharInfoCollection : ICollection<CharInfo>
{
    /// <summary>
    /// Count is read from the segment's Text on every access, so the collection's size follows the
    /// current text length rather than a snapshot.
    /// </summary>
    TextSegment textSegment;
    /// <summary>
    /// Keyed by the 1-based character index. Entries are created on first read through the indexer
    /// and are never removed.
    /// </summary>
    DefaultValueDictionary<int, CharInfo> charInfoCache = new DefaultValueDictionary<int, CharInfo>();
    readonly object syncRoot = new object();
    
    internal CharInfoCollection(TextSegment textSegment)
    {
        this.textSegment = textSegment;
    }
    
    /// <summary>
    /// Gets the number of elements actually contained in the <see cref="Text.CharInfoCollection"/>.
    /// </summary>
    /// <value>The number of elements actually contained in the <see cref="Text.CharInfoCollection"/>.</value>
    public int Count { get { return textSegment.Text.Length; } }
    
    /// <summary>
    /// Gets an object that can be used to synchronize access to the <see cref="Text.CharInfoCollection"/>.
    /// </summary>
    public object SyncRoot { get { return syncRoot; } }
    
    /// <summary>
    /// Gets a value indicating whether access to the <see cref="Text.CharInfoCollection"/> is synchronized (thread safe).
    /// </summary>
    /// <returns>
    /// This property always returns false.
    /// </returns>
    public bool IsSynchronized { get { return false; } }
    
    /// <summary>
    /// Returns an object that can be used to iterate through the collection.
    /// </summary>
    /// <returns>An object that can be used to iterate through the collection.</returns>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
	    // Each call returns a new enumerator positioned before the first element, so separate
	    // iterations do not share state.
	    return new CharInfoEnumerator(this);
    }
    
    /// <summary>
    /// Returns an enumerator that can iterate through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="System.Collections.IEnumerator"/> that can be used to iterate through the collection.
    /// </returns>
    public IEnumerator<CharInfo> GetEnumerator()
    {
        return new CharInfoEnumerator(this);
    }
    
    /// <summary>
    /// Copies the elements of the <see cref="Text.CharInfoCollection"/> to an <see cref="System.Array"/>, starting at a particular <see cref="System.Array"/> index.
    /// </summary>
    /// <param name="array">The one-dimensional <see cref="System.Array"/> that is the destination of the elements copied from <see cref="Text.CharInfoCollection"/>. The <see cref="System.Array"/> must have zero-based indexing.</param>
    /// <param name="index">The zero-based index in array at which copying begins.</param>
    public void CopyTo(CharInfo[] array, int index)
    {
        // The destination index advances once per element, so the array needs Count free slots
        // from index onward. SetValue throws if it runs past the end.
        CharInfo o = null;
        
        foreach (CharInfo item in this)
            array.SetValue(o = item, index++);
    }

    /// <summary>
    /// The contents come from the text segment, so Add, Clear and Remove always throw
    /// NotSupportedException.
    /// </summary>
    public bool IsReadOnly => true;

	public void Add(CharInfo item)
	{
		throw new NotSupportedException();
	}

	public void Clear()
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// CharInfo defines no equality operator, so this compares references. Walking the collection
	/// also creates and caches every entry.
	/// </summary>
	public bool Contains(CharInfo item)
	{
		foreach (CharInfo o in this)
			if (item == o)
				return true;

		return false;
	}

	public bool Remove(CharInfo item)
	{
		throw new NotSupportedException();
	}
    
    /// <summary>
    /// Gets the <see cref="Text.CharInfo"/> object at specified index.
    /// </summary>
    public CharInfo this[int index]
    {
        get
        {
            // Indexes are 1-based, with a valid range of 1..Count. Zero and negative values throw,
            // and an empty segment rejects every index.
            if (index <= 0 || index > Count)
                throw new IndexOutOfRangeException(StringDecoder2.GetString(1580904040));
            
            // Only the first read of an index calls GetCharInfo. Later reads return the same
            // cached instance, which is why reference comparison in Contains can match.
            if (!charInfoCache.ContainsKey(index))
            {
                CharInfo charInfo = textSegment.GetCharInfo(index);
                charInfoCache[index] = charInfo;
            }
            
            return charInfoCache[index];
        }
    }
    
    #region private class CharInfoEnumerator: IEnumerator<CharInfo>
    /// <summary>
    /// Supports a simple iteration over a <see cref="Text.CharInfoCollection"/>.
    /// </summary>
    sealed class CharInfoEnumerator: IEnumerator<CharInfo>
    {
        /// <summary>
        /// Zero means "before the first element". Values 1..Count match the indexer's 1-based
        /// index, so Current passes position straight through.
        /// </summary>
        int position;
        CharInfoCollection collection;
        
        public CharInfoEnumerator(CharInfoCollection charInfoCollection)
        {
            collection = charInfoCollection;
        }
        
        /// <summary>
        /// Advances the enumerator to the next element of the <see cref="Text.CharInfoCollection"/>.
        /// </summary>
        /// <returns>
        /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
        /// </returns>
        public bool MoveNext()
        {
            // Count is re-read on every call. For text "ab" (Count 2), the calls return true
            // (position 1), true (2), then false and stay false until Reset.
            if (position < collection.Count)
            {
                position++;
                return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        public void Reset()
        {
            position = 0;
        }
        
        /// <summary>
        /// Gets the current element in the <see cref="Text.CharInfoCollection"/>.
        /// </summary>
        /// <returns>
        /// The current element in the <see cref="Text.CharInfoCollection"/>.
        /// </returns>
        /// <exception cref="T:System.InvalidOperationException">The enumerator is positioned before the first element of the collection.</exception>
        object System.Collections.IEnumerator.Current { get { return Current; } }
        
        /// <summary>
        /// Gets the current element in the <see cref="Text.CharInfoCollection"/>.
        /// </summary>
        /// <returns>
        /// The current element in the <see cref="Text.CharInfoCollection"/>.
        /// </returns>
        /// <exception cref="T:System.InvalidOperationException">The enumerator is positioned before the first element of the collection.</exception>
        public CharInfo Current
        {
            get
            {
                // Position 0 is the state before the first MoveNext or after Reset.
                if (position > 0)
                    return collection[position];
                else
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
    #endregion
}

/// <summary>
/// Represents the information about a character.
/// </summary>
public sealed class CharInfo
{
    /// <summary>
    /// Set only by the internal constructor and exposed read-only, so a CharInfo never changes
    /// after creation.
    /// </summary>
    Position position;
    Rectangle rectangle;

    internal CharInfo(Position position, DraneZo.Rectangle rectangle)
    {
        this.position = position;
        this.rectangle = rectangle;
    }
    
    /// <summary>
    /// Gets the character position in a document.
    /// </summary>
    public Position Position { get { return position;  } }
    /// <summary>
    /// Gets the character location on a page.
    /// </summary>
    public Rectangle Rectangle { get { return rectangle; } }
}
