/*
 * Runs a producer's Refresh method on a bounded set of threads and manages their lifetime.
 * StartThreads caps the thread count at the producer's Order. JoinThreads waits for all threads
 * before marking the results and calling the OnThreadsJoined hook. InterruptWaiting acts on the
 * started threads, and DisposeSource acts on the producer.
 */
using System;
using System.Collections.Generic;

internal abstract class WorkerHost<TResult> where TResult : class
{
    private readonly IBufferPool<TResult> producer;
    private readonly List<System.Threading.Thread> threads = new();

    internal WorkerHost(IBufferPool<TResult> producer)
    {
        this.producer = producer;
    }

    internal void StartThreads(int concurrency)
    {
        TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);

        if (concurrency > producer.Order())
        {
            TraceLog.WriteEntry(string.Format(StringDecoder2.GetString(1580923060), concurrency, producer.GetType().Name, producer.Order()), this);
        }

        // For example, asking for 8 threads when Order returns 4 logs a note and starts 4.
        for (int i = 0; i < Math.Min(concurrency, producer.Order()); i++)
        {
            var consumerThread = new System.Threading.Thread(producer.Refresh);
            // The managed id exists before Start, so the producer learns each thread's id before
            // that thread runs Refresh.
            producer.OnPageSaved(consumerThread.ManagedThreadId);

            threads.Add(consumerThread);
            consumerThread.Start();
        }
    }

    internal void JoinThreads()
    {
        foreach (var consumer in threads)
        {
            consumer.Join();
        }

        // SetFlagA(true) runs only after every thread has finished, and only when the subclass
        // implements IReferenceStore.
        if (this is IReferenceStore<TResult> results)
        {
            results.SetFlagA(true);
        }

        OnThreadsJoined();

        TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
    }

    internal virtual void OnThreadsJoined()
    {
    }

    internal void InterruptWaiting()
    {
        foreach (var value in threads)
        {
            // Only threads whose state is exactly WaitSleepJoin are interrupted; all others are
            // skipped.
            if (value.ThreadState != System.Threading.ThreadState.WaitSleepJoin)
            {
                continue;
            }

            value.Interrupt();
        }
    }

    internal void DisposeSource()
    {
        if (producer is IDisposable value)
        {
            value.Dispose();
        }
    }
}
