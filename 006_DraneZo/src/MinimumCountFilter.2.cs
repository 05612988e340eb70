/// <summary>
/// Cache filter that matches when the entries number at least minimumCount. A minimum of zero
/// disables it, so it never matches, even for an empty dictionary.
/// </summary>
internal sealed class MinimumCountFilter<T, U> : ObjectCacheManager.CacheFilter<T, U> where U : class
{
    private readonly bool isNonTracking;
    protected int minimumCount;

    public MinimumCountFilter(int minimumCount)
    {
        this.minimumCount = minimumCount;

        if (minimumCount == 0)
            isNonTracking = true;
    }

    protected override bool Matches(LockedDictionary<T, U> entries)
    {
        if (isNonTracking)
        {
            return false;
        }

        var entryCount = entries.Count;

        return entryCount >= minimumCount;
    }
}
