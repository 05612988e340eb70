/// <summary>
/// Caches one CachedValue built lazily from the source element. GetWtaForUse creates it on first
/// use and refreshes it on every call. It returns null only if an override makes IsCacheable false.
/// ResetCache drops the value so the next use rebuilds it.
/// </summary>
abstract class LazyWtaBase : TypedElement.TypedElementBase
{
    private CachedValue cachedValue;

    protected CachedValue GetOrCreateWta()
    {
        if (cachedValue == null)
        {
            cachedValue = CreateValue(GetSourceElement());
        }

        return cachedValue;
    }

    protected override void ResetCache()
    {
        cachedValue = null;
    }

    internal override int GetCacheVersion()
    {
        return 0;
    }

    internal override bool IsCacheable()
    {
        return true;
    }

    internal override int GetOffsetOf(ByteStreamWriter2 writer)
    {
        return 0;
    }

    public override CachedValue GetWtaForUse()
    {
        if (!IsCacheable())
        {
            return null;
        }

        var result = GetOrCreateWta();
        Refresh(result);

        return result;
    }
}
