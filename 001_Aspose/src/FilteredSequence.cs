/// <summary>
/// Snapshots a source sequence into a list once at construction, then lazily yields, in source
/// order, the items a predicate matches; a null predicate yields every item.
/// </summary>
internal sealed class FilteredSequence<T0> : IMatchEnumerable<T0>
{
    private readonly System.Collections.Generic.List<T0> items;
    internal FilteredSequence(System.Collections.Generic.IEnumerable<T0> source)
    {
        this.items = new System.Collections.Generic.List<T0>(source);
    }

    System.Collections.Generic.IEnumerable<T0> IMatchEnumerable<T0>.EnumerateMatches(IMatchable<T0> predicate)
    {
        foreach (T0 item in this.items)
        {
            if (predicate != null && !predicate.Matches(item))
            {
                continue;
            }

            yield return item;
        }
    }
}
