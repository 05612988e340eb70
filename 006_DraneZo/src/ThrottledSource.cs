/*
 * Wraps an IBoundedCounter source together with a minimum and maximum count, both checked at
 * construction.
 */
using System;
using System.Linq;

internal sealed class ThrottledSource<T> where T : class
{
    private readonly IBoundedCounter<T> _source;
    private int _minCount = 1;
    /// <summary>
    /// The only constructor overwrites both defaults.
    /// </summary>
    private int _maxCount = 2147483647;
    internal ThrottledSource(IBoundedCounter<T> source, int minCount, int maxCount)
    {
        if (source == null)
        {
            // A null source is reported as ArgumentException.
            throw new ArgumentException(StringTable5.Lookup(-844418203));
        }

        // Both counts must be at least 1; they are not compared with each other, so minCount 5
        // with maxCount 2 is accepted.
        if (minCount <= 0)
        {
            throw new ArgumentException(StringTable5.Lookup(-844418292) + minCount);
        }

        if (maxCount <= 0)
        {
            throw new ArgumentException(StringTable5.Lookup(-844418255) + maxCount);
        }

        _source = source;
        _minCount = minCount;
        _maxCount = maxCount;
    }

    internal IBoundedCounter<T> GetSource()
    {
        return _source;
    }

    internal int GetMinCount()
    {
        return _minCount;
    }

    internal int GetMaxCount()
    {
        return _maxCount;
    }
}
