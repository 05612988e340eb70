/*
 * Gives a page search to the nested search state, filled with the page, the criteria and the
 * searchable objects. That state object is what callers enumerate for possible watermarks.
 */
using System.Collections.Generic;

internal sealed partial class DiagramPageSearcher : SearchProvider<GalnoRas.Watermark.Contents.Diagram.DiagramPage>
{
    public override IEnumerable<GalnoRas.Watermark.Search.PossibleWatermark> FindPossibleWatermarks(GalnoRas.Watermark.Contents.Diagram.DiagramPage page, GalnoRas.Watermark.Search.SearchCriteria.SearchCriteria criteria, GalnoRas.Watermark.Search.Objects.SearchableObjects searchableObjects)
    {
        return new DiagramPageSearcher.PageSearchState(-2)
        {
            Page = page,
            Criteria = criteria,
            SearchableObjects = searchableObjects
        };
    }
}
