/*
 * Hands out queued items to worker threads, numbering each hand-out from 1, and parks a thread
 * that finds nothing to take until it is interrupted. Each pass of TakeNext works under one lock:
 * it takes an item, returns the -1 end marker when the queue is finished or cancelled, or has the
 * base queue produce more and retries. The last tracked thread to run dry triggers OnIdle.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class BlockingResourcePool<T0> : IndexedPageQueue<T0> where T0 : class
{
    private readonly object syncRoot = new object();

    /// <summary>
    /// Managed thread IDs that have taken an item since they last ran dry; each ID is added only
    /// once.
    /// </summary>
    private readonly List<int> activeThreads = new List<int>();

    /// <summary>
    /// Changed only under syncRoot, so sequence numbers never repeat.
    /// </summary>
    private volatile int counter;

    public BlockingResourcePool(RetryingWriter<T0> writer) : base(writer)
    {
    }

    public override KeyValuePair<int, T0> TakeNext()
    {
        int managedThreadId = Thread.CurrentThread.ManagedThreadId;
        KeyValuePair<int, T0> result;
        while (true)
        {
            if (IsCancelled())
            {
                TraceLog.Write(StringTable5.Lookup(-844418913), this);
                return new KeyValuePair<int, T0>(-1, default(T0));
            }

            try
            {
                lock (syncRoot)
                {
                    if (GetCount() > 0)
                    {
                        if (!activeThreads.Contains(managedThreadId))
                        {
                            activeThreads.Add(managedThreadId);
                        }

                        int num = counter + 1;
                        counter = num;
                        result = new KeyValuePair<int, T0>(num, TakeItem());
                        break;
                    }

                    if (IsFinished())
                    {
                        result = new KeyValuePair<int, T0>(-1, default(T0));
                        break;
                    }

                    if (CanProduce())
                    {
                        Produce();
                        continue;
                    }

                    if (IsFinished())
                    {
                        result = new KeyValuePair<int, T0>(-1, default(T0));
                        break;
                    }

                    if (activeThreads.Contains(managedThreadId) && activeThreads.Remove(managedThreadId) && activeThreads.Count == 0)
                    {
                        OnIdle();
                    }
                }

                TraceLog.Write(StringTable5.Lookup(-844418829), this);
                // Sleeps with no timeout, so only Thread.Interrupt wakes it. An interrupt sent
                // after the lock is released but before this call still throws here, and the loop
                // then rechecks everything.
                Thread.Sleep(-1);
            }
            catch (ThreadInterruptedException)
            {
                TraceLog.Write(StringTable5.Lookup(-844418859), this);
            }
        }

        return result;
    }
}
