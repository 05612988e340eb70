/*
 * Wraps a Mutex and counts how many times each managed thread has entered it. A thread may call
 * Enter repeatedly, but one Exit releases every hold that thread has.
 */
using System.Collections.Generic;
using System.Threading;

internal sealed class ReentrantMutex
{
	private Mutex mutex = new Mutex();

	private Dictionary<int, int> holdCounts = new Dictionary<int, int>();

	internal bool Enter()
	{
		bool acquired = mutex.WaitOne();
		// The count is updated only after WaitOne returns, so the dictionary is changed while the
		// mutex is held.
		if (holdCounts.ContainsKey(Thread.CurrentThread.ManagedThreadId))
		{
			holdCounts[Thread.CurrentThread.ManagedThreadId]++;
		}
		else
		{
			holdCounts[Thread.CurrentThread.ManagedThreadId] = 1;
		}
		return acquired;
	}

	internal void Exit()
	{
		// A thread with no recorded holds still releases the mutex once.
		if (!holdCounts.ContainsKey(Thread.CurrentThread.ManagedThreadId))
		{
			mutex.ReleaseMutex();
			return;
		}
		int count = holdCounts[Thread.CurrentThread.ManagedThreadId];
		// The mutex is released once per recorded Enter, so one Exit undoes all nested entries.
		while (count > 0)
		{
			mutex.ReleaseMutex();
			count--;
		}
		holdCounts.Remove(Thread.CurrentThread.ManagedThreadId);
	}

	internal bool IsIdle()
	{
		return holdCounts.Count == 0;
	}
}
