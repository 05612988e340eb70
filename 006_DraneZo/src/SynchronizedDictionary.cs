using System;
using System.Collections;
using System.Threading;
using System.Collections.Generic;

// <summary>
// Provides methods for syncronized access to dictonary.
// </summary>
// <typeparam name="T0">Type of the keys.</typeparam>
// <typeparam name="T1">Type of the values.</typeparam>
internal sealed class SynchronizedDictionary<T0, T1> : LockedCollection<KeyValuePair<T0, T1>>, IEnumerable<KeyValuePair<T0, T1>>, IEnumerable
{
    // dictionary
    protected Dictionary<T0, T1> dictionary;

    // <summary>
    // Constructs new empty dictonary.
    // </summary>
    public SynchronizedDictionary() : base(new Dictionary<T0, T1>(), 
        new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion))
    {
        // The base class stores the collection as its own type; the cast through object gets typed
        // access to the same dictionary the lock guards.
        dictionary = (Dictionary<T0, T1>) (object) base.coxs;
    }

    // <summary>
    // Constructs new empty dictonary with specified capacity.
    // </summary>
    // <param name="capacity">Initial storage capacity.</param>
    public SynchronizedDictionary( int capacity ) : base(new Dictionary<T0, T1>(capacity),
        new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion))
    {
        dictionary = (Dictionary<T0, T1>) (object) base.coxs;
    }

    // <summary>
    // Builds new dictonary over the specified dictonary.
    // </summary>
    // <param name="list">The source dictonary.</param>
    public SynchronizedDictionary( DefaultValueDictionary<T0, T1> list ) : base(list,
        new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion))
    {
        dictionary = (Dictionary<T0, T1>) (object) base.coxs;
    }

    // <summary>
    // Gets or sets the value with the specified key.
    // </summary>
    // <param name="key">Key.</param>
    // <returns>Value.</returns>
    public T1 this[ T0 key ]
    {
        get
        {
            T1 value;
            
            coxt.EnterReadLock();
            try
            {
                // A missing key gives default(T1) rather than throwing, so a stored default and a
                // missing key read the same.
                dictionary.TryGetValue(key, out value);

                return (value);
            }
            finally
            {
                coxt.ExitReadLock();
            }
        }
        set
        {
            coxt.EnterWriteLock();
            try
            {
                // Adds or replaces, unlike Add3, which throws on a duplicate key.
                dictionary[key] = value;
            }
            finally
            {
                coxt.ExitWriteLock();
            }
        }
    }


    // <summary>
    // Adds an element with the provided key and value to the dictionary.
    // </summary>
    // <param name="key">Key.</param>
    // <param name="value">Value.</param>
    public void Add3( T0 key, T1 value )
    {
        coxt.EnterWriteLock();
        try
        {
            dictionary.Add(key, value);
        }
        finally
        {
            coxt.ExitWriteLock();
        }
    }

    // <summary>
    // Determines whether this dictionary contains the specified key.
    // </summary>
    // <param name="key">Key.</param>
    // <returns>Field exist.</returns>
    public bool ContainsKey( T0 key )
    {
        coxt.EnterReadLock();
        try
        {
            return (dictionary.ContainsKey(key));
        }
        finally
        {
            coxt.ExitReadLock();
        }
    }

    // <summary>
    // Determines whether this dictionary contains the specified value.
    // </summary>
    // <param name="value">Value.</param>
    // <returns>Field exist.</returns>
    public bool ContainsValue( T1 value )
    {
        coxt.EnterReadLock();
        try
        {
            return (dictionary.ContainsValue(value));
        }
        finally
        {
            coxt.ExitReadLock();
        }
    }

    // <summary>
    // Removes the value with the specified key from this instance.
    // </summary>
    // <param name="key">Key.</param>
    // <returns>Result.</returns>
    public bool Remove3( T0 key )
    {
        coxt.EnterWriteLock();
        try
        {
            return (dictionary.Remove(key));
        }
        finally
        {
            coxt.ExitWriteLock();
        }
    }

    // <summary>
    // Gets a collection containing the keys of this instance.
    // </summary>
    // <returns>Keys collection.</returns>
    public ICollection<T0> Keys()
    {
        // The view is a live view of the dictionary, wrapped with the same lock so that access
        // through it is guarded as well.
        var collection = dictionary.Keys;
        return (new LockedCollection<T0>(collection, coxt));
    }

    // <summary>
    // Gets a collection containing the values of this instance.
    // </summary>
    // <returns>Values collection.</returns>
    public ICollection<T1> Values()
    {
        var collection = dictionary.Values;
        return (new LockedCollection<T1>(collection, coxt));
    }

    // <summary>
    // Gets the value associated with the specified key.
    // </summary>
    // <param name="key">Key.</param>
    // <param name="value">Value.</param>
    // <returns>Result.</returns>
    public bool TryGetValue( T0 key, out T1 value )
    {
        coxt.EnterReadLock();
        try
        {
            return (dictionary.TryGetValue(key, out value));
        }
        finally
        {
            coxt.ExitReadLock();
        }
    }
}
