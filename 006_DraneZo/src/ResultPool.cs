/// <summary>
/// Reuses composite bindings through a pool of size 10 instead of allocating one per call.
/// </summary>
internal sealed class ResultPool
{
    private readonly Context6 context;
    private readonly ObjectPool3<CompositeBinding> pool;
    public ResultPool(Context6 context) { this.context = context; pool = new ObjectPool3<CompositeBinding>(CreateBinding, 10); }
    private CompositeBinding CreateBinding()
    {
        CompositeBinding result = new CompositeBinding(context);
        // Each new binding gets this value once when created, so pooled instances keep it across
        // reuse.
        result.fkmh = context.fiuc().dasf().glys().bglp();
        return result;
    }
    public CompositeBinding Rent(ScriptValue2[] values)
    {
        return Rent(null, null, values, null, false);
    }
    /// <summary>
    /// Every rented binding is reinitialised, so no state from its previous use leaks into the next
    /// caller.
    /// </summary>
    public CompositeBinding Rent(BindingResult2 engine, CachedString[] strings, ScriptValue2[] values, KeyedRegistry2 registry, bool needclip)
    {
        var result = pool.Get();
        result.Initialize(engine, strings, values, registry, needclip);
        return result;
    }
    public void Return(CompositeBinding p)
    {
        // Null returns are ignored so callers can return unconditionally.
        if (p == null)
            return;
        pool.Return(p);
    }
}
