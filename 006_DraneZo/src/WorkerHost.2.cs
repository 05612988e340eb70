/*
 * Runs worker threads against a shared source and later waits for them to end. StartWorkers starts
 * threads that each run the source's Reset. JoinWorkers blocks until all of them have finished,
 * marks a flagged host dirty and then calls OnStopped. InterruptWaiting wakes threads blocked in a
 * wait, sleep or join, and DisposeSource releases the source if it is disposable. _threads is only
 * added to, so a join covers every thread started.
 */
using System;
using System.Collections.Generic;
using System.Threading;

// ReSharper disable once CheckNamespace
internal abstract class WorkerHost<T> where T : class
{
    private readonly IBoundedCounter<T> _source;
    private readonly List<Thread> _threads = new List<Thread>();

    internal WorkerHost(IBoundedCounter<T> collection)
    {
        _source = collection;
    }

    internal void StartWorkers(int threadCount)
    {
        TraceLog.Write(StringTable5.Lookup(-844750591), this);
        if (threadCount > _source.GetCount())
        {
            TraceLog.Write(string.Format(StringTable5.Lookup(-844418777), threadCount, _source.GetType().Name, _source.GetCount()), this);
        }

        // Never starts more threads than the source's count, and that count is read again on each
        // pass.
        for (var i = 0; i < Math.Min(threadCount, _source.GetCount()); i++)
        {
            var thread = new Thread(_source.Reset);
            _source.SetCount(thread.ManagedThreadId);
            _threads.Add(thread);
            thread.Start();
        }
    }

    internal void JoinWorkers()
    {
        foreach (var thread in _threads)
        {
            thread.Join();
        }

        if (this is IFlaggedItem<T>)
            ((IFlaggedItem<T>)this).SetIsDirty(true);
        OnStopped();
        TraceLog.Write(StringTable5.Lookup(-844750478), this);
    }

    internal virtual void OnStopped()
    {
    }

    internal void InterruptWaiting()
    {
        foreach (var worker in _threads)
        {
            if (worker.ThreadState != ThreadState.WaitSleepJoin)
                continue;
            worker.Interrupt();
        }
    }

    internal void DisposeSource()
    {
        if (_source is IDisposable)
            ((IDisposable)_source).Dispose();
    }
}
