/*
 * Adds items to a bounded cache from a writer thread, blocking that thread while the cache is full
 * or the order is outside the allowed limit. All checks and inserts happen under one private lock.
 * Sleeping or waiting threads resume only through Monitor.Pulse or Thread.Interrupt. The loop
 * returns without adding when CanWrite reports true.
 */
using System.Threading;

internal sealed class QueueWorker<T> : BoundedCache<T> where T : class
{
    private readonly object _syncRoot = new object();

    internal QueueWorker(int boundedCapacity, PipelineRunner<T> provider)
        : base(boundedCapacity, provider)
    {
    }

    internal QueueWorker(PipelineRunner<T> provider) : base(provider)
    {
    }

    public override void Write(AnnotationId order, T item, string message = null, object messageArgs = null)
    {
        while (true)
        {
            // A true result ends the call at once and the item is dropped.
            if (this.CanWrite())
            {
                TraceLog.WriteEntry(StringDecoder2.GetString(1580923860), (object)this);
                return;
            }
            try
            {
                lock (this._syncRoot)
                {
                    // With no flusher set, every order is accepted; otherwise the order's column
                    // must pass IsWithinLimit.
                    if (this.GetFlusher() == null || this.IsWithinLimit(order.GetColumn()))
                    {
                        if (!string.IsNullOrEmpty(message) && messageArgs != null)
                            TraceLog.WriteEntry(message, messageArgs);
                        this.Add(order.GetRow(), item);
                        // With capacity 4, a count of 3 after the add leaves the loop and returns;
                        // a count of 4 flushes and waits.
                        if (this.GetFlusher() == null || (this.GetCount() < this.GetCapacity()))
                        {
                            break;
                        }
                        this.FlushFlusher();
                        try
                        {
                            TraceLog.WriteEntry(StringDecoder2.GetString(1580923784), (object)this);
                            // Waiting on the same object that is locked releases the lock, so
                            // other threads can enter while this one is parked.
                            Monitor.Wait(this._syncRoot, System.Threading.Timeout.Infinite);
                        }
                        catch (ThreadInterruptedException)
                        {
                            TraceLog.WriteEntry(StringDecoder2.GetString(1580923670), (object)this);
                            // An interrupt during the wait ends the whole call, not just the wait.
                            break;
                        }
                    }
                    // Reached after a pulse or when the order was rejected; an empty cache starts
                    // a new generation and the loop retries.
                    if (this.GetCount() == 0)
                    {
                        TraceLog.WriteEntry(StringDecoder2.GetString(1580923824), (object)this);
                        this.IncrementGeneration();
                        continue;
                    }
                }
                TraceLog.WriteEntry(StringDecoder2.GetString(1580923700), (object)this);
                // Sleeps outside the lock until another thread interrupts it; the catch below
                // swallows the interrupt and the loop starts over.
                Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            catch (ThreadInterruptedException)
            {
                TraceLog.WriteEntry(StringDecoder2.GetString(1580923670), (object)this);
            }
        }
    }
}
