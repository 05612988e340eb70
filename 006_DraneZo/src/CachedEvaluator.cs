/// <summary>
/// Evaluates an expression once through the host's scope with the owner's data and keeps the
/// result. A null result is not kept, so it is evaluated again on the next call.
/// </summary>
internal sealed class CachedEvaluator
{
    public CachedEvaluator(ElementOwner a)
    {
        this.owner = a;
    }

    internal ElementOwner GetContext()
    {
        return this.owner;
    }

    public object Evaluate(ScriptHostBase a, object b)
    {
        object obj;
        if ((obj = this.cachedValue) == null)
        {
            object obj2 = a.GetScope().__n9d92939bc52e319acc9d3ccb(b, this.owner.__n66c50a9713a01a8922d97bdf());
            obj = (this.cachedValue = obj2);
        }
        return obj;
    }

    /// <summary>
    /// Replaces the cached result, and passing null makes the next Evaluate recompute it.
    /// </summary>
    public void SetCachedValue(object a)
    {
        this.cachedValue = a;
    }

    private readonly ElementOwner owner;

    private object cachedValue;
}
