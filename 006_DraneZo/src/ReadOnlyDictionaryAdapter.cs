using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>Adapter for converting a generic dictionary to a non-generic dictionary.</summary>
internal sealed class ReadOnlyDictionaryAdapter<T0, T1> : IDictionary, ICollection, IEnumerable
{
    /// <summary>The generic dictionary instance.</summary>
    private readonly IDictionary<T0, T1> innerDictionary;

    /// <summary>Initializes a new instance of the ReadOnlyDictionaryAdapter`2 class.</summary>
    public ReadOnlyDictionaryAdapter(IDictionary<T0, T1> dictionary)
    {
        // A null dictionary throws at construction time, so innerDictionary is never null
        // afterwards.
        if (dictionary != null)
        {
            innerDictionary = dictionary;
            return;
        }

        throw new ArgumentNullException();
    }

    #region IDictionary Members
    /// <summary>Adds an element with a specified key and value to a dictionary.</summary>
    public void Add(object key, object value)
    {
        throw new NotSupportedException();
    }

    /// <summary>Removes all elements from a dictionary.</summary>
    public void Clear()
    {
        throw new NotSupportedException();
    }

    /// <summary>Determines whether a dictionary contains an element with a specified key.</summary>
    public bool Contains(object key)
    {
        throw new NotSupportedException();
    }

    /// <summary>Returns a ReadOnlyDictionaryAdapter`2+DictionaryEnumeratorAdapter enumerator for a dictionary.</summary>
    public IDictionaryEnumerator GetEnumerator()
    {
        return new DictionaryEnumeratorAdapter(innerDictionary.GetEnumerator());
    }

    /// <summary>Gets a value indicating whether a dictionary has a fixed size.</summary>
    public bool IsFixedSize
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>Gets a value indicating whether a dictionary is read-only.</summary>
    public bool IsReadOnly
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>Gets an ICollection that contains the keys of a dictionary.</summary>
    public ICollection Keys
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>Removes an element with the specified key from an IDictionary.</summary>
    public void Remove(object key)
    {
        throw new NotSupportedException();
    }

    /// <summary>Gets an ICollection that contains the values in an IDictionary.</summary>
    public ICollection Values
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>Gets or sets the element with the specified key.</summary>
    public object this[object key]
    {
        get { throw new NotSupportedException(); }
        set
        {
            innerDictionary[
                    (T0)key] =
                (T1)value;
        }
    }
    #endregion

    #region ICollection Members
    /// <summary>Copies the elements of a one-dimensional Array to a specified index in the Array.</summary>
    public void CopyTo(Array array, int index)
    {
        throw new NotSupportedException();
    }

    /// <summary>Gets the number of elements contained in an ICollection.</summary>
    public int Count
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>Gets a value indicating whether access to a dictionary is synchronized (thread-safe).</summary>
    public bool IsSynchronized
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>Gets an object that can be used to synchronize access to a dictionary.</summary>
    public object SyncRoot
    {
        get { throw new NotSupportedException(); }
    }
    #endregion

    #region IEnumerable Members
    /// <summary>
    /// The non-generic enumerator also yields DictionaryEntry values, because it calls the
    /// dictionary enumerator above.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    #endregion

    /// <summary>Implements a non-generic dictionary enumerator.</summary>
    private sealed class DictionaryEnumeratorAdapter : IDictionaryEnumerator, IEnumerator
    {
        /// <summary>The enumerator of the generic dictionary instance.</summary>
        private readonly IEnumerator<KeyValuePair<T0, T1>> innerEnumerator;

        #region Constructors ------------------------------------------------------------
        /// <summary>Initializes a new instance of the DictionaryEnumeratorAdapter class.</summary>
        public DictionaryEnumeratorAdapter(IEnumerator<KeyValuePair<T0, T1>> enumerator)
        {
            innerEnumerator = enumerator;
        }
        #endregion

        #region IDictionaryEnumerator Members -------------------------------------------
        /// <summary>
        /// Key and Value are read from the inner enumerator's current pair. They are only valid
        /// after MoveNext has returned true.
        /// </summary>
        public DictionaryEntry Entry
        {
            get
            {
                var entry =
                    new DictionaryEntry(
                        Key,
                        Value);
                return entry;
            }
        }

        public object Key
        {
            get { return innerEnumerator.Current.Key; }
        }

        public object Value
        {
            get
            {
                return innerEnumerator.Current.Value;
            }
        }
        #endregion

        #region IEnumerator Members -----------------------------------------------------
        /// <summary>
        /// Current returns a DictionaryEntry, as IDictionaryEnumerator expects, not the generic
        /// KeyValuePair.
        /// </summary>
        public object Current
        {
            get
            {
                var dictionary = Entry;
                return dictionary;
            }
        }

        public bool MoveNext()
        {
            return innerEnumerator.MoveNext();
        }

        /// <summary>
        /// Reset is passed to the generic enumerator. Many generic enumerators throw on Reset, so
        /// this call can throw.
        /// </summary>
        public void Reset()
        {
            innerEnumerator.Reset();
        }
        #endregion
    }
}
