/*
 * Fluent helpers that attach limit entries to a Query2 and return the same segment so calls can be
 * chained. The count, size and cancellation helpers first call RemoveEntries with a type
 * predicate, then add a new entry only when the argument is in range, so a zero or default
 * argument just clears that limit. WithExpiration adds its entry without clearing any earlier one.
 */
using System;
using System.Threading;

internal static class QueryExtensions
{
    public static Query2 WithCountLimit(this Query2 segment, int value)
    {
        Query2 query = segment;
        System.Predicate<ScopeBase> predicate;
        // The type-test lambda is built on first use and cached in Filters, so later calls reuse
        // the same delegate.
        if ((predicate = Filters.BfpMatcher) == null)
        {
            predicate = Filters.BfpMatcher = (ScopeBase item) => item is ThrottledCounter;
        }

        MauExtensions.RemoveEntries(query, predicate);
        // Both bounds are exclusive, so 0, negative values and int.MaxValue add nothing after the
        // clear.
        if (value > 0 && value < int.MaxValue)
        {
            MauExtensions.AddEntry(segment, new ThrottledCounter(value));
        }

        return segment;
    }

    public static Query2 WithSizeLimit(this Query2 segment, long value)
    {
        Query2 query = segment;
        System.Predicate<ScopeBase> predicate;
        if ((predicate = Filters.WxfMatcher) == null)
        {
            predicate = Filters.WxfMatcher = (ScopeBase item) => item is AllocationMonitor;
        }

        MauExtensions.RemoveEntries(query, predicate);
        // The upper bound is int.MaxValue even though value is a long, so a value of 3,000,000,000
        // adds no monitor.
        if (value > 0 && value < int.MaxValue)
        {
            MauExtensions.AddEntry(segment, new AllocationMonitor(value));
        }

        return segment;
    }

    public static Query2 WithExpiration(this Query2 segment, TimeSpan value)
    {
        TimeSpan timeSpan = value;
        if (timeSpan > TimeSpan.Zero && timeSpan < TimeSpan.MaxValue)
        {
            MauExtensions.AddEntry(segment, new ExpirationLimit(value));
        }

        return segment;
    }

    public static Query2 WithCancellation(this Query2 segment, CancellationToken token)
    {
        Query2 query = segment;
        System.Predicate<ScopeBase> predicate;
        if ((predicate = Filters.CancellationMatcher) == null)
        {
            predicate = Filters.CancellationMatcher = (ScopeBase item) => item is CancellationCheck;
        }

        MauExtensions.RemoveEntries(query, predicate);
        // CancellationToken.None can never be cancelled, so no check is added for it.
        if (token != CancellationToken.None)
        {
            MauExtensions.AddEntry(segment, new CancellationCheck(token));
        }

        return segment;
    }

    [Serializable]
    private sealed class Filters
    {
        public static readonly Filters Instance = new Filters();

        public static System.Predicate<ScopeBase> BfpMatcher;

        public static System.Predicate<ScopeBase> WxfMatcher;

        public static System.Predicate<ScopeBase> CancellationMatcher;

        internal bool IsCancellationItem(ScopeBase item)
        {
            return item is CancellationCheck;
        }
    }
}
