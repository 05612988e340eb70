/*
 * Whole-presentation search provider. FindWatermarks creates a
 * PresentationContentWatermarkEnumerator on each call and stores on it the content, criteria,
 * searchable objects and this provider as owner, then returns it. Subclasses supply a slide-level
 * provider through GetSlideType, and the owner reference links the enumerator to that subclass
 * instance.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Presentation;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;

internal abstract partial class PresentationContentSearch : SearchProvider<PresentationContent>
{
    protected abstract SearchProvider<PresentationBaseSlide> GetSlideType();

    public override IEnumerable<PossibleWatermark> FindWatermarks(PresentationContent s, SearchCriteria x,
        SearchableObjects y)
    {
        PresentationContentWatermarkEnumerator enumerator = new PresentationContentWatermarkEnumerator(-2);
        enumerator.owner = this;
        enumerator.content = s;
        enumerator.criteria = x;
        enumerator.searchableObjects = y;
        return enumerator;
    }
}
