/// <summary>
/// Worker host that shares a pool and a cache with its collection holder.
/// </summary>
internal sealed class PairedHandler<T> : WorkerHost<T>, IReferenceStore<T>, IConstrainedHandler<T>, CacheFlusher<T> where T : class
{
    private readonly QueuedPool<T> pool;
    private readonly BoundedCache<T> cache;
    /// <summary>
    /// volatile makes each flag write visible to other threads without a lock.
    /// </summary>
    private volatile bool flagA;
    private volatile bool flagB;
    private volatile bool flagC;

    /// <summary>
    /// The holder is given this handler's pool and cache, so it and the handler work on the same
    /// instances.
    /// </summary>
    internal PairedHandler(ICollectionHolder<T> holder, QueuedPool<T> pool, BoundedCache<T> cache) : base(holder)
    {
        this.pool = pool;
        this.cache = cache;
        holder.SetCollection(this.pool);
        holder.SetEntries(this.cache);
    }

    /// <summary>
    /// The cache is flushed only after the worker threads have joined, so no worker is still adding
    /// to it.
    /// </summary>
    internal override void OnThreadsJoined()
    {
        cache.FlushFlusher();
    }

    public bool GetFlagA()
    {
        return flagA;
    }

    public void SetFlagA(bool value)
    {
        flagA = value;
    }

    public bool GetFlagB()
    {
        return flagB;
    }

    public void SetFlagB(bool value)
    {
        flagB = value;
    }

    public bool GetFlagC()
    {
        return flagC;
    }

    public void SetFlagC(bool value)
    {
        flagC = value;
    }

    public void Finish()
    {
        // Waiting threads are woken through InterruptWaiting.
        InterruptWaiting();
    }
}
