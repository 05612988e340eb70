/*
 * Abstract email search provider whose FindWatermarks builds a fresh EmailSearchState on each call
 * and returns it. It stores the content, criteria and searchable objects on that state, plus this
 * provider as owner, which EmailSearch does not do. Subclasses supply the searchable object set,
 * the attachment list and the watermark for each attachment.
 */
using System.Collections.Generic;

internal abstract partial class EmailSearchBase : SearchProvider<GalnoRas.Watermark.Contents.Email.EmailContent>
{
    protected abstract GalnoRas.Watermark.Search.Objects.EmailSearchableObjects GetSearchableObjects();

    /// <summary>
    /// Attachments come back as an IPageList, so callers get a Count and an indexer, not just
    /// enumeration.
    /// </summary>
    protected abstract IPageList<GalnoRas.Watermark.Contents.Email.EmailAttachmentBase> GetAttachments(GalnoRas.Watermark.Contents.Email.EmailContent p0);

    protected abstract GalnoRas.Watermark.Search.PossibleWatermark GetAttachmentWatermark(GalnoRas.Watermark.Contents.Email.EmailContent p0, GalnoRas.Watermark.Contents.Email.EmailAttachmentBase p1);

    public override IEnumerable<GalnoRas.Watermark.Search.PossibleWatermark> FindWatermarks(GalnoRas.Watermark.Contents.Email.EmailContent s, 
        GalnoRas.Watermark.Search.SearchCriteria.SearchCriteria x,
        GalnoRas.Watermark.Search.Objects.SearchableObjects y)
    {
        EmailSearchState state = new EmailSearchState(-2);
        state.owner = this;
        state.content = s;
        state.criteria = x;
        state.searchableObjects = y;
        return state;
    }
}
