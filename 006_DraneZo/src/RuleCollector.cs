/*
 * Gathers encoding sources for a document from a NamedItemSet. Collect scans the set's entries,
 * aliases and extras in that order, queries the document once for each item the filter matches,
 * and wraps the combined sources in a ResultFilter. It returns null when nothing matched.
 */
using System.Collections.Generic;

internal sealed class RuleCollector
{
    private readonly NamedItemSet itemSet;
    public RuleCollector(NamedItemSet itemSet)
    {
        this.itemSet = itemSet;
    }
    internal ResultFilter Collect(Document8 document, MatchFilter filter) {
        var selecting = this.GetSelecting(document, filter, new IList<IIdentityProvider>[] { this.itemSet.GetEntries(), this.itemSet.GetAliases(), this.itemSet.GetExtras() });
        if (selecting != null) {
            return new ResultFilter(this.itemSet, new List<EncodingSource>(selecting));
        }
        return null;
    }

    private IEnumerable<EncodingSource> GetSelecting(Document8 document, MatchFilter filter, IList<IIdentityProvider>[] selects)
    {
        List<EncodingSource> selecting = null;
        foreach (var itemList in selects)
        {
            foreach (ProviderBase3 item in itemList)
            {
                // Null items are skipped. The list is created only on the first match, which lets
                // Collect tell no match (null) apart from matches whose queries returned nothing.
                if (item != null && filter.Matches(item))
                {
                    if (selecting == null)
                    {
                        selecting = new List<EncodingSource>();
                    }
                    SourceQuery query = new SourceQuery(item);
                    selecting.AddRange(query.Query(document));
                }
            }
        }
        return selecting;
    }
}
