/*
 * Base for pools that queue items locally while sharing a BoundedCache. Subclasses supply TakeNext
 * and use the protected helpers to dequeue items, flush the cache and drain it.
 */
using System.Collections.Generic;

internal abstract class QueuedPool<T>
    where T : class
{
    private readonly Queue<T> queue;
    private readonly BoundedCache<T> cache;
    private bool claimed;

    public abstract KeyValuePair<int, T> TakeNext();

    public QueuedPool(BoundedCache<T> cache)
    {
        this.cache = cache;
        this.queue = new Queue<T>();
    }

    protected T Dequeue()
    {
        return this.queue.Dequeue();
    }

    protected int GetCount()
    {
        return this.queue.Count;
    }

    protected void Acquire()
    {
        this.cache.Flush();
    }

    protected void Release()
    {
        this.cache.FlushFlusher();
    }

    internal void Enqueue(T item)
    {
        this.queue.Enqueue(item);
    }

    protected bool TryClaim()
    {
        // Records the writer-busy state for WasClaimed. If the cache is full or its writer is
        // busy, it drains the cache into this pool and returns true; otherwise it returns false.
        this.claimed = this.cache.IsWriterBusy();
        if (!this.cache.IsFull() && !this.claimed)
            return false;
        this.cache.Drain(this);
        return true;
    }

    protected bool WasClaimed()
    {
        return this.claimed;
    }

    protected bool IsEmpty()
    {
        // Returns the cache's CanWrite result; the local queue is not consulted.
        return this.cache.CanWrite();
    }
}
