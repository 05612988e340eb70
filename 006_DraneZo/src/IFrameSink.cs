/*
 * Keeps a pool of items keyed by integer id in ascending order, hands out increasing ids as
 * tickets, and empties the pool into a queue in id order when drained. Derived classes add entries
 * through AddEntry and decide in Emit what happens to each ticket and item. Ticket numbers come
 * from one counter guarded by a lock that every pool of the same item type shares. Attach must run
 * before Close or any upstream query, because those read the validator without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

abstract internal class IFrameSink<T> where T : class
{
    readonly ChainRunner<T> poolItem;
    /// <summary>
    /// Incremented only under the lock in NextTicket; the first ticket is 1.
    /// </summary>
    volatile int idCounter;
    readonly int MaxSize = int.MaxValue;
    readonly SortedDictionary<int, T> collection;
    /// <summary>
    /// Multiplier for IsWithinLimit; it starts at 1 and grows by one on every Reset.
    /// </summary>
    private volatile int volatileFactor = 1;
    IFlaggedItem<T> validator = null;
    Subscriber3<T> displayer = null;

    /// <summary>
    /// Static, so one lock is shared by all instances that have the same T.
    /// </summary>
    private static readonly object sync = new object();

    abstract public void Emit(IntPair id, T obj, string reason, object docGuard);

    internal IFrameSink(int maxSize, ChainRunner<T> delegator)
        : this(delegator)
    {
        this.MaxSize = maxSize;
    }

    internal IFrameSink(ChainRunner<T> delegator)
    {
        this.collection = new SortedDictionary<int, T>();
        this.poolItem = delegator;
    }

    protected int GetCapacity()
    {
        return this.MaxSize;
    }

    internal Subscriber3<T> GetDownstream()
    {
        return this.displayer;
    }

    internal void Attach(IFlaggedItem<T> validator, Subscriber3<T> displayer)
    {
        this.validator = validator;
        this.displayer = displayer;
    }

    public IntPair NextTicket()
    {
        // Retries when the thread is interrupted while waiting for the lock, so an interruption
        // does not end the call without a ticket.
        while (true)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(IFrameSink<T>.sync, ref lockTaken);
                return new IntPair(++this.idCounter);
            }
            catch (ThreadInterruptedException)
            {
            }
            finally
            {
                if (lockTaken) System.Threading.Monitor.Exit(IFrameSink<T>.sync);
            }
        }
    }

    protected void AddEntry(int id, T obj)
    {
        // SortedDictionary.Add throws on a duplicate id, so each id can be added only once until
        // the pool is cleared.
        this.collection.Add(id, obj);
    }

    protected int CountEntries()
    {
        return this.collection.Count;
    }

    internal bool IsAtCapacity()
    {
        return this.collection.Count >= this.MaxSize;
    }

    internal void Reset()
    {
        this.collection.Clear();
        this.BumpGeneration();
    }

    protected bool IsWithinLimit(int id)
    {
        // With MaxSize 10, ids up to 10 pass at first; after one Reset the factor is 2 and ids up
        // to 20 pass, so the limit keeps pace with the counter, which is never reset.
        return id <= this.MaxSize * this.volatileFactor;
    }

    protected void BumpGeneration()
    {
        this.volatileFactor = this.volatileFactor + 1;
    }

    public IList<T> SnapshotValues()
    {
        return new List<T>(this.collection.Values);
    }

    internal void DrainTo(IndexedPageQueue<T> item)
    {
        TraceLog.Write(StringTable5.Lookup(-844418364) + this.collection.Values.Count + StringTable5.Lookup(-844418348), item);

        // Values come out in ascending id order, so the queue receives the items in ticket order.
        foreach (var ephemeralItem in this.collection.Values)
        {
            item.Enqueue(ephemeralItem);
        }
        this.collection.Clear();
    }

    public void OnError(Exception er)
    {
        this.poolItem.RecordError(er);
    }

    internal void ReleaseUpstream()
    {
        this.validator.Release();
    }

    internal void ReleaseDownstream()
    {
        // The downstream side may be absent, unlike the validator.
        if (this.displayer != null)
        {
            this.displayer.Release();
        }
    }

    public void Close()
    {
        // Marks the validator visible before releasing it, so IsDownstreamActive reports true
        // after Close.
        this.validator.SetIsVisible(true);
        this.ReleaseUpstream();
    }

    internal bool HasPendingUpstream()
    {
        return this.validator.GetIsDirty();
    }

    public bool IsUpstreamActive()
    {
        return this.validator.GetIsLocked();
    }

    public bool IsDownstreamActive()
    {
        return this.validator.GetIsVisible();
    }
}
