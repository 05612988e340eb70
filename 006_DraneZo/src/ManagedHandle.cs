/// <summary>
/// Wraps a store through the WorkerHost base and registers the given BoundedCache as that store's
/// listener during construction. When OnThreadsJoined is called, it flushes the cache's flusher.
/// Three volatile flags have plain getters and setters, so a write on one thread is visible to
/// reads on other threads without a lock. Finish only forwards to the base's InterruptWaiting.
/// </summary>
internal sealed class ManagedHandle<TItem> : WorkerHost<TItem>, IReferenceStore<TItem>, IConstrainedHandler<TItem> where TItem : class
{
    private readonly BoundedCache<TItem> cache;
    private volatile bool flagA;
    private volatile bool flagB;
    private volatile bool flagC;

    internal ManagedHandle(IGenericStore<TItem> store, BoundedCache<TItem> cache) : base(store)
    {
        this.cache = cache;
        store.SetListener(this.cache);
    }
    
    internal override void OnThreadsJoined()
    {
        this.cache.FlushFlusher();
    }

    public bool GetFlagA()
    {
        return this.flagA;
    }

    public void SetFlagA(bool value)
    {
        this.flagA = value;
    }

    public bool GetFlagB()
    {
        return this.flagB;
    }

    public void SetFlagB(bool value)
    {
        this.flagB = value;
    }

    public bool GetFlagC()
    {
        return this.flagC;
    }

    public void SetFlagC(bool value)
    {
        this.flagC = value;
    }

    public void Finish()
    {
        InterruptWaiting();
    }
}
