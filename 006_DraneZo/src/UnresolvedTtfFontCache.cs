/*
 * A bounded cache of character lists per font host that reports itself full once its entry count
 * reaches the threshold, which is 5 until SetThreshold changes it.
 */
using System.Collections.Generic;

internal sealed class UnresolvedTtfFontCache : ResourceRegistry.BoundedCache<IFontHost, List<char>>
{
    private int threshold = 5;

    public UnresolvedTtfFontCache()
    {
    }

    public void SetThreshold(int value)
    {
        threshold = value;
    }

    protected override bool IsFull(SynchronizedDictionary<IFontHost, List<char>> cache)
    {
        return cache.Count >= threshold;
    }
}
