/// <summary>
/// Dispatcher that limits how many Refresh runs proceed at once, using activeCount guarded by
/// syncRoot. Refresh takes a slot through TryAcquire and pulls items from the session until a stop
/// condition holds. It passes any exception to the listener, then calls the owner's cleanup, closes
/// the listener and releases the slot. Dispatch writes each item that is not enabled into the
/// listener under the listener's next key.
/// </summary>
internal sealed class ThrottledWorker : ResultDispatcher, IGenericStore<SizedItem>, IBufferPool<SizedItem>
{
    private BoundedCache<SizedItem> listener;
    private volatile int activeCount;
    private readonly object syncRoot = new object();
    public ThrottledWorker(ResourceBase3 a) : base(a, null)
    {
    }
    public BoundedCache<SizedItem> GetListener()
    {
        ThrottledWorker a = this;
        return a.listener;
    }
    public void SetListener(BoundedCache<SizedItem> a)
    {
        this.listener = a;
    }
    public int Order()
    {
        return 1;
    }
    public void OnPageSaved(int a)
    {
    }
    public override void Refresh()
    {
        // A listener must be set through SetListener before Refresh, or it throws
        // ArgumentException.
        if (listener == null)
        {
            throw new System.ArgumentException("Invalid argument - PageLoadedEventArg can not be null.");
        }
        // When no slot is free, it returns without touching the listener or the count.
        if (!TryAcquire())
        {
            TraceLog.WriteEntry("debug1", this);
            return;
        }
        try
        {
            IBinaryData a = default;
            TraceLog.WriteEntry("debug1_1_4", this);
            // The loop body is empty because all the work happens in the condition. Each pass
            // fetches an item first, and the loop stops at the first check that fails: the item's
            // own check, listener.CanFlush, the owner call, or listener.CanWrite.
            while (!(a = GetSession().__n457d75f6fcc98ecbcce18ba9().efxp()).__n9fd3dca7cea39eedc14ae693() && !listener.CanFlush() && GetOwner().__n93c3cdc1c2850f71d2e74436(a) && !listener.CanWrite())
            {
            }
        }
        catch (System.Exception b)
        {
            // Exceptions are handed to the listener and do not escape, so the cleanup below still
            // runs.
            this.listener.OnError(b);
        }
        this.GetOwner().__n1b5aa5cfe44d5ed664c26556();
        this.listener.Close();
        lock (this.syncRoot)
        {
            // This decrement under the lock pairs with the increment in TryAcquire.
            this.activeCount--;
        }
        TraceLog.WriteEntry("debug1", this);
    }
    private bool TryAcquire()
    {
        object a = default;
        bool b = default;
        // Fast check without the lock on the volatile field; the count is checked again under the
        // lock before it is incremented.
        if (this.activeCount > this.Order())
        {
            return false;
        }
        while (true)
        {
            try
            {
                object d = this.syncRoot;
                a = d;
                bool e = false;
                b = e;
                try
                {
                    // The ref flag makes finally call Exit only if the lock was taken. A
                    // ThreadInterruptedException restarts the whole attempt.
                    System.Threading.Monitor.Enter(a, ref b);
                    // Admits while activeCount ≤ Order, i.e. up to two holders. Refresh
                    // decrements the count when it finishes.
                    if (this.activeCount <= this.Order())
                    {
                        this.activeCount++;
                        return true;
                    }
                    return false;
                }
                finally
                {
                    if (b)
                    {
                        System.Threading.Monitor.Exit(a);
                    }
                }
            }
            catch (System.Threading.ThreadInterruptedException)
            {
            }
        }
    }
    internal override void Dispatch(SizedItem a)
    {
        int c = default;
        // Enabled items are skipped. Otherwise the key's row number goes into the message written
        // with the item.
        if (a.IsEnabled())
        {
            return;
        }
        AnnotationId b = this.listener.NextKey();
        c = b.GetRow();
        this.listener.Write(b, a, "is an invalid value for the argument called " + c.ToString() + " in the method called " + " of the Type called " + "exp.dgpw.kqqb.Do.Jqsy.cdz" + ".", this);
    }
}
