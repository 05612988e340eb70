using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// standard iterator pattern to iterate collection safe
/// </summary>
/// <typeparam name="T"></typeparam>
internal class LockedCollection<T> : ICollection<T>
{
    /// <summary>
    /// internal source
    /// </summary>
    protected ICollection<T> source;

    /// <summary>
    /// lock our object
    /// </summary>
    protected ReaderWriterLockSlim syncLock;

    /// <summary>
    /// initializes a new instance of the <see cref="LockedCollection{T}"/> class.
    /// </summary>
    /// <param name="source">source</param>
    /// <param name="lock">lock</param>
    public LockedCollection(ICollection<T> source, ReaderWriterLockSlim @lock)
    {
        syncLock = @lock;
        this.source = source;
    }

    /// <summary>
    /// Gets collection count
    /// </summary>
    public int Count {
        // Reading the count takes the read lock, so it does not observe a half-finished write.
        get
        {
            int result = default(int);
            syncLock.EnterReadLock();
            try
            {
                var cnt = source.Count;
                result = cnt;
            }
            finally
            {
                syncLock.ExitReadLock();
            }

            return result;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is read only.
    /// </summary>
    public bool IsReadOnly => source.IsReadOnly;

    /// <summary>
    /// Add specified item
    /// </summary>
    /// <param name="item">item</param>
    public void Add(T item)
    {
        syncLock.EnterWriteLock();
        try
        {
            source.Add(item);
        }
        finally
        {
            syncLock.ExitWriteLock();
        }
    }

    /// <summary>
    /// do check contains function
    /// </summary>
    /// <param name="item">item</param>
    /// <returns>return bool</returns>
    public bool Contains(T item)
    {
        bool result = default(bool);
        syncLock.EnterReadLock();
        try
        {
            var cnt = source.Contains(item);
            result = cnt;
        }
        finally
        {
            syncLock.ExitReadLock();
        }

        return result;
    }

    /// <summary>
    /// Copy collection to specified array structure
    /// </summary>
    /// <param name="array">array</param>
    /// <param name="arrayIndex">array index</param>
    public void CopyTo(T[] array, int arrayIndex)
    {
        syncLock.EnterReadLock();
        try
        {
            source.CopyTo(array, arrayIndex);
        }
        finally
        {
            syncLock.ExitReadLock();
        }
    }

    /// <summary>
    /// Gets the enumerator interator
    /// </summary>
    /// <returns>returns collection enumaretor</returns>
    public IEnumerator<T> GetEnumerator()
    {
        // The enumerator takes its own lock through the type it wraps. It should be disposed so
        // that any lock it holds is released, since ReaderWriterLockSlim rejects writes from a
        // thread that still holds a read lock.
        return new ReadLockedEnumerator<T>(source, syncLock);
    }

    /// <summary>
    /// remove specified item
    /// </summary>
    /// <param name="item">item removed</param>
    /// <returns>return bool status</returns>
    public bool Remove(T item)
    {
        bool result = default(bool);
        // The write lock excludes readers and enumerators for as long as the removal takes.
        syncLock.EnterWriteLock();
        try
        {
            var cnt = source.Remove(item);
            result = cnt;
        }
        finally
        {
            syncLock.ExitWriteLock();
        }

        return result;
    }

    /// <summary>
    /// Gets the enumerator
    /// </summary>
    /// <returns>returns enumerator</returns>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
}
