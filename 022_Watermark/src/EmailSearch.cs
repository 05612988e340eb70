/*
 * Email search provider whose FindWatermarks does no searching of its own. It builds a new
 * EmailSearchIterator on each call, stores the content, criteria and searchable objects on it
 * unchecked, and returns that object as the result sequence.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Email;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

internal sealed partial class EmailSearch : SearchProvider<EmailContent>
{
    public override IEnumerable<PossibleWatermark> FindWatermarks(EmailContent s,
        SearchCriteria x, SearchableObjects y)
    {
        EmailSearchIterator iterator = new EmailSearchIterator(-2);
        iterator.content = s;
        iterator.criteria = x;
        iterator.searchableObjects = y;
        return iterator;
    }
}
