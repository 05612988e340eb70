/// <summary>
/// Bounded cache that reports itself full once it holds at least the constructor's count of
/// entries; a count of zero disables the limit, so it is never full.
/// </summary>
sealed class MinimumCountFilter<TKey, TValue> : ResourceRegistry.BoundedCache<TKey, TValue> where TValue : class
{
    private readonly bool unlimited;
    protected int minimumCount;

    public MinimumCountFilter(int count)
    {
        minimumCount = count;
        if (count == 0)
        {
            unlimited = true;
        }
    }

    protected override bool IsFull(SynchronizedDictionary<TKey, TValue> entries)
    {
        if (unlimited)
        {
            return false;
        }

        return entries.Count >= minimumCount;
    }
}
