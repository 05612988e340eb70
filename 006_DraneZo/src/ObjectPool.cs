/*
 * Pools reusable objects: GetValue hands out a pooled item or creates one from the finder, and
 * SetValue takes an item back or disposes it. One spare sits in firstItem, claimed and filled by
 * compare-exchange without a lock. Up to poolSize minus one more items sit in a queue guarded by
 * the queue's SyncRoot. queuedCount reserves a queue place before an item is enqueued, so the
 * queue never holds more than maxQueued items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

internal sealed class ObjectPool<T>: ValueHolder6<T>, IDisposable where T: class
{
    private readonly Func<T> factory;

    private readonly Func<T, bool> validator;

    private readonly int maxQueued;

    private int queuedCount;

    private readonly Queue<T> queue;

    private T firstItem;

    private readonly object syncRoot;

    private volatile bool disposed;

    public ObjectPool(IFinder<T> finder, int poolSize): base()
    {
        factory = new Func<T>(
            finder.Find);
        validator = new Func<T, bool>(
            finder.Matches);
        // The spare slot takes one item, so a poolSize of 4 allows 1 item there plus 3 queued.
        maxQueued = poolSize - 1;
        queue = new Queue<T>();
        syncRoot = ((System.Collections.ICollection)queue).SyncRoot;
    }

    public override T GetValue()
    {
        if (disposed)
        {
            throw new ObjectDisposedException(GetType().Name);
        }

        T item = firstItem;

        if (item != null)
        {
            if (
                item == System.Threading.Interlocked.CompareExchange<T>(
                            ref firstItem, null, item))
            {
                return item;
            }
        }

        // Reading Count outside the lock is only a quick check; it is tested again under the lock
        // before dequeuing.
        if (queue.Count != 0)
        {
            lock (syncRoot)
            {
                if (queue.Count != 0)
                {
                    item = queue.Dequeue();
                    Interlocked.Decrement(ref queuedCount);
                    return item;
                }
            }
        }

        return factory.Invoke();
    }

    public override void SetValue([AllowNull]T item)
    {
        if (disposed || !TryReturn(item))
        {
            DisposeItem(item);
        }
    }

    private bool TryReturn([AllowNull]T item)
    {
        // An item the validator rejects is not kept, and SetValue then disposes it.
        if (!validator.Invoke(item))
        {
            return false;
        }

        if (firstItem != null
            || null
            != Interlocked.CompareExchange<T>(ref firstItem, item, null))
        {
            // Increment reserves a queue place; if that goes past maxQueued, the reservation is
            // undone and the item is refused.
            if (Interlocked.Increment(ref queuedCount) <= maxQueued)
            {
                lock (syncRoot)
                {
                    queue.Enqueue(item);
                }

                return true;
            }

            Interlocked.Decrement(ref queuedCount);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Sets disposed, so GetValue throws and returned items are disposed after this call.
    /// </summary>
    public void Dispose()
    {
        disposed = true;
        DisposeItem(firstItem);
        firstItem = null;

        while (queue.Count > 0)
        {
            DisposeItem(queue.Dequeue());
        }
    }

    private static void DisposeItem(T item)
    {
        IDisposable disposable = item as IDisposable;

        disposable?.Dispose();
    }
}
