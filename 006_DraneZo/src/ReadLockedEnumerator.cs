/*
 * Holds a read lock on the given ReaderWriterLockSlim from construction until Dispose, so the
 * source stays under the lock while it is enumerated. Enumeration calls pass straight to the inner
 * enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

internal sealed class ReadLockedEnumerator<T> : IEnumerator<T>, IEnumerator, IDisposable
{
    private bool disposed;

    protected readonly IEnumerator<T> inner;

    protected readonly ReaderWriterLockSlim readLock;

    /// <summary>
    /// The lock is entered on the constructing thread, and ReaderWriterLockSlim requires the exit
    /// to happen on that same thread.
    /// </summary>
    public ReadLockedEnumerator(IEnumerable<T> source, ReaderWriterLockSlim readLock)
    {
        readLock.EnterReadLock();

        this.inner = source.GetEnumerator();

        this.readLock = readLock;
    }

    /// <summary>
    /// The disposed flag turns repeat calls into no-ops, so the lock is exited once; the finally
    /// block exits it even if the inner Dispose throws.
    /// </summary>
    public void Dispose()
    {
        if (!disposed)
        {
            try
            {
                inner.Dispose();
            }
            finally
            {
                readLock.ExitReadLock();

                disposed = true;
            }
        }
    }

    public bool MoveNext()
    {
        return inner.MoveNext();
    }

    public void Reset()
    {
        inner.Reset();
    }

    public T Current
    {
        get { return inner.Current; }
    }

    object IEnumerator.Current
    {
        get { return Current; }
    }
}
