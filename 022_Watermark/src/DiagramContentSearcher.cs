/*
 * Passes a diagram content search to a nested state object, seeded with the content, criteria and
 * searchable objects, and returns that object as the sequence of possible watermarks.
 */
using System.Collections.Generic;

internal sealed partial class DiagramContentSearcher : SearchProvider<GalnoRas.Watermark.Contents.Diagram.DiagramContent>
{
    public override IEnumerable<GalnoRas.Watermark.Search.PossibleWatermark> FindPossibleWatermarks(GalnoRas.Watermark.Contents.Diagram.DiagramContent content, GalnoRas.Watermark.Search.SearchCriteria.SearchCriteria criteria, GalnoRas.Watermark.Search.Objects.SearchableObjects searchableObjects)
    {
        return new DiagramContentSearcher.ContentSearchState(-2)
        {
            Content = content,
            Criteria = criteria,
            SearchableObjects = searchableObjects
        };
    }
}
