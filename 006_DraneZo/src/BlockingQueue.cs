/*
 * A first-in, first-out queue that threads can share, where Take blocks until an item arrives, the
 * wait times out or the queue is closed. An auto-reset event serves as the lock, and Put, Take,
 * Close, Open and DiscardAll each take it before touching the queue and release it afterwards. A
 * second event carries "an item may be ready" from Put and Close to a waiting Take. Close clears
 * the items and makes later takes throw until Open is called.
 */
using System;
using System.Threading;

internal sealed class BlockingQueue<T> : System.Collections.Generic.Queue<T>
{
    private bool isOpen;

    /// <summary>
    /// Used as a lock. It starts signaled, WaitOne takes it and Set releases it.
    /// </summary>
    private System.Threading.AutoResetEvent lockEvent = new System.Threading.AutoResetEvent(initialState: true);

    /// <summary>
    /// Set by Put and Close. Being auto-reset, each Set lets one waiter through, and it stays set
    /// if nobody is waiting, so the next wait returns at once.
    /// </summary>
    private System.Threading.AutoResetEvent itemAvailable = new System.Threading.AutoResetEvent(initialState: false);

    public BlockingQueue(System.Collections.Generic.ICollection<T> collection) : base(collection)
    {
        this.isOpen = true;
    }

    public BlockingQueue(int capacity) : base(capacity)
    {
        this.isOpen = true;
    }

    public BlockingQueue()
    {
        this.isOpen = true;
    }

    public void DiscardAll()
    {
        if (lockEvent.WaitOne())
        {
            Clear();
            lockEvent.Set();
        }
    }

    public void Close()
    {
        if (lockEvent.WaitOne())
        {
            isOpen = false;
            Clear();
            lockEvent.Set();
            itemAvailable.Set();
        }
    }

    public T Take()
    {
        // -1 is Timeout.Infinite, so this overload waits until an item arrives or the queue
        // closes.
        return this.Take(-1);
    }

    public T Take(TimeSpan timeout)
    {
        // The cast truncates fractions, so a 1.9 ms TimeSpan waits 1 ms.
        return this.Take((int)timeout.TotalMilliseconds);
    }

    public T Take(int millisecondsTimeout)
    {
        if (this.lockEvent.WaitOne())
        {
            // This is a loop because another taker may have dequeued the item before this thread
            // got the lock back, so the count is checked again.
            while (this.isOpen && this.Count == 0)
            {
                // The lock has to be released before waiting, or Put could never add an item.
                this.lockEvent.Set();
                Thread.Sleep(0);
                // The timeout restarts on every pass, so the total wait can be longer than
                // millisecondsTimeout.
                if (!this.itemAvailable.WaitOne(millisecondsTimeout))
                {
                    throw new System.InvalidOperationException(StringDecoder2.GetString(1581233241));
                }

                this.lockEvent.WaitOne();
            }

            if (this.isOpen)
            {
                T result = Dequeue();
                this.lockEvent.Set();
                return result;
            }

            this.lockEvent.Set();
            throw new System.InvalidOperationException(StringDecoder2.GetString(1581192678));
        }

        throw new System.InvalidOperationException(StringDecoder2.GetString(1581192691));
    }

    public void Put(T item)
    {
        if (lockEvent.WaitOne())
        {
            Enqueue(item);
            lockEvent.Set();
            // The event is set after the lock is released, so the woken Take can take the lock
            // again.
            itemAvailable.Set();
        }
    }

    public void Open()
    {
        // Reopening does not bring back the items that Close cleared.
        if (lockEvent.WaitOne())
        {
            isOpen = true;
            lockEvent.Set();
        }
    }

    public bool IsClosed()
    {
        return !this.isOpen;
    }

    public void Offer(T item)
    {
        this.Put(item);
    }

    public T Receive()
    {
        return this.Take();
    }
}
