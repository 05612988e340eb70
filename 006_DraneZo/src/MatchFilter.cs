/// <summary>
/// Runs two fixed chains of checks built from one ItemFilter. A NamedItemSet passes only if each
/// handler's IsRegistered accepts it, and a ProviderBase3 passes only if each filter's IsMatch
/// accepts it. Both loops stop at the first rejection, so later checks are skipped, and the methods
/// return true when nothing rejects.
/// </summary>
internal sealed class MatchFilter
{
    private readonly FilterHandler[] handlers;

    private readonly ArgumentFilterBase[] filters;

    internal MatchFilter(ItemFilter filter)
    {
        // The order of the arrays is the order of evaluation.
        handlers = new FilterHandler[] { new ContentChecker(filter), new KnownKindValidator(filter) };
        filters = new ArgumentFilterBase[] { new PredicateFilter(filter), new ArgumentFilter(filter), new BitFlagReader(filter) };
    }

    public bool Matches(NamedItemSet item)
    {
        foreach (FilterHandler handler in handlers)
        {
            if (!handler.IsRegistered(item))
            {
                return false;
            }
        }

        return true;
    }

    public bool Matches(ProviderBase3 provider)
    {
        foreach (ArgumentFilterBase filter in filters)
        {
            if (!filter.IsMatch(provider))
            {
                return false;
            }
        }

        return true;
    }
}
