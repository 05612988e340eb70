/*
 * Enumerator that holds a read lock on the given lock from construction until Dispose and hands
 * all enumeration to the source's enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

internal sealed class ReadLockedEnumerator<T> : IEnumerator<T>, IDisposable, IEnumerator
{
	private bool disposed = false;

	protected readonly IEnumerator<T> enumerator;

	protected readonly ReaderWriterLockSlim readerLock;

	public ReadLockedEnumerator(IEnumerable<T> source, ReaderWriterLockSlim readerLock)
	{
		// The lock is taken before the source's enumerator is created. It must be released on the
		// same thread, so Dispose belongs on the thread that built this enumerator.
		readerLock.EnterReadLock();
		enumerator = source.GetEnumerator();
		this.readerLock = readerLock;
	}

	public void Dispose()
	{
		// The flag keeps a second Dispose from releasing the read lock twice.
		if (!disposed)
		{
			readerLock.ExitReadLock();
			disposed = true;
		}
	}

	public bool MoveNext()
	{
		return enumerator.MoveNext();
	}

	public void Reset()
	{
		enumerator.Reset();
	}

	public T Current
	{
		get
		{
			return enumerator.Current;
		}
	}

	object IEnumerator.Current
	{
		get
		{
			return Current;
		}
	}
}
